/*
 * Business layer for hospital infection reports. Most methods get an IHospitaInfection from
 * GetDALInstance with the inherited transfer and forward the call. Saving or updating a report
 * writes the main record first and then each infection-area child row, stamping every child with
 * the report's INFECT_NO. A new report also gets a processing-log entry through ProcessPageBLL,
 * which is built on the same transfer. These multi-step methods return false at the first failed
 * step and do not undo earlier writes themselves.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using ZYUtilTools;
using System.Web.SessionState;
using TelbeTo;
using ZYHISDAL;
using ZYDAL.HospitaInfection;
using ZYBLL.ProcessPage;
using Model;

namespace ZYBLL.HospitaInfection
{
    public class HospitaInfectionBLL : AbstractBLL
    {
        public HospitaInfectionBLL(HISDataObj hisDataObj) : base(hisDataObj)
        {

        }
        /// <summary>
        /// The transfer given here goes to every data-access call and to the ProcessPageBLL in
        /// AddProcessDataWhenAddCard.
        /// </summary>
        public HospitaInfectionBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {

        }
        /// <summary>
        /// 获取医院感染report_code的最大值
        /// </summary>
        /// <returns></returns>
        public string GetMaxIdentityKey()
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.GetMaxIdentityKey();
        }
        /// <summary>
        /// 获取病原菌名称
        /// </summary>
        /// <returns></returns>
        public DataSet GetCausateAgentList()
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.GetCausateAgentList();
        }
        /// <summary>
        /// 获取抗菌药物
        /// </summary>
        /// <returns></returns>
        public DataSet GetAntibioticName()
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.GetAntibioticName();
        }
        /// <summary>
        /// 从字典表获取感染部位
        /// </summary>
        /// <returns></returns>
        public DataSet GetInfectAreaNameFromDict()
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.GetInfectAreaNameFromDict();
        }
        /// <summary>
        /// 保存感染报告单
        /// </summary>
        /// <param name="model"></param>
        public bool SaveHospitaInfectionAndChildData(HOSPITAL_INFECTION_MODEL model)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            // Because && stops at the first false, the log entry is added only after the main
            // record saves. Children are saved only when both steps succeed.
            if (idal.SaveHospitaInfectionData(model) && AddProcessDataWhenAddCard(model))
            {
                foreach (HOS_INFECT_AREA_DATE data in model.HOSPITAL_INFECT_AREA_DATE)
                {
                    // Each child is linked to its report by copying INFECT_NO into CARD_NO before
                    // it is saved.
                    data.CARD_NO = model.INFECT_NO;
                    if (!idal.SaveHospitaInfectionChildData(data))
                    {
                        // Returning here leaves the main record, the log entry and any children
                        // already saved in place, as far as this method goes.
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 保存卡片时，处理信息保存
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddProcessDataWhenAddCard(HOSPITAL_INFECTION_MODEL model)
        {
            // The same transfer and hisDataObj as this object are passed in, so the log write uses
            // the same transfer as the report save.
            ProcessPageBLL bll = new ProcessPageBLL(transfer, hisDataObj);
            DATA_PROCESSING_LOG logModel = new DATA_PROCESSING_LOG();
            // The fixed values mark the entry as a submission asking for review of a
            // hospital-infection event card, with CARD_TYPE 0. The rest is copied from the report
            // model, including REPORT_DATA as the processing date.
            logModel.PROCESSE_OPINION = "提交不良事件处理单，请求审核";
            logModel.CARD_NAME = "医院感染不良事件";
            logModel.CARD_NO = model.INFECT_NO;
            logModel.CARD_TYPE = 0;
            logModel.PROCESSE_DATE = model.REPORT_DATA;
            logModel.PROCESSE_DEPTMENT = model.DEPT_NAME;
            logModel.PROCESSE_DEPTMENT_ID =model.DEPT_ID;
            logModel.PROCESSE_NAME = model.REPORT_NAME;
            logModel.PROCESSE_USER_ID = model.USER_SYS_ID;
            return bll.AddProcessDataAndUpdateCard(logModel);
        }
        /// <summary>
        /// 修改医院感染报告单
        /// </summary>
        /// <param name="model"></param>
        public bool UdateHospitaInfectionData(HOSPITAL_INFECTION_MODEL model)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.UdateHospitaInfectionData(model);
        }
        /// <summary>
        /// 列表页面查询数据集合
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            // The condition text is passed to the data layer exactly as given.
            return idal.GetList(strWhere);
        }
        /// <summary>
        /// 列表获取某一医院感染信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere,string cardNo)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.GetList(strWhere,cardNo);
        }
        /// <summary>
        /// 删除报告数据
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool DeleteList(string cardId)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.DeleteList(cardId);
        }
        /// <summary>
        /// 更新卡片状态
        /// </summary>
        /// <param name="CARD_NO"></param>
        /// <param name="cardOldState"></param>
        /// <param name="cardNewState"></param>
        public bool UpdateCardState(string CARD_NO, decimal? cardOldState, decimal cardNewState)
        {
			IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            // cardOldState may be null. Both states are passed through, and what null means is
            // left to the data layer.
            return idal.UpdateCardState(CARD_NO, cardOldState, cardNewState);
        }
        /// <summary>
        /// 修改医院感染数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UdateHospitaInfectionAndChildData(HOSPITAL_INFECTION_MODEL model)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            // Updating replaces the children rather than merging them. Existing child rows for
            // INFECT_NO are deleted, then every child in the model is saved again. If the delete
            // reports false, no children are saved and false is returned, after the main update
            // has already run.
            if (idal.UdateHospitaInfectionData(model) && idal.DeleteListForChildData(model.INFECT_NO))
            {
                foreach (HOS_INFECT_AREA_DATE data in model.HOSPITAL_INFECT_AREA_DATE)
                {
                    data.CARD_NO = model.INFECT_NO;
                    if (!idal.SaveHospitaInfectionChildData(data))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 查询感染部位及感染时间
        /// </summary>
        /// <param name="strSqlT"></param>
        /// <returns></returns>
        public DataSet GetInfectAreaAndDate(string strSqlT)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            // strSqlT goes straight to the data layer.
            return idal.GetInfectAreaAndDate(strSqlT);
        }
        /// <summary>
        /// 加载医院感染基本数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet LoadingHosInfectData(string strWhere)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.LoadingHosInfectData(strWhere);
        }
        /// <summary>
        /// 加载医院感染部位数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet LoadingHosInfectAreaData(string strWhere)
        {
            IHospitaInfection idal = this.GetDALInstance<IHospitaInfection>(transfer);
            return idal.LoadingHosInfectAreaData(strWhere);
        }
    }
}
