/*
 * Business layer behind the AJAX handlers: every method gets an IOtherSystemData data-access
 * object through GetDALInstance with the inherited transfer and forwards its arguments to it. Most
 * methods return the DAL result unchanged. A few add logic: follow-up queries after an inpatient
 * lookup, a choice between two patient codes for drug lookups, and a paired parent/child
 * migration. When built with a caller's ITransfer, the DAL objects receive that transfer, so the
 * caller decides when to commit or roll back.
 */
using System.Data;
using TelbeTo;
using ZYUtilTools;
using ZYUtilTools.JsonTools;

namespace ZYBLL.GetOtherSystemData
{
    public class OtherSystemDataBLL: AbstractBLL
    {
        /// <summary>
        /// Used by every handler except the migration, which needs the ITransfer overload below.
        /// </summary>
        public OtherSystemDataBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        
        }
        /// <summary>
        /// Lets the caller pass its own ITransfer, which each GetDALInstance call below receives,
        /// so the caller can commit or roll back the migration's writes as one unit.
        /// </summary>
        public OtherSystemDataBLL(ITransfer transfer,HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        
        }

        #region 获取他息系统数据

        /// <summary>
        /// 获取各大系统门诊挂号病人信息
        /// </summary>
        /// <param name="registerId"></param>
        /// <param name="outPatId"></param>
        /// <param name="userSysId"></param>
        /// <returns></returns>
        public DataSet LoadingOutPatientsInFo(string registerId, string outPatId, string userSysId)
        {
            // A fresh DAL instance is made on each call, and nothing is cached in this class.
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.LoadingOutPatientsInFo(registerId, outPatId, userSysId);
        }
        /// <summary>
        /// 获取各大系统首页病人住院信息
        /// </summary>
        /// <param name="inPatId"></param>
        /// <param name="patInHosId"></param>
        /// <param name="patInHosCode"></param>
        /// <returns></returns>
        public DataSet LoadingInPatientsInFo(string inPatId, string patInHosId, string patInHosCode)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            // patInHosCode is forwarded as given; the AJAX handler always sends an empty string.
            return data.LoadingInPatientsInFo(inPatId, patInHosId, patInHosCode);
        }


        /// <summary>
        /// 用户输入住院号查询病人相关信息
        /// </summary>
        /// <param name="patInHosCode"></param>
        /// <returns></returns>
        public DataSet GetPatInFoByPatInHosCode(string patInHosCode)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            DataSet dsReturn = data.GetPatInFoByPatInHosCode(patInHosCode);
            // The follow-up queries run only when the DataSet is not null and its first table has
            // at least one row; a null result is returned as is.
            if (dsReturn != null)
            {
                if (dsReturn.Tables[0].Rows.Count > 0)
                {
                    ZYBLL.PublicComm.PublicCommBLL hltbll = new ZYBLL.PublicComm.PublicCommBLL(hisDataObj);
                    // Only row 0 is used: its OUT_PAT_ID and PAT_IN_HOS_ID are passed twice, once
                    // with "1" and once with "2". The results of those calls are not used, and the
                    // DataSet is returned unchanged.
                    hltbll.HLHTQuery(dsReturn.Tables[0].Rows[0]["OUT_PAT_ID"].ToString(), dsReturn.Tables[0].Rows[0]["PAT_IN_HOS_ID"].ToString(), "1");
                    hltbll.HLHTQuery(dsReturn.Tables[0].Rows[0]["OUT_PAT_ID"].ToString(), dsReturn.Tables[0].Rows[0]["PAT_IN_HOS_ID"].ToString(), "2");
                }
            }
            return dsReturn;
        }
        /// <summary>
        /// 从各个系统中查询门诊数据
        /// </summary>
        /// <param name="outPatCode"></param>
        /// <returns></returns>
        public DataSet GetPatInFoByOutPatCode(string outPatCode)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetPatInFoByOutPatCode(outPatCode);
        }
        /// <summary>
        /// 从ICD或ICD9表中获取值
        /// </summary>
        /// <returns></returns>
        public DataSet GetICDListByInputCode(string InputCode)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetICDListByInputCode(InputCode);
        }
        /// <summary>
        /// Overload that forwards an extra strWhere; the diagnosis-name handler passes "1".
        /// </summary>
        public DataSet GetICDListByInputCode(string InputCode, string strWhere)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetICDListByInputCode(InputCode, strWhere);
        }
       


        /// <summary>
        /// 获取HIS侧科室列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetHisDeptList()
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetHisDeptList();
        }
        /// <summary>
        /// 更新HIS侧科室信息到HOS
        /// </summary>
        /// <returns></returns>
        public bool UpdateHisDeptList()
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            // Returns the DAL's bool directly; the handler maps it to "ok" or "notok".
            return data.UpdateHisDeptList();
        }

        /// <summary>
        /// 获取HIS用户列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetUserInfoList()
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetUserInfoList();
        }
        /// <summary>
        /// 更新HIS侧用户信息到HOS
        /// </summary>
        /// <returns></returns>
        public bool UpdateUserInfoFromHIS()
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            DataTable dt = data.GetOAUserList();//获取用户信息列表
            // 生成插入sql语句，用于传给bll执行
            string strSql = CCSSearch.GenerateInserSql(dt, "USER_CODE,USER_ID,USER_NAME,USER_SYS_ID,INPUT_CODE,DEPT_ID,DEPT_NAME,SORTID");
            bool result=data.UpdateUserInfoFromHIS(strSql);
            return result;
        }

        /// <summary>
        /// 从旧表迁移数据到badSkin_Recordsheet这张表中
        /// </summary>
        /// <returns></returns>
        public bool GetPressureSkinInjuryDataByMoveNurse()
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            // Each max id is read before its data query and passed into it, so the calls run in
            // this order: parent max id, parent rows, child max id, child rows.
            string maxId = data.GetMaxIdByMoveNurse();//获取该表最大Id
            DataTable dt = data.GetPressureSkinInjuryDataByMoveNurse(maxId);//获取该表迁移数据
            string childMaxId = data.GetChildMaxIdByMoveNurse();//获取获取子表最大ID
            DataTable dtChild = data.GetChildPressureSkinInjuryDataByMoveNurse(childMaxId);//获取子表迁移数据
            bool result = false;
            // The && short-circuits: if the parent update returns false, the child update is never
            // called and false is returned; true requires both updates to succeed.
            if (data.UpdatePressureSkinInjuryDataByMoveNurse(dt) && data.UpdatePressureSkinInjuryChildDataByMoveNurse(dtChild))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 获取器械目录
        /// </summary>
        /// <param name="input_code">输入框中的字符</param>
        /// <returns></returns>
        public DataSet GetMedicalApparatus(string input_code)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetMedicalApparatus(input_code);
        }

        /// <summary>
        ///手术名称选择--BLL
        /// </summary>
        /// <param name="input_code"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetMedicalApparatus(string input_code, string strWhere)
        {
            // Overload with strWhere; GetMedicalNameDictList calls it with "1".
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetMedicalApparatus(input_code, strWhere);
        }
        /// <summary>
        /// 获取药品信息
        /// </summary>
        /// <param name="input_code"></param>
        /// <param name="codeType">1时按病历号查询，否则按门诊号查询</param>
        /// <param name="PatInHosCode">病历号</param>
        /// <param name="PatOutCode">门诊号</param>
        /// <returns></returns>
        public DataSet GetDrugNameDictList(string input_code, string codeType, string PatInHosCode, string PatOutCode)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);

            DataSet dsTest = null;
            // Exact match on "1": codeType "1" queries with PatInHosCode, while null, "", "2" or
            // any other value uses PatOutCode.
            if (codeType == "1")
            {
                dsTest = data.GetDrugNameDictList(input_code, PatInHosCode);
            }
            else
            {
                dsTest = data.GetDrugNameDictList(input_code, PatOutCode);
            }
            return dsTest;
        }

        #region 抗菌药物统计

        /// <summary>
        /// Pass-through: strWhere goes to the DAL as given, and the table is returned unchanged.
        /// </summary>
        public DataTable GetOutPatCount(string strWhere)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            return data.GetOutPatCount(strWhere);
        }

        public string GetPatOutHosCount(string strWhere)
        {
            ZYDAL.GetOtherSystemData.IOtherSystemData data = GetDALInstance<ZYDAL.GetOtherSystemData.IOtherSystemData>(transfer);
            // Returns the DAL's count as a string, again with strWhere forwarded unchanged.
            return data.GetPatOutHosCount(strWhere);
        }



        #endregion 





        #endregion    





    }
}
