<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        TelbeTo.BUser user = new TelbeTo.BUser(this);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        switch (Request.Params["para"])
        {
            case "ExecChangePassword": user.ExecChangePassword(Request, Response); break;
            case "ExecGetUserNameBysystemUserId":
                send.AddTextParam("result", user.ExecGetUserNameBysystemUserId(new ZYUtilTools.ZYXmlAjaxGet(Request).GetTextValue("systemUserId")));
                send.Send(Response);
                break;
            case "ExecGetUserCodeBysystemUserId":
                send.AddTextParam("result", user.ExecGetUserCodeBysystemUserId(new ZYUtilTools.ZYXmlAjaxGet(Request).GetTextValue("systemUserId")));
                send.Send(Response);
                break;
        }
    }
</script>