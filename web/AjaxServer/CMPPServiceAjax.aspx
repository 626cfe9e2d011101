<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ZYBLL.CMPPService.BCMPPService cmpp = new ZYBLL.CMPPService.BCMPPService(GetHisDataObj());
        ZYUtilTools.ZYXmlAjaxGet get = new ZYUtilTools.ZYXmlAjaxGet(Request);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        switch (Request.Params["para"])
        {
            case "SendMessage":
                send.AddTextParam("result", cmpp.SendMessage(get.GetTextValue("cardName"), get.GetTextValue("EventLevel"), get.GetTextValue("cardNo"), get.GetTextValue("user_type")).ToString());
                send.Send(Response);
                break;
            case "GetControlValueToSendMessage":
                send.AddTextParam("result", cmpp.GetControlValueToSendMessage(get.GetTextValue("cardName"), get.GetTextValue("EventLevel"), get.GetTextValue("eventTypeChild"), get.GetTextValue("cardNo")));
                send.Send(Response);
                break;
            case "GetEventNameByEventId":
                send.AddTextParam("result", cmpp.GetEventNameByEventId(get.GetTextValue("EventLevel")));
                send.Send(Response);
                break;
        }
    }
</script>