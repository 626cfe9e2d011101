/*
 * Serves AJAX requests for bed-exit and fall-from-bed event cards. The constructor reads the
 * "para" request value and runs one of four actions, each of which reads form fields through
 * ZYXmlAjaxGet and replies through ZYXmlAjaxSend. AddData builds a FALL_BED_EVENT from the form
 * and gives it an AUTO_ID and a card number made of a report-name prefix, the database time and a
 * daily serial. It inserts the card under a Transfer that is committed by ExecuteAll or rolled
 * back. SearchData and GetDataByCardNo build an AND-joined condition string for
 * FallOutBedEventBLL.GetList, while UpdateData writes form fields back by card number.
 * GetTrackRecord turns numbered form fields into a list of NURSE_TRACK_REMARK items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Model;
using ZYUtilTools;
using TelbeTo;
using ZYHISDAL;
namespace ZYBLL.FallOutBedEvent
{
    /// <summary>
    /// 离床坠床管理业务逻辑页面事务类 此类供Aspx页面类使用
    /// </summary>
    public class BFallOutBedEvent : AbstractBound
    {
        /// <summary>
        /// 页面请求
        /// </summary>
        HttpRequest request;
        /// <summary>
        /// 页面响应
        /// </summary>
        HttpResponse response;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="page">页面</param>
        public BFallOutBedEvent(AbstractSubPage page)
            : base(page)
        {
            // Request and response are stored before the dispatch because the action methods read
            // these fields rather than the page.
            request = page.Request;
            response = page.Response;
            try
            {
                // A missing or unknown para value matches no case, so no action runs and no reply
                // is written.
                string para = page.Request.Params["para"];

                switch (para)
                {
                    //添加数据
                    case "AddData": AddData(); break;

                    //模糊查询数据
                    case "SearchData": SearchData(); break;

                    //通过卡片编号得到数据
                    case "GetDataByCardNo": GetDataByCardNo(); break;

                    //修改数据
                    case "UpdateData": UpdateData(); break;
                }

            }
            catch (Exception e)
            {
                // Any exception that escapes an action is logged with code "8" and this class's
                // name. This catch writes no reply to the client.
                ErrorLog.AddErrorLog("8", e, this.GetType().Name);
            }
        }

        /// <summary>
        /// 获取要保存的数据
        /// </summary>
        public void AddData()
        {
            string result = string.Empty;

            // The BLL below receives this one Transfer, so the insert happens under it and becomes
            // permanent only when ExecuteAll succeeds.
            Transfer tf = new Transfer();

            //数据请求xml对象
            ZYUtilTools.ZYXmlAjaxGet ajaxGet = new ZYUtilTools.ZYXmlAjaxGet(request);
            //响应xml对象
            ZYUtilTools.ZYXmlAjaxSend xml = new ZYUtilTools.ZYXmlAjaxSend();
            // Because tf is passed in, GetDALInstance in the BLL binds the data access calls to
            // this transaction.
            FallOutBedEventBLL resb = new FallOutBedEventBLL(tf,hisDataObj);
            //离床坠床事件实体类
            Model.FALL_BED_EVENT model = new Model.FALL_BED_EVENT();
            // This conversion sits outside the try block below. If GetMaxIdentityKey returns
            // non-numeric text, the exception reaches the constructor's catch and no reply is
            // sent.
            model.AUTO_ID = Convert.ToDecimal(resb.GetMaxIdentityKey());
            //当前时间
            DateTime dtCur = DataBaseInfo.GetDataBaseNow();


            //获取流水号
            string strRun = string.Empty;
            // The serial is requested for the current database day, formatted yyyy-MM-dd, with
            // type code "11".
            strRun = ZYBLL.PublicClass.ZYAERSPubClass.GetSerialNumberByAutoId(dtCur.ToString("yyyy-MM-dd"),
                    "11");
            // If no serial comes back, nothing is inserted and the reply carries "notok".
            if (strRun == "" || strRun == null)
            {
                result = "notok";
            }
            else
            {
                // The card number is the report-name prefix, then 14 digits of yyyyMMddHHmmss,
                // then the serial. For example, a time of 14:05:09 puts 140509 in the last six of
                // those 14 digits, just before the serial.
                model.CARD_NO = ZYBLL.PublicClass.ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.fallOutBedEvent) + dtCur.ToString("yyyyMMddHHmmss")
                    + strRun;
                //模型赋值
                model.SICKBED_BRAKE = ajaxGet.GetTextValue("SickbedBrake");
                // Form field names differ from column names, for example BedProfileUsing goes to
                // BED_PROFILE_USE. UpdateData reads the same set of fields, so the two lists must
                // be changed together.
                model.BED_PROFILE_USE = ajaxGet.GetTextValue("BedProfileUsing");
                model.CALL_DEVICE_POSITION = ajaxGet.GetTextValue("CallingDevicePosition");
                model.COMMON_OBJECT_POSITIONN = ajaxGet.GetTextValue("CommonObjectPosition");
                model.CONSTRAINTS_USE = ajaxGet.GetTextValue("ConstraintsUse");
                model.AUXILIARY_NEANS = ajaxGet.GetTextValue("AuxiliaryNeans");
                model.FALL_SCORE = ajaxGet.GetTextValue("FallScore");
                model.FALL_SCORE_TOTAL = ajaxGet.GetTextValue("FallScoreTotal");
                model.ACCOMPANY = ajaxGet.GetTextValue("Accompany");
                model.INJURY_LEVEL = ajaxGet.GetTextValue("InjuryLevel");
                model.CONSTRAINTS_USE_OBJECT = ajaxGet.GetTextValue("ConstraintsUseObject");
                model.OTHER_CONSTRAINTS_USE = ajaxGet.GetTextValue("OtherConstraintsUseObject");
                model.FALL_SCORE_HAD = ajaxGet.GetTextValue("FallScoreHad");
                model.FALL_SCORE_HAD_TOTAL = ajaxGet.GetTextValue("FallScoreHadTotal");
                model.AUXILIARY_NEANS_OBJECT = ajaxGet.GetTextValue("AuxiliaryNeansObject");
                try
                {
                    //向离床坠床事件表插入数据
                    bool isSuccess = resb.AddDataParentAndChild(model);
                    // A false result from the insert is treated as failure: the transaction is
                    // rolled back and "notok" is returned without throwing.
                    if (isSuccess)
                    {
                        // ExecuteAll commits the queued work. On success the reply is "ok,"
                        // followed by the new card number, so the client learns the generated
                        // number.
                        if (tf.ExecuteAll())
                        {
                            result = "ok," + model.CARD_NO;
                        }
                        else
                        {
                            result = "notok";
                            // This exception is caught by the catch below in this same method,
                            // which rolls back and leaves the result at "notok".
                            throw new Exception("提交事务时未知程序错误,请联系管理员");
                        }
                    }
                    else
                    {
                        tf.RollbackTran();
                        result = "notok";
                    }
                }
                catch (Exception)
                {
                    //回滚事务
                    tf.RollbackTran();
                    // Every failure inside the try ends up here, so the client only ever sees
                    // "notok" and never the error detail.
                    result = "notok";
                }
            }
            //添加输出xml事件结果
            xml.AddTextParam("result", result);
            //发送输出结果
            xml.Send(response);
        }


        /// <summary>
        /// 模糊查找
        /// </summary>
        public void SearchData()
        {
            // Conditions are collected as text that starts with " AND", then passed to GetList as
            // its condition string.
            StringBuilder str = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallOutBedEventBLL resb = new FallOutBedEventBLL(hisDataObj);
            string strBeginDate = ajaxGet.GetTextValue("text_begin_date");
            string strEndDate = ajaxGet.GetTextValue("text_end_date");
            if (strBeginDate != "" && strBeginDate != null)
            {
                // The begin date is paired with 00:00:00 and the end date with 23:59:59, so equal
                // begin and end dates cover that whole day. Single quotes are doubled before the
                // text is put into the to_date literal.
                str.Append(" AND REPORT_DATE>=to_date('" + strBeginDate.Replace("'", "''") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') ");
            }
            if (strEndDate != "" && strEndDate != null)
            {
                str.Append(" AND REPORT_DATE<=to_date('" + strEndDate.Replace("'", "''") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ");
            }
            // Cancelled cards (CANCEL_DATA not 0) are always excluded, and results come newest
            // AUTO_ID first.
            str.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");
            DataSet ds = resb.GetList(str.ToString());
            // When GetList returns null, a null table is handed to the JSON converter instead of
            // indexing into the dataset.
            string strJson = ZYUtilTools.JsonTools.CCSSearch.GetJsonByDataTable(ds == null ? null : ds.Tables[0]);
            send.AddTextParam("list", strJson);
            send.Send(response);
        }
        /// <summary>
        /// 通过卡片号得到数据--修改
        /// </summary>
        public void GetDataByCardNo()
        {
            StringBuilder str = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend send = new ZYXmlAjaxSend();
            FallOutBedEventBLL resb = new FallOutBedEventBLL(hisDataObj);
            string strCardNo = ajaxGet.GetTextValue("cardNo");
            // An empty or missing cardNo adds no card filter. In that case every uncancelled card
            // is returned, and the reply still says "1".
            if (strCardNo != "" && strCardNo != null)
            {
                str.Append(" AND CARD_NO='" + strCardNo.Replace("'", "''") + "'");
            }
            str.Append("  AND CANCEL_DATA=0 ORDER BY AUTO_ID DESC");
            DataSet ds = resb.GetList(str.ToString());
            // The reply is "0" when there is no dataset, no first table or no rows. Otherwise it
            // is "1" and the table is sent as the "list" collection.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                send.AddTextParam("result", "0");
            }
            else
            {
                //响应信息赋值
                send.AddTextParam("result", "1");
                send.AddCollectParam("list", ds.Tables[0]);
            }
            send.Send(response);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        public void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend xml = new ZYXmlAjaxSend();
            FALL_BED_EVENT model = new FALL_BED_EVENT();
            // CARD_NO picks the row to change. AUTO_ID and CREAT_DATE are not set here, so they
            // are not taken from the form.
            model.CARD_NO = ajaxGet.GetTextValue("cardNo");
            model.SICKBED_BRAKE = ajaxGet.GetTextValue("SickbedBrake");
            model.BED_PROFILE_USE = ajaxGet.GetTextValue("BedProfileUsing");
            model.CALL_DEVICE_POSITION = ajaxGet.GetTextValue("CallingDevicePosition");
            model.COMMON_OBJECT_POSITIONN = ajaxGet.GetTextValue("CommonObjectPosition");
            model.CONSTRAINTS_USE = ajaxGet.GetTextValue("ConstraintsUse");
            model.AUXILIARY_NEANS = ajaxGet.GetTextValue("AuxiliaryNeans");
            model.FALL_SCORE = ajaxGet.GetTextValue("FallScore");
            model.FALL_SCORE_TOTAL = ajaxGet.GetTextValue("FallScoreTotal");
            model.ACCOMPANY = ajaxGet.GetTextValue("Accompany");
            model.INJURY_LEVEL = ajaxGet.GetTextValue("InjuryLevel");
            model.CONSTRAINTS_USE_OBJECT = ajaxGet.GetTextValue("ConstraintsUseObject");
            model.OTHER_CONSTRAINTS_USE = ajaxGet.GetTextValue("OtherConstraintsUseObject");
            model.FALL_SCORE_HAD = ajaxGet.GetTextValue("FallScoreHad");
            model.FALL_SCORE_HAD_TOTAL = ajaxGet.GetTextValue("FallScoreHadTotal");
            model.AUXILIARY_NEANS_OBJECT = ajaxGet.GetTextValue("AuxiliaryNeansObject");
            // The result starts as "notok" and stays that way if the update returns false or
            // throws. The exception is swallowed and a reply is still sent.
            string result = "notok";
            try
            {
                // No Transfer is passed here, so this update uses the BLL constructor without a
                // caller's transaction object.
                FallOutBedEventBLL resb = new FallOutBedEventBLL(hisDataObj);
                if (resb.UpdateDataParentAndChild(model))
                {
                    result = "ok";
                }
            }
            catch (Exception)
            {
            }
            xml.AddTextParam("result", result);
            xml.Send(response);
        }
        /// <summary>
        /// 获取护理跟踪记录
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public IList<NURSE_TRACK_REMARK> GetTrackRecord(ZYXmlAjaxGet ajaxGet)
        {
            IList<NURSE_TRACK_REMARK> item = new List<NURSE_TRACK_REMARK>();
            // The row count comes from tableObjectlength. A null value converts to 0 and no rows
            // are read, while non-numeric text throws FormatException.
            decimal tableObjectl = Convert.ToDecimal(ajaxGet.GetTextValue("tableObjectlength"));

            // Row i reads TrackRecordDateTime, TrackRecordTextarea and TrackRecordName with i
            // appended. A count of 2 therefore reads the fields with suffixes 0 and 1.
            for (int i = 0; i < tableObjectl; i++)
            {
                NURSE_TRACK_REMARK treatm = new NURSE_TRACK_REMARK();
                // A blank or missing date leaves REMARK_DATE null; any other text is parsed with
                // Convert.ToDateTime, which throws if it cannot be read as a date.
                if (ajaxGet.GetTextValue("TrackRecordDateTime" + i) == null ||
                    ajaxGet.GetTextValue("TrackRecordDateTime" + i) == "")
                {
                    treatm.REMARK_DATE = null;
                }
                else
                {
                    treatm.REMARK_DATE = Convert.ToDateTime(ajaxGet.GetTextValue("TrackRecordDateTime" + i));
                }
                treatm.REMARK_CONTENT = ajaxGet.GetTextValue("TrackRecordTextarea" + i);
                treatm.REMARKER = ajaxGet.GetTextValue("TrackRecordName" + i);
                // REMARKER_SYS_ID is set to an empty string for each row rather than taken from
                // the form.
                treatm.REMARKER_SYS_ID = "";
                item.Add(treatm);
            }
            return item;
        }
    }
}
