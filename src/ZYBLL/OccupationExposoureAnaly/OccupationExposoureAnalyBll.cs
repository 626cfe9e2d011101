/*
 * Passes occupational exposure analysis calls from the business layer to data access: it resolves
 * the IOccupationExposoureAnaly implementation through GetDALInstance using the inherited
 * transfer, then forwards the condition string and both filter values unchanged and returns its
 * table.
 */
using ZYDAL.OccupationExposoureAnaly;
using ZYUtilTools;

namespace ZYBLL.OccupationExposoureAnaly
{
    public class OccupationExposoureAnalyBll : TelbeTo.AbstractBLL
    {
        public OccupationExposoureAnalyBll(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }
        public OccupationExposoureAnalyBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }

        public System.Data.DataTable GetWebOccupationExposureAnalyData(string strWhere, string OperatePartDgree, string selectType)
        {
            IOccupationExposoureAnaly dalOccupationExposoureAnaly = this.GetDALInstance<IOccupationExposoureAnaly>(this.transfer);
            return dalOccupationExposoureAnaly.GetWebOccupationExposureAnalyData(strWhere, OperatePartDgree, selectType);
        }
    }
}
