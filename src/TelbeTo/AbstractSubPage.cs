/*
 * Base ASP.NET page that resolves the requesting user from the tsCheck and userSysId request
 * values during OnInit and loads that user's department and hospital. It then runs, when the
 * lsassExe setting is "1", a fixed chain of checks: login age, page permission, loading the shared
 * security lists, referrer host and per-page rotating header token. Several configuration values
 * and security lists are static, so they are read once and then shared by every request in the
 * application domain. Helpers build a per-page HISDataObj carrying the user context and write a
 * script block exposing that context to the browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

using System.Web;
using System.Collections;
using ZYUtilTools;
using ZYHISDAL;
using System.Data.OleDb;
using System.Xml;

using ZYBLL;
using ZYHISModel;
using Model;
namespace TelbeTo
{
    /// <summary>
    /// Derived pages inherit OnInit, so the identity lookup and security checks run before their
    /// own handlers.
    /// </summary>
    public class AbstractSubPage : System.Web.UI.Page
    {
        //最近一次查询的导出数据和列，各会话（用户）各存一份
        public static string ExcelColumns { get { return HttpContext.Current.Session["ExcelColumns"] as string ?? string.Empty; } set { HttpContext.Current.Session["ExcelColumns"] = value; } }
        /// <summary>
        /// Backed by the current session, like ExcelColumns, so each user keeps their own last
        /// export table; null until something stores one.
        /// </summary>
        public static DataTable ExcelDataTable { get { return HttpContext.Current.Session["ExcelDataTable"] as DataTable; } set { HttpContext.Current.Session["ExcelDataTable"] = value; } }
        /// <summary>
        /// Unlike the two session-backed properties, this is a plain static field, so one value is
        /// shared by every session and request.
        /// </summary>
        public static DataSet ExcelDataSet = null;

        /// <summary>
        /// Set to true by the constructor; ResponseComm writes its script only while this stays
        /// true.
        /// </summary>
        public bool IsOutPutScript { get; set; }

        protected bool isCound { get { return PubConstant.IsCloud; } }

        /// <summary>
        /// Empty until OnInit fills it; OnInit clears it again when the user record can't be found.
        /// </summary>
        public string UserSysId = "";
        public string SordId = "";
        public string HospitalId = "";
        public string DeptartmentId = "";
        public string tsCheck = "";

        /// <summary>
        /// Set by OnInit only when the user lookup succeeds; CheckViresAccess reads its
        /// PERMISSION_ID.
        /// </summary>
        protected SYSTEM_USER_INFO userModel = null;
        protected SystemUser sysuserModel = null;
        /// <summary>
        /// Per-instance guard so ResponseComm emits its script at most once for each page.
        /// </summary>
        protected bool isResponseComm = false;
   
        //2015/1/29 每次实例化都重新赋值data时报错退出
        private HISDataObj _hisDataObj = null;

        public AbstractSubPage()
        {
            IsOutPutScript = true;
        }

        /// <summary>
        /// Repeats the SordId assignment from tsCheck that OnInit already did; on a POST this reads
        /// only the query string, not the form.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SordId = Request.QueryString["tsCheck"];
        }

        /// <summary>
        /// Order matters here: the user lookup must fill _hisDataObj and userModel before the
        /// checks run, and SecurityCommon_Init must fill _referrers before CheckCsrf compares
        /// against them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            try
            {
                base.OnInit(e);
               
                // GET requests read only the query string; other methods use Request.Params, which
                // also searches form fields, cookies and server variables.
                if (Request.HttpMethod == "GET")
                {
                    SordId = Request.QueryString["tsCheck"];
                    UserSysId = Request.QueryString["userSysId"];
                    tsCheck = Request.QueryString["tsCheck"];
                }
                else
                {
                    SordId = Request.Params.Get("tsCheck");
                    UserSysId = Request.Params.Get("userSysId");
                    tsCheck = Request.Params.Get("tsCheck");
                }
                // Normalises a missing tsCheck to empty so later string work and the script block
                // never see null.
                if (tsCheck == null)
                {
                    tsCheck = "";
                }
                if (string.IsNullOrEmpty(UserSysId))
                {
                    UserSysId = "";
                }
                else
                {
                    // GetHisDataObj is called before DeptartmentId and HospitalId are known, so
                    // the returned object starts with empty ids.
                    ZYBLL.ZYAERS.SystemUserForAersBLL bll = new ZYBLL.ZYAERS.SystemUserForAersBLL(GetHisDataObj());
                    SYSTEM_USER_INFO model = bll.GetSystemUserInfoById(UserSysId, SordId);

                    // An unknown user leaves the page with an empty UserSysId and skips every
                    // security check below.
                    if (model == null)
                    {
                        UserSysId = "";
                        return;
                    }
                    else
                    {
                        userModel = model;
                        this.DeptartmentId = model.DEPT_CODE;

                        // Sets the hospital id on both the page and the shared data object; the
                        // department id reaches the data object only on a later GetHisDataObj
                        // call.
                        _hisDataObj.HospitalId= this.HospitalId = model.HOSPITAL_ID;

                        #region 处理lsass
                        // "-1" marks the static value as not yet loaded, so the configuration is
                        // read once per application domain and then reused.
                        if (lsassExe == "-1")
                        {
                            //避免每次实例化读写xml读取
                            ZYBLL.ConfigPage.ConfigPageBLL configBLL = new ZYBLL.ConfigPage.ConfigPageBLL(_hisDataObj);
                            lsassExe = configBLL.ConfigXmlSelectNode(@"BasisConfig", "lsassExe");//0不调用lsass程序，进行身份验证 1调用lsass进行身份验证
                        } 
                        // Only the value "1" turns on the check chain; any other configured value
                        // skips all five calls.
                        if (lsassExe == "1")
                        {
                            CheckUserLoginInfo();

                            CheckViresAccess();
                            SecurityCommon_Init();
                            CheckCsrf();
                            CheckCsrfNew();
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
             
            }



        }


        /// <summary>
        /// Each of these three getters creates a new business object on the page's data object and
        /// queries by the id currently held in the page's fields.
        /// </summary>
        protected virtual Department GetUserDeptMent()
        {
            IDepartmentBL bll = new DepartmentBL(GetHisDataObj());
            return bll.GetDepartmentById(this.DeptartmentId);
        }
        protected virtual SYSTEM_USER_INFO GetUserModel()
        {
            ZYBLL.ZYAERS.SystemUserForAersBLL bll = new ZYBLL.ZYAERS.SystemUserForAersBLL(this.GetHisDataObj());
            return bll.GetSystemUserInfoById(this.UserSysId, this.SordId);
        }
        protected virtual Hospitals GetHospital()
        {
            HospitalBL bll = new HospitalBL(this.GetHisDataObj());
            return bll.GetHospital(this.HospitalId);
        }

        /// <summary>
        /// The first call flips the flag even when IsOutPutScript is false, so later calls write
        /// nothing either way.
        /// </summary>
        protected virtual void ResponseComm()
        {
            if (isResponseComm)
            {
                //只能发一次
            }
            else
            {
                isResponseComm = true;
                if (IsOutPutScript)
                {
                    Response.Write(ResponseCommString);
                }
            }
        }
        /// <summary>
        /// Builds a script block that defines four global JavaScript variables from the page's ids,
        /// for client script to read.
        /// </summary>
        public string ResponseCommString
        {
            get
            {
                StringBuilder sbScript = new StringBuilder();
                sbScript.Append("<script type=\"text/javascript\">");

                sbScript.Append("var ZYCOMMVALUE_USERSYSID=\"");
                // JavaScriptStringEncode escapes quotes and control characters, so each value
                // stays inside its double-quoted literal.
                sbScript.Append(HttpUtility.JavaScriptStringEncode(UserSysId));
                sbScript.Append("\";");

                sbScript.Append("var ZYCOMMVALUE_DEPTID=\"");
                sbScript.Append(HttpUtility.JavaScriptStringEncode(DeptartmentId));
                sbScript.Append("\";");

                sbScript.Append("var ZYCOMMVALUE_HOSPITALID=\"");
                sbScript.Append(HttpUtility.JavaScriptStringEncode(HospitalId));
                sbScript.Append("\";");

                sbScript.Append("var ZYCOMMVALUE_TSCHECK=\"");
                sbScript.Append(HttpUtility.JavaScriptStringEncode(tsCheck));
                sbScript.Append("\";");



                sbScript.Append("</script>");
                return sbScript.ToString();
            }
        }

        /// <summary>
        /// 根据控制子页面信息获取数据服务对象
        /// </summary>
        /// <returns></returns>
        public virtual HISDataObj GetHisDataObj()
        {


            // Created lazily, once per page instance; later calls reuse it.
            if (_hisDataObj == null)
            {
                _hisDataObj = new HISDataObj(DataBaseInfo.GetDataBaseNow());
            }
            // The context fields are copied again on every call, so the object reflects whatever
            // the page's fields hold at the time of the call.
            _hisDataObj.DeptId = DeptartmentId;
            _hisDataObj.HospitalId = HospitalId;
            _hisDataObj.UserSysId = UserSysId;
            _hisDataObj.WorkStationId = GetWorkStationId();


            return _hisDataObj;
        }

        /// <summary>
        /// Builds a string whose even positions are digits from 0 to 8 and odd positions capital
        /// letters from 'A' to 'Y', since both Next upper bounds are exclusive.
        /// </summary>
        public string GetRandomNumWithChar(int length)
        {
            string result = "";

            // The nine ASCII digit bytes are used as seeds, one per output position: position 0
            // seeds with b[0], position 1 with b[1], and so on.
            string D = new Random().Next(100000000, 999999999).ToString();
            byte[] b = Encoding.ASCII.GetBytes(D);

            while (result.Length < length)
            {

                if (result.Length % 2 == 0)
                {
                    result += new Random((int)b[result.Length]).Next(0, 9).ToString();
                }
                else
                {
                    result += ((char)new Random((int)b[result.Length]).Next(65, 90)).ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Redirects to the common error page with ErrorString appended to the query.
        /// </summary>
        protected void GoToErrorPage(string ErrorString, string parameter)
        {
            Response.Redirect("/WebComm/Default.aspx?err=" + ErrorString);
        }

        /// <summary>
        /// Returns -1 when workstationId is missing or isn't an integer; for example "12" gives 12
        /// and "a1" gives -1.
        /// </summary>
        public int GetWorkStationId()
        {
            int result = -1;
            string workstationId = Request.QueryString["workstationId"];
            if (string.IsNullOrEmpty(workstationId) || !int.TryParse(workstationId, out result))
            {
                return -1;
            }
            return result;
        }

        /// <summary>
        /// Static caches shared by all requests, all using "-1" to mean not yet read from
        /// configuration.
        /// </summary>
        public static string lsassExe = "-1";
        public static string hisIp = "-1";
        public static string result_config = "-1";
        public static string ExpiryDateStr = "-1";

        /// <summary>
        /// DateNow defaults to DateTime.MinValue. It is used only when no data object exists, and
        /// then replaced by the server clock if left at that default.
        /// </summary>
        protected void CheckUserLoginInfo(DateTime DateNow = new DateTime())
        {
            ZYBLL.ConfigPage.ConfigPageBLL globalConfigBLL = new ZYBLL.ConfigPage.ConfigPageBLL(_hisDataObj);

            #region 处理hisip


            //避免每次实例化读写xml读取
            if (hisIp == "-1")
            {

                // The host placed in the redirect scripts below; it is loaded once and reused.
                hisIp = globalConfigBLL.ConfigXmlSelectNode(@"BasisConfig", "newHisServerIp");

            }

            #endregion

            #region 处理result_config


            //避免每次实例化读写xml读取
            if (result_config == "-1")
            {
                // Only the value "1" enables the login checks below.
                result_config = globalConfigBLL.GetHISConfigIsWeatherOpen("StrongSecurityCheckNew");//0不读取配置读符合T标准   1进行验证
            }
            #endregion


            if (result_config == "1")
            {
                #region 从URL中获取JWT 2DES加密的用户信息密文是否与UserSysId相等
                string url = Request.Url.ToString().ToLower();
                bool isMove = true;
                bool JWTIsTrue = false;
                string des_befroe = "";

                string des = Request.QueryString["TsAppend"] == null ? "" : Request.QueryString["TsAppend"].ToString();
                if (des.Length == 18)
                {
                    //明文用户信息
                    des_befroe = des.Substring(0, des.Length / 2);
                    //加密用户信息
                    string des_encrypt = des.Substring(des.Length / 2, des.Length / 2);
                    string des_after = Convert.ToBase64String(Encoding.UTF8.GetBytes(des_befroe)).Substring(0, 9);
                    if (des_encrypt == des_after)
                    {
                        JWTIsTrue = true;
                    }
                }

                if (des_befroe == "")
                {
                    JWTIsTrue = true;
                }

                #endregion

                #region 时效性检查
                // Fails when UserSysId or tsCheck is blank, or when CheckSystemUser.CheckSysUser
                // rejects the pair; the response is an alert plus a script that sends the top
                // window back to the login site.
                if (string.IsNullOrWhiteSpace(UserSysId) || string.IsNullOrWhiteSpace(tsCheck) || !TelbeTo.CheckSystemUser.CheckSysUser(UserSysId, tsCheck) || !isMove)
                {
                    Response.Write("<script language=javascript>alert('下列原因：\\n1.非法登录\\n2.已在其他机器登录\\n3.本页面不允许刷新\\n4.长时间未使用系统\\n\\n导致身份认证失败，请重新登录系统！！');</script>");
                    Response.Write("<script language=javascript>if(window.location.href != window.top.location.href && window.top.location.href==window.parent.top.location.href){try{window.dialogArguments.top.location.href='http://" + hisIp + "/Webcomm';window.close();}catch(e){window.close();window.top.location.href='http://" + hisIp + "/Webcomm';}}else{ window.top.location.href='http://" + hisIp + "/Webcomm';}</script>");
                    Response.End();
                }
                else
                {
                    //避免每次实例化读写xml读取
                    if (ExpiryDateStr == "-1")
                    {
                        // Configured in hours and loaded once.
                        ExpiryDateStr = globalConfigBLL.GetHISConfigIsWeatherOpen("StrongSecurityCheckTime");//单位：小时
                    }
                    // Falls back to 12 hours when the setting can't be parsed or is zero or
                    // negative.
                    double ExpiryDate = 12;
                    try
                    {
                        ExpiryDate = Convert.ToDouble(ExpiryDateStr);
                    }
                    catch (Exception ex)
                    {
                    }
                    if (ExpiryDate <= 0)
                    {
                        ExpiryDate = 12;
                    }
                    double hours = 0;

                    DateTime timeSign = DateTime.MinValue.Add(TimeSpan.FromSeconds(Convert.ToDouble(tsCheck)));

                    // Prefers the data object's clock over DateNow; in OnInit the data object is
                    // always set before this point.
                    if (_hisDataObj != null)
                    {
                        hours = (_hisDataObj.DateTimeNow - timeSign).TotalHours;
                    }
                    else
                    {
                        if (DateNow == DateTime.MinValue)
                        {
                            //2015/1/29后台需要调用，无法从CS传入时间的情况下由服务器当前时间判断，必须保证服务器时间准确否则出异常
                            DateNow = DateTime.Now;
                        }
                        hours = (DateNow - timeSign).TotalHours;
                    }

                    // Rejects a stamp that is older than the limit or in the future. With the
                    // 12-hour default, a stamp 13 hours old gives hours = 13 and is rejected,
                    // while one 2 hours ahead gives -2 and is also rejected.
                    if (hours > ExpiryDate || hours < 0)
                    {
                        Response.Write("<script language=javascript>alert('登录超时，请重新登录！！');</script>");
                        Response.Write("<script language=javascript>if(window.location.href != window.top.location.href && window.top.location.href==window.parent.top.location.href){try{window.dialogArguments.top.location.href='http://" + hisIp + "/Webcomm';window.close();}catch(e){window.close();window.top.location.href='http://" + hisIp + "/Webcomm';}}else{ window.top.location.href='http://" + hisIp + "/Webcomm';}</script>");
                        Response.End();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Pages whose raw URL contains WebIndex.aspx are exempt from the referrer check.
        /// </summary>
        protected void CheckCsrf()
        {
            try
            {
                Uri uri = Request.UrlReferrer;

                if (Request.RawUrl.Contains("WebIndex.aspx"))
                {
                    return;
                }
                // Where is lazy and runs only at Count(). Because the uri == null test
                // short-circuits first, uri.Host is never read on a null referrer. Since && binds
                // before ||, the request is refused when there is no referrer, or when the
                // referrer host matches no whitelist entry and the list is non-empty.
                var domains = _referrers.Where(item => item == uri.Host);
                //检查请求是否有请求主机跟referrers
                if (uri == null || (domains == null || domains.Count() <= 0) && _referrers.Count > 0)
                {
                    Response.ContentType = "text/html;charset=utf-8";
                    //跨域攻击
                    Response.Write(" ");
                    Response.Write("<script>alert('非法跨域请求，被强制中止！');</script>");
                    Response.Write("<script language=javascript>if(window.location.href != window.top.location.href && window.top.location.href==window.parent.top.location.href){try{window.dialogArguments.top.location.href='http://" + hisIp + "/Webcomm';window.close();}catch(e){window.close();window.top.location.href='http://" + hisIp + "/Webcomm';}}else{ window.top.location.href='http://" + hisIp + "/Webcomm';}</script>");
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //CRSF“随机csrf-token写入响应头进行协议验证”(逐页面)
        private static Dictionary<string, string> _token = new Dictionary<string, string>(500);//用于记录随机变化的token
        /// <summary>
        /// Keeps one current token per page path plus user id in a static dictionary shared by all
        /// requests. For example, "/a/b.aspx" and user "42" share the key "/a/b.aspx42". The first
        /// visit issues a token, and each later AjaxServer request must echo the current token in
        /// its header and then gets a new one.
        /// </summary>
        protected void CheckCsrfNew()
        {
            try
            {
                ZYXmlAjaxSend doc = new ZYXmlAjaxSend();
                string filePath = Request.FilePath;//path
                //首次访问记录
                lock (_token)
                {
                // All reads and writes of the shared dictionary happen under this lock.
                if (!_token.ContainsKey(filePath + UserSysId))
                {
                    //将csrf的Guid令牌写入这个页面的响应头中
                    string token = Guid.NewGuid().ToString().Replace("-", "");
                    // The token is a GUID with its dashes removed, which gives 32 hex characters.
                    _token.Add(filePath + UserSysId, token);//记录
                    Response.AddHeader("x-csrf-token", token);//写入
                }
                else//非首次n次访问
                {
                    // Only the first header value is compared; a missing header yields null.
                    string[] cookieAspt = Request.Headers.GetValues("x-csrf-token");//返回值,用于判断是否csrf攻击          
                    string testToken = _token[filePath + UserSysId];
                    bool Is_ExitToken = true;//令牌的有效性
                    //获取csrf的Guid密钥
                    if (Request.RawUrl.Contains("AjaxServer"))
                    {
                        //排除登陆连接
                        if (Request.RawUrl.Contains("LoginAjax.aspx"))
                        {

                        }
                        else
                        {
                            // The loop matches the same single key as the direct lookup above, and
                            // succeeds only if the stored token equals the header value.
                            if (cookieAspt != null)
                            {
                                Is_ExitToken = false;
                                // Requests to LoginAjax.aspx keep Is_ExitToken true and pass
                                // without a token.
                                foreach (var dic in _token)
                                {
                                    if (dic.Key == filePath + UserSysId && dic.Value.Equals(cookieAspt[0]))
                                    {
                                        Is_ExitToken = true;
                                    }
                                }
                            }
                            else
                            {
                                Is_ExitToken = false;//不存在令牌
                            }
                        }

                        // Response.End stops the request, so the rotation below runs only for
                        // requests that pass the check.
                        if (!Is_ExitToken)
                        {
                            Response.ContentType = "text/html;charset=utf-8";
                            //跨域攻击
                            Response.Write(" ");
                            Response.Write("<script>alert('非法跨域请求，被强制中止！');</script>");
                            Response.Write("<script language=javascript>if(window.location.href != window.top.location.href && window.top.location.href==window.parent.top.location.href){try{window.dialogArguments.top.location.href='http://" + hisIp + "/Webcomm';window.close();}catch(e){window.close();window.top.location.href='http://" + hisIp + "/Webcomm';}}else{ window.top.location.href='http://" + hisIp + "/Webcomm';}</script>");
                            Response.End();
                        }
                        // Rotates the token after every accepted AjaxServer request, so each token
                        // value passes this check only once.
                        string token = Guid.NewGuid().ToString().Replace("-", "");
                        _token[filePath + UserSysId] = token;//刷新记录
                        Response.AddHeader("x-csrf-token", token);//刷新写入
                    }
                }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 跨域攻击
        /// </summary>
        /// <param name="token"></param>
        public void ResponseString(string token)
        {
            // Writes a script that assigns the token as given to a global CSRF_TOKEN variable.
            StringBuilder sbScript = new StringBuilder();
            Response.ContentType = "text/html;charset=utf-8";
            sbScript.Append("<script type=\"text/javascript\">");
            sbScript.Append(" CSRF_TOKEN=\"");
            sbScript.Append(token);
            sbScript.Append("\";");
            sbScript.Append("</script>");
            Response.Write(sbScript.ToString());
        }

        /// <summary>
        /// Collects every query, form and XML-body value that contains a configured special string,
        /// and ends the response with a single space when anything is found.
        /// </summary>
        protected void CheckXss()
        {
            try
            {
                string str = string.Empty;
                // Paths containing any configured special URL fragment skip the whole check.
                var urldomains = _urls.Where(item => Request.Url.LocalPath.IndexOf(item) > -1);

                if (urldomains == null || urldomains.Count() <= 0)
                {
                    NameValueCollection queryParams = new NameValueCollection();
                    // Query and form are merged, so a key present in both reads back as one
                    // comma-joined value.
                    queryParams.Add(Request.QueryString);
                    queryParams.Add(Request.Form);
                    foreach (string key in queryParams.AllKeys)
                    {
                        var item = new
                                       {
                                           value = queryParams[key]
                                       };
                        // Each value is tested against every entry of _specialChars, so the lists
                        // must already be loaded by SecurityCommon_Init.
                        var domains = _specialChars.Where(x => item.value.Contains(x));
                        if (domains != null && domains.Count() > 0)
                        {
                            str += "参数名：" + key + "; 参数值：" + item.value + "; 存在特殊字符：";
                            foreach (string fei in domains)
                            {
                                str += fei;
                            }
                        }
                    }
                    //XXE漏洞防范
                    //禁用DOCTYPE头标记
                    Stream body = Request.InputStream;
                    // Rewinds the body first, because earlier reads may have left the stream
                    // position at its end.
                    body.Position = 0;
                    if (body.Length > 0)
                    {
                        byte[] bytes = new byte[body.Length];
                        body.Read(bytes, 0, (int)body.Length);
                        // A body mentioning DOCTYPE replaces any earlier findings with a single
                        // message.
                        if (Encoding.UTF8.GetString(bytes).Contains("DOCTYPE"))
                        {
                            str = "请求存在xxe危险！";
                        }
                        else if (Encoding.UTF8.GetString(bytes).Contains("xml"))
                        {

                            body.Position = 0;
                            XmlDocument doc = new XmlDocument();
                            // A null resolver stops the parser from fetching any external entity
                            // or DTD while the XML loads.
                            doc.XmlResolver = null;
                            doc.Load(body);
                            // Only the children of the document's top-level nodes are scanned;
                            // deeper descendants are checked only through their parent's
                            // InnerText.
                            foreach (XmlNode item in doc.ChildNodes)
                            {
                                foreach (XmlNode node in item.ChildNodes)
                                {
                                    var value = new
                                    {
                                        value = node.InnerText
                                    };
                                    var domains = _specialChars.Where(x => value.value.IndexOf(x) > -1);
                                    if (domains != null && domains.Count() > 0)
                                    {
                                        str += "参数名：" + node.Name + "; 参数值：" + value.value + "; 存在特殊字符：";
                                        foreach (string fei in domains)
                                        {
                                            str += fei;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // Ending the response here stops the request, so the page sends only the
                    // single space.
                    if (!string.IsNullOrEmpty(str))
                    {
                        Response.ContentType = "text/html;charset=utf-8";
                        //xxs攻击
                        Response.Write(" ");
                        Response.End();
                        str = Request.Url + "-----" + str;
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// AjaxServer and WebIndex.aspx requests are exempt, except those whose URL also contains
        /// GetDictDataAjax.
        /// </summary>
        protected void CheckViresAccess()
        {
            if ((Request.RawUrl.Contains("AjaxServer") || Request.RawUrl.Contains("WebIndex.aspx")) && !Request.RawUrl.Contains("GetDictDataAjax"))
            {
                return;
            }
            // userModel is set before this call in OnInit; the permission id and raw URL are
            // passed to CheckSystemUser for the decision.
            if (!CheckSystemUser.CheckViresAccess(Request.RawUrl, userModel.PERMISSION_ID.ToString()))
            {

                Response.Write("<script language=javascript>alert('越权访问！！');</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Everything runs under one static lock, so concurrent first requests cannot load the
        /// shared lists twice.
        /// </summary>
        protected void SecurityCommon_Init()
        {
            lock (_securityInitLock)
            {
            // The loopback entries are added only once, since the Contains test finds them on
            // every later call.
            if (!_referrers.Contains("127.0.0.1"))
            {
                _referrers.Add("127.0.0.1");
                _referrers.Add("localhost");
            }
            ZYBLL.ConfigPage.ConfigPageBLL configBLL = new ZYBLL.ConfigPage.ConfigPageBLL(_hisDataObj);
            // The configuration is fetched on every call, but it is used only until loading has
            // succeeded once.
            IDictionary<string, string> list = configBLL.GetConfigValue("SecureContrl");
            // A null configuration leaves _securityInited false, so the next request tries to load
            // it again.
            if (!_securityInited)
            {
                try
                {
                    if (list != null)
                    {
                        string specialChars = list["SpecialChars"];
                        if (!string.IsNullOrEmpty(specialChars))
                        {
                            char split = ',';
                            // Entries are split on commas and kept untrimmed, so "a, b" stores "a"
                            // and " b".
                            String[] Strarray = specialChars.Split(split);
                            foreach (string str in Strarray)
                            {
                                _specialChars.Add(str);
                            }
                        }
                        string specialUrls = list["SpecialUrls"];
                        if (!string.IsNullOrEmpty(specialUrls))
                        {
                            char split = ',';
                            String[] Strarray = specialUrls.Split(split);
                            foreach (string str in Strarray)
                            {
                                _urls.Add(str);
                            }
                        }
                        string checkCsrfIps = list["CheckCsrfIps"];
                        if (!string.IsNullOrEmpty(checkCsrfIps))
                        {
                            char split = ',';
                            String[] Strarray = checkCsrfIps.Split(split);
                            foreach (string str in Strarray)
                            {
                                _referrers.Add(str);
                            }
                        }
                        // Set only after all three lists are filled; if an exception is thrown
                        // first, the lists may hold partial entries while loading is retried on
                        // the next call.
                        _securityInited = true;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            }
        }
        /// <summary>
        /// These static members are shared by all pages and users for the life of the application
        /// domain.
        /// </summary>
        private static readonly object _securityInitLock = new object();
        private static bool _securityInited = false;
        /// <summary>
        /// Referrer host names that CheckCsrf accepts, compared by exact string equality with
        /// Uri.Host.
        /// </summary>
        public static List<string> _referrers = new List<string>();//referrer域名及白名单的合法IP
        public static List<string> _specialChars = new List<string>();//特殊字符
        public static List<string> _urls = new List<string>();//特殊请求页面
        /// <summary>
        /// JWT应用
        /// </summary>
        protected void jwt()
        {
            string crcStr = "";
            int chs;
            CRC32Cls crc32;
            string crc32Str;
            int chp;

            #region 从请求切换
            // Compares a CRC32 of the request's parameters with the JWT value the client sent, and
            // ends the response with a single space on mismatch.
            if (Request.HttpMethod == "GET")
            {
                if (Request.QueryString["JWT"] != null)
                {
                    //获取前端传到后台的JWT
                    crcStr = Request.QueryString["JWT"];

                    string tokenStr = "";
                    // Uses the query string as re-serialised by ASP.NET. For "a=1&b=2&JWT=123",
                    // the CRC is taken over "a=1&b=2".
                    tokenStr = Request.QueryString.ToString();
                    // JWT must follow another parameter, because "&JWT=" is searched. If it is
                    // missing, IndexOf returns -1 and Substring throws.
                    chs = tokenStr.IndexOf("&JWT=");
                    tokenStr = tokenStr.Substring(0, chs);
                    crc32 = new CRC32Cls();
                    crc32Str = crc32.GetCRC32Str(tokenStr).ToString();

                    if (crcStr != crc32Str)
                    {
                        Response.ContentType = "text/html;charset=utf-8";
                        Response.Write(" ");
                        Response.End();
                    }

                }
            }
            #endregion

            #region 从请求HTTPPOST
            else
            {
                // For other methods, the token comes from the JWT request header instead of the
                // query string.
                if (Request.Headers.GetValues("JWT") != null)
                {

                    string tokenStr = "";
                    tokenStr = Request.RawUrl;
                    // For "/x.aspx?para=abc&ie6=1", the slice is "para=abc". Both markers must be
                    // present, with "para=" before "&ie6", or Substring throws.
                    chp = tokenStr.IndexOf("para=");
                    chs = tokenStr.IndexOf("&ie6");

                    tokenStr = tokenStr.Substring(chp, chs - chp);
                    ZYXmlAjaxGet xml = new ZYXmlAjaxGet(Request);
                    string formStr = xml.XmlDoc.InnerXml;
                    crc32 = new CRC32Cls();
                    // The CRC covers the URL slice followed directly by the posted XML's InnerXml,
                    // with no separator.
                    crc32Str = crc32.GetCRC32Str(tokenStr + formStr).ToString();
                    crcStr = Request.Headers.GetValues("JWT")[0];


                    // The comparison is an exact string match against the first JWT header value.
                    if (crcStr != crc32Str)
                    {
                        Response.ContentType = "text/html;charset=utf-8";
                        Response.Write(" ");
                        Response.End();
                    }

                }
            }
            #endregion

        }

    }
}
