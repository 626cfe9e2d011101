/*
 * Handles password changes and name/code lookups for a system user id. ExecChangePassword reads
 * the user code, new password and old password from the Ajax request. It compares the MD5 of the
 * old password with the stored hash, stores the MD5 of the new one, and replies with a result
 * code. The lookup methods return null instead of throwing.
 */
using System;
using System.Web;
using ZYUtilTools;
using ZYHISModel;

namespace TelbeTo
{
	/// <summary>
    ///用户操作类
	/// </summary>
	public class BUser : AbstractBound
	{
		public BUser(AbstractSubPage page):base(page)
		{
		}

        /// <summary>
        /// 修改密码操作
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
		public void ExecChangePassword(HttpRequest request, HttpResponse response)
        {
            string userCode = "";
            string password = "";
            

            try
            {
                ZYXmlAjaxGet zxag = new ZYXmlAjaxGet(request);
                ZYXmlAjaxSend zxas = new ZYXmlAjaxSend();

                userCode = zxag.GetTextValue("userCode");
                password = zxag.GetTextValue("password");
                string passwordOld = zxag.GetTextValue("passwordOld");

                ZYHISModel.User userToReturn = new UserBL(this.hisDataObj).GetUserFromUserSysId(userCode);

                ZYHISModel.User userOld=new ZYHISModel.User();

                userOld.Password = StringHelper.GetMD5String(passwordOld);
                 // Result codes: "2" means the old password did not match and nothing was saved,
                 // "1" means saved, and "0" means the save failed or an exception occurred.
                 if (userOld.Password != userToReturn.Password)
                 {
                     zxas.AddTextParam("result", "2");
                     zxas.Send(response);
                     return;
                 }

                // Only the hash is stored. It uses the same StringHelper.GetMD5String as the
                // comparison above, so the two must stay in step.
                userToReturn.Password = StringHelper.GetMD5String(password);

               

                bool result = new UserBL(this.hisDataObj).ModiUser(userToReturn);

                if (result)
                    zxas.AddTextParam("result", "1");
                else
                    zxas.AddTextParam("result", "0");

                zxas.Send(response);

            }
            catch (Exception e)
            {
                // A fresh sender is used so nothing added before the failure goes into the error
                // reply.
                ZYXmlAjaxSend zxasError = new ZYXmlAjaxSend();
                zxasError.AddTextParam("result", "0");
                zxasError.Send(response);
               
            }
        }

        /// <summary>
        /// 根据系统人员ID获取用户名
        /// </summary>
        /// <param name="systemUserId"></param>
        /// <returns></returns>
        public string ExecGetUserNameBysystemUserId(string systemUserId)
        {
            try
            {

                ZYHISModel.User userToReturn = new SystemUserBL(this.hisDataObj).GetSystemUserById(systemUserId);
                return userToReturn.UserName;
            }
            catch
            {
                // Any exception during the lookup gives null, so callers must handle a null name.
                return null;
            }
           
        }
        public string ExecGetUserCodeBysystemUserId(string systemUserId)
        {
            try
            {

                ZYHISModel.User userToReturn = new SystemUserBL(this.hisDataObj).GetSystemUserById(systemUserId);
                return userToReturn.UserCode;
            }
            catch
            {
                return null;
            }

        }
	}
}
