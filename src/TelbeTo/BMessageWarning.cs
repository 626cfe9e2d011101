/*
 * Answers message-alert Ajax requests chosen by the "para" query value. The dispatch runs inside
 * the constructor, so building the object answers the request. CheckIsHaveMsgComm merges ward
 * messages, for ReqSource "1", with OA messages for the current department and user, then replies
 * with a list and a 0/1 flag. ModifyMsgStatus changes message status through a FaceMessage method
 * chosen by the message class id.
 */
using System;
using System.Data;

using ZYHISDAL;
using ZYUtilTools;
using System.Web;

namespace TelbeTo
{
    public class BMessageWarning : AbstractBound
    {
        /// <summary>
        /// A missing or unknown para writes a fixed error text directly to the response.
        /// </summary>
        public BMessageWarning(AbstractSubPage page)
            : base(page)
        {
            HttpRequest request = page.Request;
            HttpResponse response = page.Response;
            string queryString = request.QueryString["para"];
            switch (queryString)
            {
                case "CheckIsHaveMsgComm":
                    CheckIsHaveMsgComm(request,response);
                    break;
                case "ModifyMsgStatus":
                    ModifyMsgStatus(request, response);
                    break;
                default:
                    response.Write("错误的参数");
                    break;
            }
        }

        /// <summary>
        /// 公共的消息查询接口，一个页面中同时查询多种消息的时候使用
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        public void CheckIsHaveMsgComm(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();

            DataSet ds = null;
            FaceMessage facMsg = new FaceMessage(hisDataObj);
            // Every field of the match record starts at -1, an empty string or a default DateTime,
            // except UserSysId, which comes from hisDataObj; only the ReqSource "1" branch changes
            // any of them.
            ZYHISModel.COMM.MessageRecord mrMatch = new ZYHISModel.COMM.MessageRecord();

            mrMatch.AutoId = -1;
            mrMatch.CreateTime = new DateTime();
            mrMatch.DeptId = "";
            mrMatch.MessageClassId = -1;
            mrMatch.MessageContent = "";
            mrMatch.MessageContentIdVarchar = "";
            mrMatch.MessageStatus = "";
            mrMatch.MessageTitle = "";
            mrMatch.MessageToType = -1;
            mrMatch.Reader = "";
            mrMatch.ReadTime = new DateTime();
            mrMatch.SourceDept = "";
            mrMatch.SourceUser = "";
            mrMatch.UserSysId = hisDataObj.UserSysId;

            string messageClassStr = "";

            /*获取请求来源的类型 1为护士站；2为医生站；3为住院日志*/
            String ReqSource = xmlajaxget.GetTextValue("ReqSource");
            DataSet oaMsgDs;
            switch (ReqSource)
            {
                // For ReqSource "1", the ward from the request becomes DeptId, the status filter
                // is "1,2", MessageToType is 100, and the class list comes from MessageClassStr.
                // Sources "2", "3" and any other value run no query here and leave ds null.
                case "1": //护士站请求
                    mrMatch.DeptId = xmlajaxget.GetTextValue("WardId");
                    mrMatch.MessageClassId = -1;//待办类型
                    mrMatch.MessageStatus = "1,2";//未处理
                    mrMatch.MessageToType = 100;//是发送给护士的

                    messageClassStr = xmlajaxget.GetTextValue("MessageClassStr");
                    ds = facMsg.GetMessageRecordsByCompare(mrMatch, messageClassStr, false, new DateTime(), false, new DateTime());
                    break;
                case "2": //医生站请求
                    break;
                case "3": //住院日志请求
                    break;
                default:
                    break;
            }
            // OA messages are fetched for every request, using the session's DeptId and UserSysId
            // rather than the ward from the request.
            oaMsgDs = facMsg.GetOAMessageDs("", hisDataObj.DeptId, hisDataObj.UserSysId);
            try
            {
                // Without a ward query, the OA set becomes the reply; otherwise it is merged into
                // the ward set. A failed merge is ignored, and ds keeps what it held. Example:
                // ReqSource "2" with three OA rows replies "1" with those three rows.
                if (ds == null)
                    ds = oaMsgDs;
                else
                    ds.Merge(oaMsgDs);
            }
            catch
            {
            }
            // Only the first table is checked and sent: "0" with no list when it is empty,
            // otherwise it goes out as "list" with "1".
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
            {
                xmlajaxsend.AddTextParam("result", "0");
                xmlajaxsend.Send(response);
            }
            else
            {
                xmlajaxsend.AddCollectParam("list", ds.Tables[0]);
                xmlajaxsend.AddTextParam("result", "1");
                xmlajaxsend.Send(response);
            }
        }

        public void ModifyMsgStatus(HttpRequest request, HttpResponse response)
        {
            ZYXmlAjaxGet xmlajaxget = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xmlajaxsend = new ZYXmlAjaxSend();

            String OraStatus = xmlajaxget.GetTextValue("OraStatus");
            String ModStatus = xmlajaxget.GetTextValue("ModStatus");
            // Convert.ToInt32 returns 0 for null and throws on non-numeric text; 0 matches no
            // case.
            Int32 MessageClassId = Convert.ToInt32(xmlajaxget.GetTextValue("MessageClassId"));
            String WardId = xmlajaxget.GetTextValue("WardId");

            bool result = true;
            FaceMessage facMsg = new FaceMessage(hisDataObj);
            //待办
            switch (MessageClassId)
            {
                //待办
                case 1:
                    // Class 1 updates by class and ward only.
                    result = facMsg.ModifyMessageRecordStatusByMessageClassId(MessageClassId, WardId, OraStatus, ModStatus);
                    break;
                //排床
                case 6: String PatinHosid = xmlajaxget.GetTextValue("PatInHosId");
                    // Class 6 narrows by PatInHosId through the WhereSql variant. Classes 9 and 10
                    // pass PatInHosId, and 4, 5 and 101 pass MessageContentVarcharId, to the
                    // shared Para variant.
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdByWhereSql(MessageClassId, WardId, PatinHosid, OraStatus, ModStatus);
                    break;
                //病重
                case 4: String MessageContentVarcharId = xmlajaxget.GetTextValue("MessageContentVarcharId");
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdPara(MessageClassId, WardId, MessageContentVarcharId, OraStatus, ModStatus);
                    break;
                //病危
                case 5: String MessageContentVarcharId2 = xmlajaxget.GetTextValue("MessageContentVarcharId");
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdPara(MessageClassId, WardId, MessageContentVarcharId2, OraStatus, ModStatus);
                    break;
                //不能填写护理记录
                case 9: String PatinHosid2 = xmlajaxget.GetTextValue("PatInHosId");
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdPara(MessageClassId, WardId, PatinHosid2, OraStatus, ModStatus);
                    break;
                //不能填写护理记录
                case 10: String PatinHosid4 = xmlajaxget.GetTextValue("PatInHosId");
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdPara(MessageClassId, WardId, PatinHosid4, OraStatus, ModStatus);
                    break;
                // 药品库存不足
                case 101: String MessageContentVarcharId3 = xmlajaxget.GetTextValue("MessageContentVarcharId");
                    result = facMsg.ModifyMessageRecordStatusByMessageClassIdWardIdPara(MessageClassId, WardId, MessageContentVarcharId3, OraStatus, ModStatus);
                    break;
                case 50001:
                    string str9 = xmlajaxget.GetTextValue("MessageContentVarcharId");
                    string str10 = xmlajaxget.GetTextValue("DeptId");
                    string str11 = xmlajaxget.GetTextValue("UserSysId");
                    // Class 50001 is the only one that takes DeptId and UserSysId from the
                    // request; it updates through ModifyOAMsgStatus.
                    result = facMsg.ModifyOAMsgStatus(MessageClassId, str10, str11, str9, OraStatus, ModStatus);
                    break;
                //医嘱未执行
                case 2:
                    // Classes 2, 3, 7, 8 and any unlisted class change nothing and leave result
                    // true, so the reply is "1".
                    break;
                //医嘱未转抄
                case 3:
                    break;
                //输液未执行
                case 7:
                    break;
                //输液未转抄
                case 8:
                    break;
            }

            // "0" is sent only when the chosen update method returns false.
            if (!result)
            {

                xmlajaxsend.AddTextParam("result", "0");
                xmlajaxsend.Send(response);

            }
            else
            {
                xmlajaxsend.AddTextParam("result", "1");
                xmlajaxsend.Send(response);

            }
        }
    }
}
