<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ZYBLL.GetProcessData data = new ZYBLL.GetProcessData(this);
        ZYUtilTools.ZYXmlAjaxGet get = new ZYUtilTools.ZYXmlAjaxGet(Request);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        switch (Request.Params["para"])
        {
            case "GetAdapterMedicalAdverseEventModel":
                send.AddTextParam("result", Newtonsoft.Json.JsonConvert.SerializeObject(data.GetAdapterMedicalAdverseEventModel(get.GetTextValue("CARD_NO"))));
                send.Send(Response);
                break;
            case "GetAdapterAdminAdverseEvent":
                send.AddTextParam("result", Newtonsoft.Json.JsonConvert.SerializeObject(data.GetAdapterAdminAdverseEvent(get.GetTextValue("CARD_NO"))));
                send.Send(Response);
                break;
            case "GetProcessDataByCardNo":
                send.AddTextParam("result", Newtonsoft.Json.JsonConvert.SerializeObject(data.GetProcessDataByCardNo(get.GetTextValue("CARD_NO"))));
                send.Send(Response);
                break;
            case "SentContentByCardState":
                send.AddTextParam("result", data.SentContentByCardState(Convert.ToDecimal(get.GetTextValue("CardState"))));
                send.Send(Response);
                break;
        }
    }
</script>