/*
 * Forwards the analysis filter text and page type to the INurseLevenAnaly DAL and returns its
 * DataSet; BNurseLevenAnaly.SearchData calls it.
 */
using System.Web;
using ZYUtilTools;
using ZYHISDAL;
using ZYDAL.NurseLevenAnaly;
using System.Data;
using TelbeTo;


namespace ZYBLL.NurseLevenAnaly
{
    /// <summary>
    /// 护理不良事件分析BLL层
    /// </summary>
    class NurseLevenAnalyBll : AbstractBLL
    {
        public NurseLevenAnalyBll(HISDataObj hisDataObj)
            : base(hisDataObj) { }
        public NurseLevenAnalyBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj) { }

        /// <summary>
        /// 根据查询条件的返回对应值（多个护理表）
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet SearchData(string strSql,string PageType)
        {
            // GetDALInstance is called without the transfer argument.
            INurseLevenAnaly dal = GetDALInstance<INurseLevenAnaly>();
            return dal.SearchData(strSql, PageType);
        }
       
    }
}
