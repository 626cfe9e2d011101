<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        TelbeTo.BSystemSetting setting = new TelbeTo.BSystemSetting(this);
        switch (Request.Params["para"])
        {
            case "QueryToolBarXML": setting.QueryToolBarXML(Request, Response); break;
            case "QueryMenuBarXML": setting.QueryMenuBarXML(Request, Response); break;
            case "QueryRightMenuBarXML": setting.QueryRightMenuBarXML(Request, Response); break;
            case "QueryHTMLForFastMenu":
                ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
                send.AddTextParam("html", setting.QueryHTMLForFastMenu(UserSysId));
                send.Send(Response);
                break;
        }
    }
</script>