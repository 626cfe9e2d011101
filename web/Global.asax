<%@ Application Language="C#" %>
<script runat="server">
    //Mono 下页面 OnInit 中 Response.End 的中止偶尔在 catch 之后没有再抛出，页面初始化后重新结束
    protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
    {
        System.Web.UI.Page page = Context.Handler as System.Web.UI.Page;
        if (page != null)
        {
            page.InitComplete += delegate
            {
                if ((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
                {
                    System.Threading.Thread.ResetAbort();
                    page.Response.End();
                }
            };
        }
    }

    //请求结束时回滚本次请求中没有提交的事务，释放其数据库连接
    protected void Application_EndRequest(object sender, EventArgs e)
    {
        foreach (ZYUtilTools.ITransfer transfer in ZYHISDAL.AbstractDAL.OpenTransfers)
        {
            transfer.RollbackTran();
        }
    }
</script>
