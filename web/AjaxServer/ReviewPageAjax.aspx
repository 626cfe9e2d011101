<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        //预览：各卡片的 ReviewPage 存入缓存的卡片（key 为其回复 ok, 之后的部分），序列化为 XML；已过期或没有时为 notok
        object card = HttpRuntime.Cache[new ZYUtilTools.ZYXmlAjaxGet(Request).GetTextValue("key")];
        string result = "notok";
        if (card != null)
        {
            System.IO.StringWriter writer = new System.IO.StringWriter();
            using (System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(writer))
            {
                new System.Runtime.Serialization.DataContractSerializer(card.GetType()).WriteObject(xml, card);
            }
            result = writer.ToString();
        }
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        send.AddTextParam("result", result);
        send.Send(Response);
    }
</script>
