/*
 * Builds an adverse-event text message and sends it to staff phone numbers chosen by user type.
 * GetControlValueToSendMessage is the entry point. It reads the send switch and the level list
 * from the "GetPassWord" config group, then picks recipient user types from the event level and
 * sub-category. It turns the level id into display text through GetEventNameByEventId and calls
 * SendMessage. SendMessage queries the phone numbers, composes the text and passes it to
 * CMPPServiceSoapClient, and its integer result goes back to the caller as a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ZYBLL.CMPPService
{
    /// <summary>
    /// 短信接口
    /// </summary>
   public  class BCMPPService : TelbeTo.AbstractBLL
    {
       /// <summary>
       ///  构造函数  事件范围仅限于进程(在单进程)使用
       /// </summary>
       /// <param name="hisDataObj">HIS数据对象</param>
       public BCMPPService(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// 构造函数  事件范围仅限于线程使用
        /// </summary>
        /// <param name="transfer">事物</param>
        /// <param name="hisDataObj">HIS数据对象</param>
       public BCMPPService(ZYUtilTools.ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }



        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="EventLevel"></param>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public int SendMessage(string cardName, string EventLevel, string cardNo,string user_type)
        { 
            CMPPService.CMPPServiceSoapClient cmpp = new CMPPService.CMPPServiceSoapClient();
            ConfigPage.ConfigPageBLL configPageBLL = new ConfigPage.ConfigPageBLL(hisDataObj);
            // Both credentials come from config; if either is empty, no message is sent and 9 is
            // returned below.
            string userId = configPageBLL.OtbainSpecifiedConfigItems("GetPassWord", "userId");
            string userPsd =configPageBLL.OtbainSpecifiedConfigItems("GetPassWord", "userPsd");
            GetDictData.GetDictDataBLL GetDictData = new GetDictData.GetDictDataBLL(hisDataObj);
            string userlist = "";
            StringBuilder strType = new StringBuilder();
            // Each comma-separated type is kept only if it parses as an integer, so only digits
            // reach the SQL fragment; e.g. "1, x,4" gives " AND USER_TYPE IN (1,4) ". If none
            // parse, " AND 1=0 " matches no users, while an empty user_type adds no filter at all.
            if (!string.IsNullOrEmpty(user_type))
            {
                List<string> typeList = new List<string>();
                foreach (string item in user_type.Split(','))
                {
                    int typeId;
                    if (int.TryParse(item.Trim(), out typeId))
                    {
                        typeList.Add(typeId.ToString());
                    }
                }
                strType.Append(typeList.Count > 0 ? " AND USER_TYPE IN (" + string.Join(",", typeList) + ") " : " AND 1=0 ");
            }
            DataSet ds = GetDictData.GetUserListTelPhone(strType.ToString());
            // With no result or no rows the recipient list stays empty, which makes the send
            // condition below fail.
            if (ds == null || ds.Tables[0] == null || (ds.Tables[0].Rows.Count)<=0)
            {
                userlist = "";
            }
            else
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    userlist += ds.Tables[0].Rows[i]["USER_TELPHONE"].ToString()+",";
                }
                // Drops the trailing comma, e.g. "a,b," becomes "a,b".
                userlist = userlist.Substring(0, userlist.Length - 1);
            }

            // The month-day comes from the local clock, not the database.
            string content = "本院于"+ System.DateTime.Now.ToString("MM-dd") + "日发生" + cardName + ",级别:" + EventLevel + ",事件编号:["+ cardNo + "],请及时处理。";
            // The service is called only when the text is under 100 characters and the user id,
            // password and recipient list are all non-empty; otherwise 9 is returned without
            // contacting the service.
            if (content.Length < 100 && content.Length>0 && !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(userPsd) && !string.IsNullOrEmpty(userlist) && !string.IsNullOrEmpty(content))
            {
                return cmpp.SplitAddSMS(userId, userPsd, userlist, content);
            }
            else
            {
                return 9;
            }
         }


        /// <summary>
        /// 发送短信前从数据表中查询出人员联系方式
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="EventLevel"></param>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public string GetControlValueToSendMessage(string cardName, string EventLevel, string eventTypeChild, string cardNo)
        {
            int status = 0;
           
            string user_type = "";
            ConfigPage.ConfigPageBLL configPageBLL = new ConfigPage.ConfigPageBLL(hisDataObj);
            // A value of "1" skips all lookups and sending and returns an empty string instead of
            // a status.
            string strOpenSendMessage = configPageBLL.OtbainSpecifiedConfigItems("GetPassWord", "openSendMessage");
            if (strOpenSendMessage == "1")
            {
                return "";
            }
            try
            {
                string eventLevel = configPageBLL.OtbainSpecifiedConfigItems("GetPassWord", "eventLevel");
                // This is a substring test on the configured level string: if the incoming level
                // id appears anywhere in it, user types 1 and 2 are targeted.
                if (!string.IsNullOrEmpty(EventLevel) && eventLevel.Contains(EventLevel))
                {
                    user_type = "1,2";
                }
                // For these categories a matching sub-type replaces any user_type set from the
                // level and appends a category label to the card name used in the message; an
                // unmatched sub-type keeps the level-based value.
                if (cardName == "护理不良事件")//护理不良事件分类
                {
                    switch (eventTypeChild)
                    { 
                        case ("31"):
                            user_type = "1,4,100";
                            cardName = cardName + "_事件分类：跌倒";
                            break;
                        case ("32"):
                            user_type = "1,5,100";
                            cardName = cardName + "_事件分类：坠床";
                            break;
                        case ("33"):
                            user_type = "1,6,100";
                            cardName = cardName + "_事件分类：压疮";
                            break;
                        default: break;
                    }
                }
                else if (cardName == "治安事件不良事件" && eventTypeChild == "15")
                    {
                        user_type = "1,3";
                        cardName = cardName + "_事件分类：伤医";
                    }
                // The level id is turned into its title for the message text; an unknown id yields
                // an empty name.
                string eventName = GetEventNameByEventId(EventLevel);
                status = SendMessage(cardName, eventName, cardNo,user_type);
            }
            catch (Exception ex)
            {
                // The exception is rethrown, so this path returns no status.
                status = 0;
                throw ex;
            }
            return status.ToString();
        }


        /// <summary>
        /// 根据事件级别从字典中获取事件级别对应的文字
        /// </summary>
        /// <param name="EventLevel"></param>
        /// <returns></returns>
        public string GetEventNameByEventId(string EventLevel)
        {
            string eventName = "";
            GetDictData.GetDictDataBLL GetDictData = new GetDictData.GetDictDataBLL(hisDataObj);
            DataSet EventGrateDs = GetDictData.GetEventGrate();

            // Missing or empty grade data gives an empty name.
            if (EventGrateDs == null || EventGrateDs.Tables[0] == null || (EventGrateDs.Tables[0].Rows.Count) <= 0)
            {
                return eventName;
            }

            // Every row is scanned, so if several rows share the GRATE_ID the last match wins.
            for (int i = 0; i < EventGrateDs.Tables[0].Rows.Count; i++)
            {
                if (EventLevel == EventGrateDs.Tables[0].Rows[i]["GRATE_ID"].ToString())
                {
                    eventName = EventGrateDs.Tables[0].Rows[i]["GRATE_TITLE_NAME"].ToString();
                }
            }
            return eventName;
        }
    }
}
