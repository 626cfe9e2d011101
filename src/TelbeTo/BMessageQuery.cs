/*
 * Stores the page's request and response and reads the "para" query value, but the switch has only
 * a default case, so nothing else happens.
 */
using ZYHISDAL;
using System.Web;

namespace TelbeTo
{
    public class BMessageQuery : AbstractBound
    {
        private HttpRequest request;
        private HttpResponse response;
        public BMessageQuery(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            string queryString = request.QueryString["para"];
            switch (queryString)
            {
                default:
                    break;
            }
        }
    }  
}
