/*
 * Serves one AJAX request from a page. The constructor reads the request's para parameter and, for
 * LoadingMyDesktipInFo, loads the desktop messages through MessageBll and writes them to the
 * response as the collection "list". Any other value produces no output.
 */
using System.Web;

using TelbeTo;
using System.Data;
using ZYUtilTools;
using ZYDAL.Message;
using TelbeTo.Message;
namespace ZYBLL.Message
{
    public class BMessage : AbstractBound
    {
        HttpRequest request;
        HttpResponse response;
        public BMessage(AbstractSubPage page)
            : base(page)
        {
            // request and response are stored before the switch because LoadingMyDesktipInFo reads
            // both fields.
            request = page.Request;
            response = page.Response;
            try
            {
                string para = page.Request.Params["para"];
                switch (para)
                {
                    case "LoadingMyDesktipInFo":
                        LoadingMyDesktipInFo();
                        break;
                    default:
                        break;
                }
            }
            catch
            { }
        }
        public void LoadingMyDesktipInFo()
        {
            ZYXmlAjaxGet zyXmlAjaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend zyXmlAjaxSend = new ZYXmlAjaxSend();
            // MessageBll is built with only hisDataObj, so it relies on whatever transfer its base
            // sets up.
            MessageBll messageBll = new MessageBll(hisDataObj);
            DataTable Messages= messageBll.LoadingMyDesktopInFo();
            // The DataTable is sent as it is under the name "list", which the page script reads.
            zyXmlAjaxSend.AddCollectParam("list", Messages);
            zyXmlAjaxSend.Send(response);
        }
    }
}
