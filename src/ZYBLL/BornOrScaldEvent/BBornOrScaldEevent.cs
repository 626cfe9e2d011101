/*
 * Handles AJAX save, update and lookup requests for burn or scald event reports and catheter
 * slippage reports. The constructor stores the page's request and response and dispatches on
 * "para" right away, so each handler runs inside the constructor's try. Save and update handlers
 * build a model from the request with GetBornModel or GetCatheterModel. BornOrScaldEventBll does
 * the work through a Transfer, the handler commits with ExecuteAll or rolls back, and it replies
 * with a "result" text. Lookups query by CARD_NO through a BLL built without a transfer and return
 * rows as collection parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using ZYDAL;
using ZYDAL.BornOrScaldEvent;
using ZYModel.ZYAERS;
using ZYUtilTools;
using ZYUtilTools.JsonTools;
using TelbeTo;

namespace ZYBLL.BornOrScaldEvent
{
    public class BBornOrScaldEevent : AbstractBound
    {

        /// <summary>
        /// Captured from the page before dispatch, so every handler reads and writes the same
        /// request and response.
        /// </summary>
        private HttpRequest request;
        private HttpResponse response;
        public BBornOrScaldEevent(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;
            // An unknown para does nothing. Any exception escaping a handler is logged under this
            // class's name, and no reply is sent.
            try
            {
                String para = page.Request.Params["para"];
                switch (para)
                {
                    //灼烫事件
                    case "SaveData": SaveData(); break;
                    case "UpdateData": UpdateData(); break;

                    case "SaveDataCatheter": SaveDataCatheter(); break;
                    case "UpdateCatheter": UpdateCatheter(); break;
                    case "GetCatheterDataByCardNo": GetCatheterDataByCardNo(); break;
                    case "GetBornScaldDataByCardNo": GetBornScaldDataByCardNo(); break;
                }
            }
            catch (Exception err)
            {
                ZYHISDAL.ErrorLog.AddErrorLog("1", err, this.GetType().Name);
            }
        }

        /// <summary>
        /// 灼烫事件
        /// </summary>
        public void SaveData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // GetBornModel runs before the try. A non-numeric SuspectedDrugNum therefore throws
            // out of this method into the constructor's catch, which logs it and sends no reply.
            ZYModel.ZYAERS.BORN_OR_SCALD_EVENT bornModel = GetBornModel(ajaxGet);
            Transfer tran = new Transfer();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(tran, hisDataObj);
            string result = string.Empty;
            // bll.SaveData works through tran and assigns the new CARD_NO. tran.ExecuteAll runs
            // only when that call reports success, and a false ExecuteAll throws so that the catch
            // rolls back. Every failure answers "notok", while success answers "ok," followed by
            // the card number.
            try
            {
                bool ok = bll.SaveData(bornModel);
                if (ok)
                {
                    if (tran.ExecuteAll())
                    {
                        result = "ok," + bornModel.CARD_NO; 
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception err)
            {
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }
        public void UpdateData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYModel.ZYAERS.BORN_OR_SCALD_EVENT bornModel = GetBornModel(ajaxGet);
            // This replaces only the main record's CARD_NO with the "CARD_NO" field. The parts
            // built by GetSuspectedDrugList keep the value read from "cardNo".
            bornModel.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer tran = new Transfer();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(tran, hisDataObj);
            string result = string.Empty;
            try
            {
                // Same commit and rollback sequence as SaveData, except that the client-supplied
                // CARD_NO is kept rather than generated.
                bool ok = bll.UpdateData(bornModel);
                if (ok)
                {
                    if (tran.ExecuteAll())
                    {
                        result = "ok," + bornModel.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception err)
            {
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        //灼烫事件
        public void GetBornScaldDataByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(hisDataObj);
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = bll.GetBornScaldDataByCardNo(CARD_NO);

            // result "1" needs a non-null DataSet whose first table has rows; only then are the
            // parts looked up. result_child is "1" whenever the part DataSet and its first table
            // exist, even when that table has zero rows.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);

                DataSet dsChild = bll.GetBornScaldDataPartByCardNo(CARD_NO);

                if (dsChild != null && dsChild.Tables[0] != null)
                {
                    ajaxSend.AddTextParam("result_child", "1");
                    ajaxSend.AddCollectParam("list_child", dsChild.Tables[0]);
                }
                else
                {
                    ajaxSend.AddTextParam("result_child", "0");
                }
            }
            else
            {
                ajaxSend.AddTextParam("result", "0");
            }

            if (ds != null)
            {
                ds.Dispose();
            }
            ajaxSend.Send(response);

        }

        //保存置管滑脱信息
        public void SaveDataCatheter()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            Transfer tran = new Transfer();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(tran, hisDataObj);
            // GetCatheterModel is called before the try. An unparsable date field therefore throws
            // into the constructor's catch, and no reply is sent.
            ZYModel.ZYAERS.PY_CATHETER_SLIPPAGE catheter = GetCatheterModel(ajaxGet);

            string result = string.Empty;

            try
            {
                // bll.SaveDataCatheter assigns CARD_ID and CARD_NO, so the "ok," reply carries the
                // newly generated number.
                bool ok = bll.SaveDataCatheter(catheter);
                if (ok)
                {
                    if (tran.ExecuteAll())
                    {
                        result = "ok," + catheter.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception err)
            {
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        //修改置管滑脱信息
        public void UpdateCatheter()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            ZYModel.ZYAERS.PY_CATHETER_SLIPPAGE catheter = GetCatheterModel(ajaxGet);
            // Unlike SaveDataCatheter, the card number comes from the client's "CARD_NO" field and
            // is passed on unchanged to bll.UpdateCatheter.
            catheter.CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            Transfer tran = new Transfer();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(tran, hisDataObj);
            string result = string.Empty;
            try
            {
                bool ok = bll.UpdateCatheter(catheter);
                if (ok)
                {
                    if (tran.ExecuteAll())
                    {
                        result = "ok," + catheter.CARD_NO;
                    }
                    else
                    {
                        result = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    tran.RollbackTran();
                    result = "notok";
                }
            }
            catch (Exception err)
            {
                tran.RollbackTran();
                result = "notok";
            }
            ajaxSend.AddTextParam("result", result);
            ajaxSend.Send(response);
        }

        //获取置管滑脱信息
        public void GetCatheterDataByCardNo()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            BornOrScaldEventBll bll = new BornOrScaldEventBll(hisDataObj);
            string CARD_NO = ajaxGet.GetTextValue("CARD_NO");
            DataSet ds = bll.GetCatheterDataByCardNo(CARD_NO);
            // A null DataSet, a null first table or an empty first table answers result "0".
            // Otherwise the answer is "1", with the rows as "list".
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                ajaxSend.AddTextParam("result", "0");
            }
            else
            {
                ajaxSend.AddTextParam("result", "1");
                ajaxSend.AddCollectParam("list", ds.Tables[0]);
            }
            ajaxSend.Send(response);
        }

        //置管滑脱
        public  ZYModel.ZYAERS.PY_CATHETER_SLIPPAGE GetCatheterModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Text fields are copied one to one from request keys to model properties. The three
            // dates are parsed with Convert.ToDateTime when present and set to null when empty or
            // missing, and text that does not parse throws FormatException.
            ZYModel.ZYAERS.PY_CATHETER_SLIPPAGE model = new ZYModel.ZYAERS.PY_CATHETER_SLIPPAGE();
            model.CATHETERTYPE = ajaxGet.GetTextValue("CatheterType");
            model.CATHETER = ajaxGet.GetTextValue("Catheter");
            model.OTHER_CATHETER = ajaxGet.GetTextValue("OtherCatheter");
            string putSlipeDate = ajaxGet.GetTextValue("PutSlipeDate");
            if (!string.IsNullOrEmpty(putSlipeDate))
            {
                model.PUT_SLIPEDATE = Convert.ToDateTime(putSlipeDate);
            }
            else
            {
                model.PUT_SLIPEDATE = null;
            }
            model.CATHETER_DANGER_ANALY = ajaxGet.GetTextValue("CatheterDangerAnaly");
            model.ISOPER = ajaxGet.GetTextValue("IsOper");
            model.OPER_NAME = ajaxGet.GetTextValue("OperName");
            string operDate = ajaxGet.GetTextValue("OperDate");
            if (!string.IsNullOrEmpty(operDate))
            {
                model.OPER_DATE = Convert.ToDateTime(operDate);
            }
            else
            {
                model.OPER_DATE = null;
            }
            model.REPUT = ajaxGet.GetTextValue("RePut");
            string rePutDate = ajaxGet.GetTextValue("RePutDate");
            if (!string.IsNullOrEmpty(rePutDate))
            {
                model.RE_PUTDATE = Convert.ToDateTime(rePutDate);
            }
            else
            {
                model.RE_PUTDATE = null;
            }
            model.SECOND = ajaxGet.GetTextValue("Second");
            model.AWAREN = ajaxGet.GetTextValue("Awaren");
            model.SELFAB = ajaxGet.GetTextValue("SelfAb");
            model.PAT_STATE = ajaxGet.GetTextValue("PatState");
            model.OTHER_PAT_STATE = ajaxGet.GetTextValue("OtherPatState");
            model.BOUND = ajaxGet.GetTextValue("Bound");
            model.COMPANY = ajaxGet.GetTextValue("Company");
            model.PAT_QUIET = ajaxGet.GetTextValue("PatQuiet");
            model.SCORE_TOOL = ajaxGet.GetTextValue("ScoreTool");
            model.SCORE = ajaxGet.GetTextValue("Score");
            model.MAIN_REASON = ajaxGet.GetTextValue("MainReason");
            model.OTHER_REASON = ajaxGet.GetTextValue("OtherReason");
            model.METHOD = ajaxGet.GetTextValue("Method");
            model.OTHER_METHOD = ajaxGet.GetTextValue("OtherMethod");
            model.TOGETHER_ILL = ajaxGet.GetTextValue("TogetherIll");
            model.BLOOD = ajaxGet.GetTextValue("Blood");
            model.OTHER_ILL = ajaxGet.GetTextValue("OtherIll");
            model.DEAL_CATHETER = ajaxGet.GetTextValue("DealCatheter");
            model.DRUG = ajaxGet.GetTextValue("Drug");
            model.RIS = ajaxGet.GetTextValue("Ris");
            model.OTHER_DEAL_CATHETER = ajaxGet.GetTextValue("OtherDealCatheter");
            return model;
        }

        //灼烫事件
        public ZYModel.ZYAERS.BORN_OR_SCALD_EVENT GetBornModel(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            // Every field comes from a request key, and SUSPECTED_DRUG_LIST is filled by
            // GetSuspectedDrugList. The CARD_NO read here is overwritten by the BLL on save and by
            // UpdateData on update.
            ZYModel.ZYAERS.BORN_OR_SCALD_EVENT model = new BORN_OR_SCALD_EVENT()
            {
                CARD_NO = ajaxGet.GetTextValue("cardNo"),
                HIGH_DANGER_PERSON = ajaxGet.GetTextValue("HighDangerPerson"),
                OTHER_HIGH_DANGER_PERSON = ajaxGet.GetTextValue("OtherHighDangerPerson"),
                PAT_AWAREN_BEFORE = ajaxGet.GetTextValue("PatAwarenBefore"),
                PAT_AWAREN = ajaxGet.GetTextValue("PatAwaren"),
                SELF_ABILITY_BEFORE = ajaxGet.GetTextValue("SelfAbilityBefore"),
                SELF_ABILITY = ajaxGet.GetTextValue("SelfAbility"),
                BURN_PLACE = ajaxGet.GetTextValue("BurnPlace"),
                OTHER_BURN_PLACE = ajaxGet.GetTextValue("OtherBurnPlace"),
                HEAT_SOURCE = ajaxGet.GetTextValue("HeatSource"),
                OTHER_HEAT_SOURCE = ajaxGet.GetTextValue("OtherHeatSource"),
                BORN_DEAL = ajaxGet.GetTextValue("BornDeal"),
                OTHER_BORN_DEAL = ajaxGet.GetTextValue("OtherBornDeal"),
                HAVECOMPANY = ajaxGet.GetTextValue("HaveCompany"),
                INFLUNCE_TODAY = ajaxGet.GetTextValue("InflunceToDay"),
                OTHER_INFLUNCE_TODAY = ajaxGet.GetTextValue("OtherInflunceToDay"),
                SUSPECTED_DRUG_LIST = GetSuspectedDrugList(ajaxGet),

            };
            return model;
        }

        private IList<BORN_OR_SCALD_EVENT_PART> GetSuspectedDrugList(ZYUtilTools.ZYXmlAjaxGet ajaxGet)
        {
            IList<BORN_OR_SCALD_EVENT_PART> SuspectedDrugList = new List<BORN_OR_SCALD_EVENT_PART>();
            // Convert.ToInt32 turns a null into 0 and throws on non-numeric text. A zero or
            // negative count never enters the loop, which leaves the list empty.
            int num = Convert.ToInt32(ajaxGet.GetTextValue("SuspectedDrugNum"));
            //每个部位的字段都随请求提交,条数不会超过请求本身的长度
            long requestSize = (long)request.TotalBytes + request.Url.Query.Length;
            // Worked example: a SuspectedDrugNum of 100000 with a 400-byte body and a 30-character
            // query string caps num at 430.
            if (num > requestSize)
            {
                num = (int)requestSize;
            }
            // Part i reads keys suffixed with i, so a num of 2 reads InjuryPart0 and InjuryPart1.
            // Every part takes its CARD_NO from the shared "cardNo" key.
            for (int i = 0; i < num; i++)
            {
                BORN_OR_SCALD_EVENT_PART model = new BORN_OR_SCALD_EVENT_PART();
                model.CARD_NO = ajaxGet.GetTextValue("cardNo");
                model.INJURY_PART = ajaxGet.GetTextValue("InjuryPart" + i);
                model.INJURY_AREA = ajaxGet.GetTextValue("InjuryArea" + i);
                model.ZZ_INJURY = ajaxGet.GetTextValue("ZZInjury" + i);
                model.PART_SHOW = ajaxGet.GetTextValue("PartShow" + i);
                model.BORN_LEVEL = ajaxGet.GetTextValue("BornLevel" + i);
                SuspectedDrugList.Add(model);
            }
            return SuspectedDrugList;
        }
    }
}
