<%@ Page Language="C#" Inherits="TelbeTo.AbstractSubPage" %>
<script runat="server">
    /// <summary>
    /// 药物不良反应/事件报告卡（新版）上传附件：文件存于 UpLoadFile/DrugBadAction/，文件名为上传时刻 + 原文件名；
    /// 返回附件ID（strOtherId），卡片保存、修改时按此归到卡片
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ZYUtilTools.ZYXmlAjaxSend send = new ZYUtilTools.ZYXmlAjaxSend();
        HttpPostedFile file = Request.Files[0];
        string filePath = "UpLoadFile/DrugBadAction/";
        string fileFullPath = Server.MapPath("~/" + filePath).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
        string name = System.IO.Path.GetFileName(file.FileName);
        string dateStrName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        byte[] content = new byte[file.ContentLength];
        file.InputStream.Read(content, 0, content.Length);
        ZYUtilTools.Transfer transfer = new ZYUtilTools.Transfer();
        ZYBLL.DrugBadActionNew.DrugBadActionNewBLL bll = new ZYBLL.DrugBadActionNew.DrugBadActionNewBLL(transfer, GetHisDataObj());
        decimal id = 0;
        try
        {
            string maxId = bll.getMaxId();
            id = bll.UpLoadFileDrug(maxId == "" ? 1 : Convert.ToDecimal(maxId) + 1, 0, name, System.IO.Path.GetExtension(name), dateStrName, filePath, fileFullPath,
                "1", Request.Params["FileType"], Request.Params["FileTypeText"], Request.Params["UpLoadRemark"], content);
            if (id > 0)
            {
                System.IO.Directory.CreateDirectory(fileFullPath);
                System.IO.File.WriteAllBytes(fileFullPath + dateStrName + name, content);
                if (!transfer.ExecuteAll())
                {
                    id = 0;
                }
            }
            else
            {
                transfer.RollbackTran();
            }
        }
        catch (Exception ex)
        {
            transfer.RollbackTran();
            id = 0;
            ZYHISDAL.ErrorLog.AddErrorLog("UpLoadFileDrug-上传附件", ex, GetType().Name);
        }
        send.AddTextParam("result", id > 0 ? "ok" : "notok");
        send.AddTextParam("strOtherId", id.ToString());
        send.Send(Response);
    }
</script>
