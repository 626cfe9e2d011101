<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        //导出最近一次查询留下的数据和选定的列
        new ZYBLL.NPOIHelper().ExportExcel(TelbeTo.AbstractSubPage.ExcelDataTable.Copy(), TelbeTo.AbstractSubPage.ExcelColumns);
    }
</script>