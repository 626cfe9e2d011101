<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        TelbeTo.DictBLL dict = new TelbeTo.DictBLL(GetHisDataObj());
        switch (Request.Params["para"])
        {
            case "GetChargeClass": Response.Write(dict.GetChargeClass()); break;
            case "GetProfession": Response.Write(dict.GetProfession()); break;
            default: dict.DictControl(Request, Response); break;
        }
    }
</script>