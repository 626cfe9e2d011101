/*
 * Handles login Ajax requests and a few related lookups. Most request handlers read fields with
 * ZYXmlAjaxGet, call user, role, department, hospital and system business objects built on
 * hisDataObj, and write one reply through ZYXmlAjaxSend. ExecCheckLogin checks a user code and
 * password, then returns one row for each visible system granted by the user's valid assignments;
 * every row carries a fresh value from CreateTS. ExecCheckReLogin builds the same rows from a user
 * system id. When StrongSecurityCheck is "1", it first requires the client's tsCheck to match what
 * GetCurrentTssFromDB returns. GetHasNewVerson and the string overload of ExecCheckLogin return
 * their values directly instead.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;

using ZYHISDAL;
using ZYHISModel;
using ZYHISModel.BrariBex;

using ZYUtilTools;

namespace TelbeTo
{
	public class BLogin : AbstractBound
	{
        /// <summary>
        /// Ajax处理需要用到的代码
        /// </summary>
        private const string AjaxResultArgu = "result";
        /// <summary>
        /// AjaxResultSucceed goes out as "resultB" when ExecCheckLogin ends with retSucceed true;
        /// otherwise the accumulated reMessage is sent in its place.
        /// </summary>
        private const string AjaxResultSucceed = "OK";
        private const string AjaxResultWarning = "WARNING";

        /// <summary>
        /// There are two ways to build the object, from a page or from a HISDataObj; in both cases
        /// the base constructor does all the work.
        /// </summary>
        public BLogin(AbstractSubPage page)
            : base(page)
        {

        }
        public BLogin(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }
        /// <summary>
        /// Reads VersionUpdateKeepTime as a day count, defaulting to 3, and passes keepTime * 24 to
        /// GetNewVersonSystem. It returns the SYS_ID values of the first table joined with commas,
        /// or "none" when that table has no rows. Example: a setting of "5" passes 120, and rows A
        /// and B give "A,B".
        /// </summary>
        public string GetHasNewVerson()
        {
            VersonBl vbl = new VersonBl();
            int keepTime = 3;
            string keepTimeConfig = ConfigContent.GetConfigValue("VersionUpdateKeepTime");//版本提示保留时间
            if (keepTimeConfig != null && keepTimeConfig != "")
            {
                // Only a null or empty setting falls back to 3; non-numeric text makes int.Parse
                // throw out of this method.
                keepTime = int.Parse(keepTimeConfig);
            }
            DataSet newVersons = vbl.GetNewVersonSystem(keepTime * 24);//keepTime天
            string retString = "";
            if (newVersons.Tables[0].Rows.Count > 0)
            {
                List<string> sysIds = new List<string>(32);
                foreach (DataRow sysidRow in newVersons.Tables[0].Rows)
                {
                    sysIds.Add(sysidRow["SYS_ID"].ToString());
                }
                retString = StringHelper.GetStrJoinFromList(sysIds, ",", false);
            }
            else
            {
                retString = "none";
            }
            return retString;
        }
        
        /// <summary>
        /// 检测用户是否登录
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void ExecCheckLoginForUserSysId(HttpRequest request, HttpResponse response)
        {
            string userSysId = "";
            string passWord = "";
            ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();
            // Replies "1" only when the stored Password matches; a mismatch and any exception
            // while reading the request, loading the user or comparing both reply "0", so the
            // client cannot tell those cases apart.
            try
            {
                userSysId = xmlajaxget.GetTextValue("userSysId");
                passWord = xmlajaxget.GetTextValue("password");
                SystemUserBL systemUserBL = new SystemUserBL(hisDataObj);
                SystemUser oSys = systemUserBL.GetSystemUserById(userSysId);
                // The stored Password must hold exactly the string StringHelper.GetMD5String
                // produces for the plain password, or every attempt fails.
                if (oSys.Password != StringHelper.GetMD5String(passWord))
                {
                    xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "0");
                }
                else
                {
                    xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "1");
                }
            }
            catch
            {
                xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "0");
            }
            xmlajaxsend.Send(response);
        }

        /// <summary>
        /// 检测用户是否登录、
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void ExecCheckLogin(HttpRequest request, HttpResponse response)
        {
            string userCode = "";
            string password = "";
            ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();
            // loginResult is overwritten by CheckUserPassword through its out parameter and may be
            // set to Warning below; its integer value is sent as "result" whichever branch runs.
            LoginResult loginResult = LoginResult.Success;
            bool retSucceed = true;
            // The "错误：" prefix survives only on the failed-password path, where text is appended
            // to it; the other branches replace reMessage outright.
            string reMessage = "错误：";

            try
            {
                userCode = xmlajaxget.GetTextValue("userCode");
                password = xmlajaxget.GetTextValue("password");

                UserBL userBL = new UserBL(hisDataObj);
                // A null user means the code and password check failed, and loginResult then holds
                // whatever CheckUserPassword set.
                ZYHISModel.User user = userBL.CheckUserPassword(userCode, password, out loginResult);
                if (user != null)
                {
                    // CreateTS runs once per login, and its value is written into every row's ts
                    // column, so all rows in one reply share it.
                    string tsV = userBL.CreateTS(user);
                    SystemBL systemBL = new SystemBL(hisDataObj);
                    IDepartmentBL departmentBl = new DepartmentBL(hisDataObj);
                    IRoleBL roleBl = new RoleBL(hisDataObj);
                    Hospitals cur_Hospital = null;
                    HospitalBL hospialBl = new HospitalBL(hisDataObj);
                    Department cur_Department;
                    Role cur_Role;

                    // ExecCheckReLogin builds a table with the same columns, so the client can
                    // read both replies the same way.
                    DataTable reInfo = new DataTable();
                    reInfo.Columns.Add("sysid", typeof(string));
                    reInfo.Columns.Add("userid", typeof(string));
                    reInfo.Columns.Add("name", typeof(string));
                    reInfo.Columns.Add("roleId", typeof(string));
                    reInfo.Columns.Add("roleValue", typeof(string));
                    reInfo.Columns.Add("roleName", typeof(string));
                    reInfo.Columns.Add("deptId", typeof(string));
                    reInfo.Columns.Add("deptName", typeof(string));
                    reInfo.Columns.Add("systemId", typeof(string));
                    reInfo.Columns.Add("systemName", typeof(string));
                    reInfo.Columns.Add("hospitalId", typeof(string));
                    reInfo.Columns.Add("hospitalName", typeof(string));
                    reInfo.Columns.Add("hospitalCode", typeof(string));
                    reInfo.Columns.Add("ts", typeof(string));
                    reInfo.Columns.Add("orderNo", typeof(decimal));


                    // Every SystemUser record found for the user code can add rows. When none are
                    // found, the else branch below fails the login with a warning.
                    IList<SystemUser> systemUsers = userBL.GetSystemUserFromUserCode(user.UserCode);

                    if (systemUsers.Count > 0)
                    {
                        // 添加系统表示
                        DataRow valueRow;
                        foreach (SystemUser systemUser in systemUsers)
                        {
                            // 判断用户是否已经失效，失效用户不可登录
                            if (systemUser.IsSysInvalid)
                            {
                                continue;
                            }
                            // 获取部门角色对应的系统
                            cur_Department = departmentBl.GetDepartmentById(systemUser.DeptId);
                            cur_Role = roleBl.GetRoleById(systemUser.RoleId);
                            // Department, role, systems and hospital are fetched again for each
                            // assignment. The systems dictionary is walked in its Values order, so
                            // rows get a defined order only from the Select after the loop.
                            Dictionary<decimal, SystemModel> systems = systemBL.GetRoleSysIdAndSystemsByRoleId(cur_Role.RoleId);

                            cur_Hospital = hospialBl.GetHospital(cur_Department.HospitalId);
                            // A null systems result does not stop the loop or the login. It sets
                            // the warning text and loginResult Warning, but retSucceed is later
                            // set true, so "resultB" still reads OK and the warning shows only
                            // through "result".
                            if (systems != null)
                            {
                                foreach (SystemModel system in systems.Values)
                                {
                                    // Systems with IsShow false are skipped, so each row is one
                                    // visible system for one assignment. Example: two assignments
                                    // whose roles both grant system S give two rows for S.
                                    if (!system.IsShow)
                                    {
                                        continue;
                                    }
                                    valueRow = reInfo.NewRow();
                                    valueRow["sysid"] = systemUser.UserSysId;
                                    valueRow["userid"] = systemUser.UserId;
                                    valueRow["name"] = systemUser.UserName;
                                    valueRow["roleId"] = cur_Role.RoleId;
                                    valueRow["roleName"] = cur_Role.RoleName;
                                    valueRow["deptId"] = cur_Department.DeptId;
                                    valueRow["deptName"] = cur_Department.DeptName;
                                    valueRow["systemId"] = system.SysId;
                                    valueRow["systemName"] = system.SysName;
                                    valueRow["hospitalId"] = cur_Department.HospitalId;
                                    valueRow["hospitalName"] = cur_Hospital.HospitalName;
                                    valueRow["hospitalCode"] = cur_Hospital.HospitalCode;
                                    valueRow["ts"] = tsV;
                                    valueRow["orderNo"] = system.OrderNo;
                                    reInfo.Rows.Add(valueRow);
                                }
                            }
                            else
                            {
                                reMessage = "警告：用户无任何系统权限！";
                                loginResult = LoginResult.Warning;
                            }
                            
                        }
                        // The empty filter keeps every row. Sorting is by orderNo, then
                        // systemName, roleName and deptName. Example: two rows with orderNo 1
                        // named "B" and "A" come out A then B.
                        DataRow[] drs = reInfo.Select("", "orderNo, systemName, roleName, deptName ");
                        xmlajaxsend.AddCollectParam("info", drs.CopyToDataTable<DataRow>());
                        retSucceed = true;
                    }
                    else
                    {
                        // When no SystemUser records exist, retSucceed false makes "resultB" carry
                        // the warning text, while "result" carries Warning.
                        retSucceed = false;
                        reMessage = "警告：用户无任何系统权限！";
                        loginResult = LoginResult.Warning;
                    }
                    
                }
                else
                {
                    retSucceed = false;
                    reMessage += "登陆失败！";
                }

            }
            catch (Exception ex)
            {
                // Unexpected errors are logged under the "Login.cs" tag, and their message is
                // returned in "resultB".
                ErrorLog.AddErrorLog("1", ex, "Login.cs");
                reMessage = "登陆过程出现意外错误：" + ex.Message;
                retSucceed = false;
            }
            // Both reply parameters are added after the try/catch, so they are sent on every path,
            // including after an exception.
            xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, ((int)loginResult).ToString());
            xmlajaxsend.AddTextParam("resultB", retSucceed ? BLogin.AjaxResultSucceed : reMessage);
            xmlajaxsend.Send(response);
        }

        

        /// <summary>
        /// 检测用户是否再次登录
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void ExecCheckReLogin(HttpRequest request, HttpResponse response)
        {
            // Only the exact value "1" turns on the ts comparison; any other value, including a
            // missing setting, skips it.
            string isOnly = ConfigContent.GetConfigValue("StrongSecurityCheck");
            ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
            String userSysId = xmlajaxget.GetTextValue("userSysId");
            String tsCheck = xmlajaxget.GetTextValue("tsCheck");

            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();

            SystemUserBL systemuserbl = new SystemUserBL(hisDataObj);
            // The SystemUser is loaded before the ts check but used only after it passes.
            SystemUser systemUser = systemuserbl.GetSystemUserById(userSysId);
            UserBL userBL = new UserBL(hisDataObj);

            if (isOnly == "1")
            {
                // The client's tsCheck must equal the value GetCurrentTssFromDB returns for this
                // userSysId. Any difference replies "3" and returns before any rows are built.
                string ts = CheckSystemUser.GetCurrentTssFromDB(userSysId);
                if (tsCheck != ts)
                {
                    xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "3");
                    xmlajaxsend.Send(response);
                    return;
                }
            }

            // Reply codes here are "2" when either the SystemUser or its User is not found, and
            // "1" when rows are built.
            if (systemUser != null)
            {
                ZYHISModel.User user = userBL.GetUserFromUserId(systemUser.UserId);
                if (user != null)
                {
                    // "1" is added before the rows are built. There is no catch in this method, so
                    // an exception while building leaves before Send and nothing is sent.
                    xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "1");

                    // Each re-login issues a new CreateTS value and places it in every row.
                    string tsV = userBL.CreateTS(user);
                    SystemBL systemBL = new SystemBL(hisDataObj);
                    IDepartmentBL departmentBl = new DepartmentBL(hisDataObj);
                    IRoleBL roleBl = new RoleBL(hisDataObj);
                    Hospitals cur_Hospital = null;
                    HospitalBL hospialBl = new HospitalBL(hisDataObj);
                    Department cur_Department;
                    Role cur_Role;

                    DataTable reInfo = new DataTable();
                    reInfo.Columns.Add("sysid", typeof(string));
                    reInfo.Columns.Add("userid", typeof(string));
                    reInfo.Columns.Add("name", typeof(string));
                    reInfo.Columns.Add("roleId", typeof(string));
                    reInfo.Columns.Add("roleValue", typeof(string));
                    reInfo.Columns.Add("roleName", typeof(string));
                    reInfo.Columns.Add("deptId", typeof(string));
                    reInfo.Columns.Add("deptName", typeof(string));
                    reInfo.Columns.Add("systemId", typeof(string));
                    reInfo.Columns.Add("systemName", typeof(string));
                    reInfo.Columns.Add("hospitalId", typeof(string));
                    reInfo.Columns.Add("hospitalName", typeof(string));
                    reInfo.Columns.Add("hospitalCode", typeof(string));
                    reInfo.Columns.Add("ts", typeof(string));
                    reInfo.Columns.Add("orderNo", typeof(decimal));


                    IList<SystemUser> systemUsers = userBL.GetSystemUserFromUserCode(user.UserCode);

                    // 添加系统表示
                    DataRow valueRow;
                    // Invalid assignments and hidden systems are skipped as in ExecCheckLogin, but
                    // here a null systems result adds nothing and sets no warning.
                    foreach (SystemUser systemUserT in systemUsers)
                    {
                        // 判断用户是否已经失效，失效用户不可登录
                        if (systemUserT.IsSysInvalid)
                        {
                            continue;
                        }
                        // 获取部门角色对应的系统
                        cur_Department = departmentBl.GetDepartmentById(systemUserT.DeptId);
                        cur_Role = roleBl.GetRoleById(systemUserT.RoleId);
                        Dictionary<decimal, SystemModel> systems = systemBL.GetRoleSysIdAndSystemsByRoleId(cur_Role.RoleId);

                        cur_Hospital = hospialBl.GetHospital(cur_Department.HospitalId);
                        if (systems != null)
                        {
                            foreach (SystemModel system in systems.Values)
                            {
                                if (!system.IsShow)
                                {
                                    continue;
                                }
                                valueRow = reInfo.NewRow();
                                valueRow["sysid"] = systemUserT.UserSysId;
                                valueRow["userid"] = systemUserT.UserId;
                                valueRow["name"] = systemUserT.UserName;
                                valueRow["roleId"] = cur_Role.RoleId;
                                valueRow["roleName"] = cur_Role.RoleName;
                                valueRow["deptId"] = cur_Department.DeptId;
                                valueRow["deptName"] = cur_Department.DeptName;
                                valueRow["systemId"] = system.SysId;
                                valueRow["systemName"] = system.SysName;
                                valueRow["hospitalId"] = cur_Department.HospitalId;
                                valueRow["hospitalName"] = cur_Hospital.HospitalName;
                                valueRow["hospitalCode"] = cur_Hospital.HospitalCode;
                                valueRow["ts"] = tsV;
                                valueRow["orderNo"] = system.OrderNo;
                                reInfo.Rows.Add(valueRow);
                            }
                        }

                    }
                    DataRow[] drs = reInfo.Select("", "orderNo, systemName, roleName, deptName ");
                    // CopyToDataTable throws on an empty row sequence, so an empty result is sent
                    // as reInfo.Clone(), which has the same columns and no rows.
                    xmlajaxsend.AddCollectParam("info", drs.Length > 0 ? drs.CopyToDataTable<DataRow>() : reInfo.Clone());
                }
                else
                {
                    xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "2");
                }
                xmlajaxsend.Send(response);
            }
            else
            {
                xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, "2");
                xmlajaxsend.Send(response);
            }
        }

        public void CheckUserCode(HttpRequest request, HttpResponse response)
        {
            // Sends the integer value of UserBL.CheckUserCode's LoginResult under "result". On an
            // exception it only logs, and this method adds nothing to the response.
            try
            {
                ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
                string userCode = xmlajaxget.GetTextValue("userCode");
                ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();
                UserBL userBL = new UserBL(hisDataObj);
                LoginResult loginResult = userBL.CheckUserCode(userCode);
                xmlajaxsend.AddTextParam(BLogin.AjaxResultArgu, ((int)loginResult).ToString());
                xmlajaxsend.Send(response);
            }
            catch (Exception ex)
            {
                ErrorLog.AddErrorLog("1", ex,"Login.cs:checkUserCode,检查用户编码是否存在出错。");
            }
        }

        /// <summary>
        /// Returns the first role with RoleGroupId 0, in the order GetSystemUserByUserId lists the
        /// user's assignments. It returns null when the password check fails or no assignment
        /// matches. It looks assignments up by UserId and does not test IsSysInvalid.
        /// </summary>
        public ZYHISModel.Role ExecCheckLogin(string userCode, string passWord)
        {
            
                UserBL userBL = new UserBL(hisDataObj);
                ZYHISModel.User user = userBL.CheckUserPassword(userCode, passWord);
                if (user == null)
                {
                    return null;
                }
                else
                {
                    IRoleBL roleBl = new RoleBL(hisDataObj);
                    ISystemUserBL _iSystemUserBL = new SystemUserBL(hisDataObj);
                    IList<SystemUser> systemUsers = _iSystemUserBL.GetSystemUserByUserId(user.UserId);
                    ZYHISModel.Role ret = null;
                    Role role;
                    foreach (SystemUser systemUser in systemUsers)
                    {
                        role = roleBl.GetRoleById(systemUser.RoleId);
                        if (role.RoleGroupId == 0)
                        {
                            ret = role;
                            break;
                        }
                    }
                    return ret;

                }
           
        }
         /// <summary>
        /// 监测户是否登录
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void IsOpenSystemCloseConfirm(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();

            // Sends the SystemCloseConfirm setting unchanged as "reValue"; nothing is read from
            // the request and no "result" code is sent.
            string reValue = ConfigContent.GetConfigValue("SystemCloseConfirm");
            xmlajaxsend.AddTextParam("reValue", reValue);

            xmlajaxsend.Send(response);
        }


    }
}
