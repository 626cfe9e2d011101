<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        TelbeTo.BLogin login = new TelbeTo.BLogin(this);
        switch (Request.Params["para"])
        {
            case "ExecCheckLogin": login.ExecCheckLogin(Request, Response); break;
            case "ExecCheckReLogin": login.ExecCheckReLogin(Request, Response); break;
            case "ExecCheckLoginForUserSysId": login.ExecCheckLoginForUserSysId(Request, Response); break;
            case "CheckUserCode": login.CheckUserCode(Request, Response); break;
            case "IsOpenSystemCloseConfirm": login.IsOpenSystemCloseConfirm(Request, Response); break;
            case "GetHasNewVerson":
                ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
                send.AddTextParam("result", login.GetHasNewVerson());
                send.Send(Response);
                break;
        }
    }
</script>