/*
 * Handles three kinds of report records (fall/bed-drop assessments, drug-error reports and
 * needle-stick/body-fluid exposure registrations) by forwarding each call to an IPrickingWound
 * data-access object obtained from the base class with the stored transfer. Read and update
 * methods are one-line pass-throughs, while the three Add methods first build the record's keys.
 * For an add, the current database time and that table's current maximum key go to
 * ZYComm.GetNewCardNo; its first result becomes AUTO_ID, its second becomes CARD_NO, and only then
 * is the model inserted. Each method fetches its own data-access instance rather than caching one.
 */
using System;
using ZYModel.ZYAERS;
using ZYDAL.IPrickingWoundReport;
using ZYUtilTools;
namespace ZYBLL.PrickingWoundReport
{
    /// <summary>
    /// 功能描述：所有与数据库的交互在此完成
    /// </summary>
    public class PrickingWoundReportBLL : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hisDataObj">HIS数据对象</param>
        public PrickingWoundReportBLL(ZYUtilTools.HISDataObj hisDataObj)
            :base(hisDataObj) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="transfer">ITransfer接口对象</param>
        /// <param name="hisDataObj">HIS数据对象</param>
        public PrickingWoundReportBLL(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj) { }

        /// <summary>
        /// 修改患者跌倒/坠床报告表ID为病历编号
        /// </summary>
        /// <param name="model">患者跌倒/坠床报告表实体</param>
        /// <returns>保存是否成功</returns>
        public bool UpdateTumbleDropBedReportCardNo(TUMBLE_DROP_BED model)
        {
            // Every method resolves a fresh IPrickingWound through GetDALInstance with
            // this.transfer, set by whichever base constructor was used; no method stores it in a
            // field.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.UpdateTumbleDropBedReportCardNo(model);
        }
        /// <summary>
        /// Looks up fall/bed-drop reports by CARD_NO; the DataSet comes back unchanged from the
        /// data layer.
        /// </summary>
        public System.Data.DataSet GetTumbleDropBedReportCardNo(string CARD_NO) 
        {
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.GetTumbleDropBedReportCardNo(CARD_NO);
        }

        /// <summary>
        /// 添加住院患者跌倒/坠床评估表
        /// </summary>
        /// <param name="model">跌倒/坠床评估表模型</param>
        /// <returns>true（成功）/false（失败）</returns>
        public bool AddTumbleDropBedRepor(TUMBLE_DROP_BED model)
        {
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);

            // The timestamp and the maximum key read below are both inputs to the number
            // generator, so they must be obtained before the model is filled in.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //为新信息单编号赋值，须在插入之前完成；AUTO_ID保证了插入记录的唯一性
            string[] strs = ZYComm.GetNewCardNo(ReportCardNameType.住院患者跌倒_坠床评估, GetMaxTumbleDropBedKey(), dtNow);
            // strs[0] must parse as a number: Convert.ToDecimal throws FormatException on
            // non-numeric text, which ends the add before anything is inserted.
            model.AUTO_ID = Convert.ToDecimal(strs[0]);
            model.CARD_NO = strs[1];

            // The if/else only mirrors the data layer's boolean, so the result equals
            // AddTumbleDropBed's return value; an exception from the insert is not caught here.
            if (IPrickingWound.AddTumbleDropBed(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取住院患者跌倒/坠床评估表最大主键
        /// </summary>
        /// <returns></returns>
        public string GetMaxTumbleDropBedKey()
        {
            // Returned as the data layer gives it; AddTumbleDropBedRepor passes this string
            // straight to ZYComm.GetNewCardNo.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.GetMaxTumbleDropBedKey();
        }


        /// <summary>
        /// 修改患者用药疏忽差错报告表HOSPITAL_GIVE_DRUG_ERROR表ID为病历编号
        /// </summary>
        /// <param name="modelError">患者用药疏忽差错报告表实体</param>
        /// <returns>保存是否成功</returns>
        public bool UpdateInpatientDosingErrorsCardNo(HOSPITAL_GIVE_DRUG_ERROR modelError) 
        {
            // Nothing is set on the model here, so it must already carry whatever identifiers the
            // data layer's update relies on.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.UpdateInpatientDosingErrorsCardNo(modelError);
        }

        /// <summary>
        /// 获取患者用药疏忽差错报告表CARD_NO列表
        /// </summary>
        /// <param name="CARD_NO">病历编号</param>
        /// <returns>返回记录集</returns>
        public System.Data.DataSet GetInpatientDosingErrorsCardNotList(string CARD_NO)
        {
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            // The data-layer method is named GetInpatientDosingErrorsCardNot while this wrapper
            // adds "List"; the DataSet is returned as is.
            return IPrickingWound.GetInpatientDosingErrorsCardNot(CARD_NO);
        }


        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">患者用药疏忽差错报告表实体</param>
        /// <returns>true（成功）/false（失败）</returns>
        public bool AddInpatientDosingError(HOSPITAL_GIVE_DRUG_ERROR model) 
        {
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);

            // Same key-building sequence as the fall report, but with the drug-error card type and
            // GetMaxDosingErrorKey, so this table's numbers derive from its own maximum key.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //为新信息单编号赋值，须在插入之前完成；AUTO_ID保证了插入记录的唯一性
            string[] strs = ZYComm.GetNewCardNo(ReportCardNameType.视患者用药疏忽差错, GetMaxDosingErrorKey(), dtNow);
            model.AUTO_ID = Convert.ToDecimal(strs[0]);
            model.CARD_NO = strs[1];

            // The result equals AddDataDosingErrors' return value.
            if (IPrickingWound.AddDataDosingErrors(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 获取患者用药疏忽差错报告表最大主键
        /// </summary>
        /// <returns></returns>
        public string GetMaxDosingErrorKey()
        {
            // Supplies the maximum key that AddInpatientDosingError hands to the number generator.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.GetMaxDosingErrorsKey();
        }


        /// <summary>
        /// 添加扎伤/针刺/破损/体液喷溅登记
        /// </summary>
        /// <param name="model">扎伤/针刺/破损/体液喷溅登记实体</param>
        /// <returns>true（成功）/false（失败）</returns>
        public bool AddPrickingWoundReportAjax(PRICKING_WOUND model)
        {
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);

            // Same three steps as the other adds (database time, maximum key, generated numbers),
            // using the exposure-registration card type and GetMaxIdentityKey.
            DateTime dtNow = TelbeTo.DataBaseInfo.GetDataBaseNow();
            //为新信息单编号赋值，须在插入之前完成；AUTO_ID保证了插入记录的唯一性
            string[] strs = ZYComm.GetNewCardNo(ReportCardNameType.医护人员扎伤_针刺_破损_体液喷溅登记, GetMaxIdentityKey(), dtNow);
            model.AUTO_ID = Convert.ToDecimal(strs[0]);
            model.CARD_NO = strs[1];

            // AddData is the data-layer insert for PRICKING_WOUND, and its boolean is returned
            // unchanged.
            if (IPrickingWound.AddData(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取扎伤/针刺/破损/体液喷溅登记最大主键
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            // Within this class it is called only by AddPrickingWoundReportAjax.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.GetMaxIdentityKey();
        }

        /// <summary>
        /// 修改扎伤/针刺/破损/体液喷溅登记
        /// </summary>
        /// <param name="model">扎伤/针刺/破损/体液喷溅登记实体</param>
        /// <returns>修改是否成功</returns>
        public bool UpdatePrickingWoundReport(PRICKING_WOUND model) 
        {
            // Unlike the add, no AUTO_ID or CARD_NO is generated; the model is saved with the
            // values it already holds.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.UpdatePrickingWoundReport(model);
        }

        /// <summary>
        /// 获取扎伤/针刺/破损/体液喷溅登记表病历编号
        /// </summary>
        /// <param name="CARD_NO">病历编号</param>
        /// <returns>返回记录集</returns>
        public System.Data.DataSet GetPrickingWoundReporCardNotList(string CARD_NO)
        {
            // Queries exposure registrations by CARD_NO and returns the data layer's DataSet
            // without changes.
            IPrickingWound IPrickingWound = this.GetDALInstance<IPrickingWound>(this.transfer);
            return IPrickingWound.GetPrickingWoundReporCardNo(CARD_NO);
        }
    }
}
