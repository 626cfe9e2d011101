<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        new ZYBLL.OccupationExposoureAnaly.BOccupationExposureAnaly(this);
    }
</script>