/*
 * Handles AJAX requests for pressure-sore child records. The constructor stores the request and
 * response, reads the "para" request parameter and runs the matching handler. Each handler reads
 * fields through ZYXmlAjaxGet and writes its reply through ZYXmlAjaxSend. The add and update
 * handlers build the record with GetPressureUlcersModell and call PressureSkinInjuryChildBLL
 * inside a Transfer of their own. They reply with a "result" text of "ok," plus the child card
 * number, or "notok". The lookup handler replies with a "list" table.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

using TelbeTo;

using ZYUtilTools;

namespace ZYBLL.PressureSkinInjuryChild
{
    /// <summary>
    /// 压疮子表业务逻辑类
    /// </summary>
    public class BPressureSkinInjuryChild : AbstractBound
    {

        /// <summary>
        /// These are assigned before dispatch, because the handlers read from request and write to
        /// response.
        /// </summary>
        private HttpRequest request = null;
        private HttpResponse response = null;
        public BPressureSkinInjuryChild(AbstractSubPage page)
            : base(page)
        {
            request = page.Request;
            response = page.Response;

            try
            {
                // A missing or unmatched para value matches no case, so no handler runs and
                // nothing is sent.
                string para = page.Request.Params["para"];
                switch (para)
                {
                    case "AddPressureSkinInjuryChild":
                        AddPressureSkinInjuryChild();
                        break;

                    case "UpdatePressureSkinInjuryChildData":

                        UpdatePressureSkinInjuryChildData();
                        break;

                    case "GetPressureSkinInjuryChildDataByCardNo":

                        GetPressureSkinInjuryChildDataByCardNo();
                        break;

                }

            }
            catch (Exception ex)
            {
                // Any exception that escapes a handler is logged under this type's name instead of
                // reaching the page. Transaction failures are caught earlier by the handlers' own
                // try blocks.
                ZYHISDAL.ErrorLog.AddErrorLog("1", ex, GetType().Name);
            }

        }

        /// <summary>
        /// 添加压疮子表数据
        /// </summary>
        public void AddPressureSkinInjuryChild()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            Model.PRESSURE_SKIN_INJURY_CHILD model = GetPressureUlcersModell(ajaxGet);

            // The BLL is given this Transfer, so its insert joins a unit that this method runs
            // with ExecuteAll or undoes with RollbackTran.
            Transfer ts = new Transfer();
            PressureSkinInjuryChildBLL be = new PressureSkinInjuryChildBLL(ts, hisDataObj);
            string state = string.Empty;
            try
            {

                //添加最大和主卡号

                bool currentValue = be.AddPressureSkinInjuryChild(model);
                // AddPressureSkinInjuryChild assigns CARD_ID_CHILD and CARD_NO_CHILD on the model,
                // which is why the reply can append model.CARD_NO_CHILD.
                if (currentValue)
                {
                    bool isSuccess = ts.ExecuteAll();
                    if (isSuccess)
                    {
                        state = "ok," + model.CARD_NO_CHILD;
                    }
                    else
                    {
                        state = "notok";
                        // The catch below handles this exception: it rolls back and leaves the
                        // state as "notok", so the message text is never sent.
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    ts.RollbackTran();
                    state = "notok";
                }
            }
            catch (Exception)
            {
                ts.RollbackTran();
                state = "notok";
            }

            // The reply is sent on every path and carries only the state text.
            ajaxSend.AddTextParam("result", state);
            ajaxSend.Send(response);

        }

        public void UpdatePressureSkinInjuryChildData()
        {
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();

            Model.PRESSURE_SKIN_INJURY_CHILD model = GetPressureUlcersModell(ajaxGet);
            // The card number read from "cardNo" is passed to the BLL update together with the
            // model.
            string CARD_NO = ajaxGet.GetTextValue("cardNo");

            Transfer ts = new Transfer();
            PressureSkinInjuryChildBLL be = new PressureSkinInjuryChildBLL(ts, hisDataObj);
            string state = string.Empty;
            try
            {

                // Follows the same execute-or-rollback flow and the same reply format as the add
                // handler.
                bool currentValue = be.UpdatePressureSkinInjuryChildData(model, CARD_NO);
                if (currentValue)
                {
                    bool isSuccess = ts.ExecuteAll();
                    if (isSuccess)
                    {
                        state = "ok," + model.CARD_NO_CHILD;
                    }
                    else
                    {
                        state = "notok";
                        throw new Exception("提交事务时未知程序错误,请联系管理员");
                    }
                }
                else
                {
                    ts.RollbackTran();
                    state = "notok";
                }
            }
            catch (Exception)
            {
                ts.RollbackTran();
                state = "notok";
            }

            ajaxSend.AddTextParam("result", state);
            ajaxSend.Send(response);
        }


        /// <summary>
        /// 获取压疮部位实体
        /// </summary>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public Model.PRESSURE_SKIN_INJURY_CHILD GetPressureUlcersModell(ZYXmlAjaxGet ajaxGet)
        {

            // Each property comes from a request field whose key does not always match the
            // property name. For example, OTHER_SMELL is read from "OtherSmells" and DIRECT from
            // lowercase "direct". CARD_ID_CHILD and CARD_NO_CHILD are not set here.
            Model.PRESSURE_SKIN_INJURY_CHILD model = new Model.PRESSURE_SKIN_INJURY_CHILD()
            {
                PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("PlssureUlcersSite"),
                OTHER_PRESSURE_SKIN_SITE = ajaxGet.GetTextValue("OtherPlssureUlcersSite"),
                SIZES = ajaxGet.GetTextValue("Sizes"),
                STEALTH_SAID = ajaxGet.GetTextValue("StealthSaid"),
                WOUND_COLOR = ajaxGet.GetTextValue("WoundColor"),
                PERCOLATE = ajaxGet.GetTextValue("Percolate"),
                SURROUDING_SKIN = ajaxGet.GetTextValue("SurroudingSkin"),
                OTHER_SURROUDING_SKIN = ajaxGet.GetTextValue("OtherSurroudingSkin"),
                SMELLS = ajaxGet.GetTextValue("Smells"),
                OTHER_SMELL = ajaxGet.GetTextValue("OtherSmells"),
                STAGES = ajaxGet.GetTextValue("Stages"),
                MANY_STAGES = ajaxGet.GetTextValue("ManyStages"),
                EDGE = ajaxGet.GetTextValue("Edge"),
                OTHER_EDGE = ajaxGet.GetTextValue("OtherEdge"),
                DIRECT = ajaxGet.GetTextValue("direct"),
                PERCOLATE_COLOR = ajaxGet.GetTextValue("PercolateColor"),
                OTHER_PERCOLATE_COLOR = ajaxGet.GetTextValue("OtherPercolateColor"),
                PAIN = ajaxGet.GetTextValue("Pain"),
                COLOR_SIZE = ajaxGet.GetTextValue("ColorSize"),
                COLOR_SIZEONE = ajaxGet.GetTextValue("ColorSizeOne"),
                COLOR_SIZETWO = ajaxGet.GetTextValue("ColorSizeTwo"),
                COLOR_SIZETHREE = ajaxGet.GetTextValue("ColorSizeThree"),
                COLOR_SIZEFOUR = ajaxGet.GetTextValue("ColorSizeFour")
            };
            return model;
        }

        /// <summary>
        /// 根据卡号获取压疮数据
        /// </summary>
        public void GetPressureSkinInjuryChildDataByCardNo()
        {
            StringBuilder strValue = new StringBuilder();
            ZYXmlAjaxGet ajaxGet = new ZYXmlAjaxGet(request);
            ZYXmlAjaxSend ajaxSend = new ZYXmlAjaxSend();
            // Built without a Transfer, because nothing is executed or rolled back in this lookup.
            PressureSkinInjuryChildBLL bllPressureChld = new PressureSkinInjuryChildBLL(hisDataObj);
            string PlssureUlcersSite = ajaxGet.GetTextValue("PlssureUlcersSite");
            // This handler reads the card number under the key "cardNO", whereas the update
            // handler uses "cardNo".
            string CardNo = ajaxGet.GetTextValue("cardNO");
            DataSet dsPressureChld = bllPressureChld.GetPressureSkinInjuryChildDataByCardNo(PlssureUlcersSite, CardNo);
            // Only the first table of the result is sent, under the name "list".
            ajaxSend.AddCollectParam("list", dsPressureChld.Tables[0]);
            dsPressureChld.Dispose();
            ajaxSend.Send(response);
        }
    }
}
