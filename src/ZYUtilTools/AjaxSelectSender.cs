/*
 * Sends the rows of a lookup query back to the page as XML through ZYXmlAjaxSend, together with
 * the index of the column to display.
 */
using System.Data;
using System.Web;

namespace ZYUtilTools
{
    /// <summary>
    /// 输入码下拉选择的返回：list 为数据行，showIndex 为显示列的下标
    /// </summary>
    public class AjaxSelectSender
    {
        private DataSet ds;
        private int index;

        /// <summary>
        /// Displays column 0 by default.
        /// </summary>
        public AjaxSelectSender(DataSet ds)
            : this(ds, 0, false)
        {
        }

        public AjaxSelectSender(DataSet ds, int index, bool flag)
        {
            this.ds = ds;
            this.index = index;
        }

        public AjaxSelectSender(DataSet ds, int index, bool flag, object extra)
            : this(ds, index, flag)
        {
        }

        public void Response(HttpResponse response)
        {
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            send.AddTextParam("showIndex", index.ToString());
            // Only the first table is sent; a null DataSet or one with no tables yields an empty
            // list element.
            send.AddCollectParam("list", ds == null || ds.Tables.Count == 0 ? null : ds.Tables[0]);
            send.Send(response);
        }
    }
}
