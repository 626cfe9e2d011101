namespace ZYBLL.CMPPService
{
    /// <summary>
    /// 短信平台 CMPPService 的客户端（服务引用 References.cs 中契约 CMPPServiceSoap 的客户端类），终结点见 Web.config 的 system.serviceModel/client
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CMPPServiceSoapClient : System.ServiceModel.ClientBase<ZYBLL.CMPPService.CMPPServiceSoap>
    {
        public CMPPServiceSoapClient()
        {
        }

        public int SplitAddSMS(string UserName, string UserPwd, string Mobile, string Message)
        {
            return base.Channel.SplitAddSMS(UserName, UserPwd, Mobile, Message);
        }
    }
}
