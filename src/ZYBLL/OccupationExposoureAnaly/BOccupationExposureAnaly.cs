/*
 * Serves the occupational exposure analysis request: the constructor dispatches on the para value,
 * and the one handler reads the date range, OperatePartDgree and QueryType from the request,
 * fetches a table through OccupationExposoureAnalyBll and sends it back as JSON.
 */
using System;

namespace ZYBLL.OccupationExposoureAnaly
{
    public class BOccupationExposureAnaly : TelbeTo.AbstractBound
    {
        private readonly System.Web.HttpRequest _request;
        private readonly System.Web.HttpResponse _response;
        public BOccupationExposureAnaly(TelbeTo.AbstractSubPage page)
            : base(page)
        {
            _request = page.Request;
            _response = page.Response;
            try
            {
                // Only GetWebOccupationExposureAnalyData is recognised; any other para value does
                // nothing.
                var e = page.Request.Params["para"];
                switch (e)
                {
                    case "GetWebOccupationExposureAnalyData":
                        GetWebOccupationExposureAnalyData();
                        break;
                }
            }




            catch (Exception ex)
            {
                // Failures are logged with code 7 and the class name and not rethrown, so the
                // constructor returns normally.
                ZYHISDAL.ErrorLog.AddErrorLog("7", ex, GetType().Name);
            }
        }



        public void GetWebOccupationExposureAnalyData()
        {
            var request = new ZYUtilTools.ZYXmlAjaxGet(_request);
            ZYUtilTools.ZYXmlAjaxSend xmlSend = new ZYUtilTools.ZYXmlAjaxSend();
            OccupationExposoureAnalyBll occupationExposoureAnalyBLL = new OccupationExposoureAnalyBll(hisDataObj);
            var strWhere = ZYBLL.PublicClass.ZYAERSPubClass.GetStrWhereByDateType(request);
            // OperatePartDgree and QueryType go to the BLL as received, outside the date condition
            // string.
            string OperatePartDgree = request.GetTextValue("OperatePartDgree");
            string selectType = request.GetTextValue("QueryType");
            var objList = occupationExposoureAnalyBLL.GetWebOccupationExposureAnalyData(strWhere.ToString(), OperatePartDgree, selectType);
            xmlSend.AddTextParam("list", ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(objList));
            if (objList != null)
            {
                objList.Dispose();
            }
            xmlSend.Send(_response);
        }
    }
}
