/*
 * Integration tests for the fall, catheter slippage and medication error cards, saved through
 * AddDataParentAndChild on a Transfer followed by ExecuteAll. They check the FEN and DER number
 * prefixes and which reviewer the submission log asks for depending on the starting state. They
 * also check state changes gated on the given old state, and the process page moving each kind
 * from state 2 to 4 while reading back its report department and user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Xunit;
using ZYBLL.CatheterSlippage;
using ZYBLL.DrugError;
using ZYBLL.FallEventNew;
using ZYBLL.ProcessPage;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 跌倒坠床（FEN）、导管滑脱（CS）、给药错误（DER）报告卡：新增、按卡号查询/打印、查询、修改、状态、作废
    /// </summary>
    public class Cards2bTests
    {
        static Cards2bTests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };

        //每个测试用自己的上报人，查询只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);

        private static object Opinion(string cardNo)
        {
            return Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        private FALL_EVENT_NEW NewFall(decimal state, string patName)
        {
            return new FALL_EVENT_NEW
            {
                REPORT_CARD_STATE = state, PAT_NAME = patName, PAT_IN_HOS_CODE = "ZY001", FALL_PLACE = "病房",
                REPORT_DATE = DateTime.Now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = "内科", REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
            };
        }

        private string AddFall(FALL_EVENT_NEW model)
        {
            Transfer transfer = new Transfer();
            Assert.True(new FallEventNewBLL(transfer, data).AddDataParentAndChild(model));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        private CATHETER_SLIPPAGE NewCatheter(string patName, params string[] remarks)
        {
            // Each remark becomes one nursing track entry with an empty REMARKER_SYS_ID; with no
            // remarks the track list is empty.
            List<NURSE_TRACK_REMARK> track = new List<NURSE_TRACK_REMARK>();
            foreach (string remark in remarks)
            {
                track.Add(new NURSE_TRACK_REMARK { REMARK_DATE = DateTime.Now, REMARK_CONTENT = remark, REMARKER = "护士甲", REMARKER_SYS_ID = "" });
            }
            return new CATHETER_SLIPPAGE
            {
                REPORT_CARD_STATE = Convert.ToDecimal(ReportCardState.ReportCardChecking), PAT_NAME = patName, SLIP_NAME = "胃管", TRACK_RECORD = track,
                REPORT_DATE = DateTime.Now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = "内科", REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
            };
        }

        private string AddCatheter(CATHETER_SLIPPAGE model, string reportType)
        {
            Transfer transfer = new Transfer();
            // reportType is passed to the BLL as given; these tests always pass "2".
            Assert.True(new CatheterSlippageBLL(transfer, data).AddDataParentAndChild(model, reportType));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        private DRUG_ERROR NewDrugError(decimal state, string patName)
        {
            return new DRUG_ERROR
            {
                REPORT_CARD_STATE = state, PAT_NAME = patName, DRUGE_RROR_TYPE = "剂量错误", ERROR_RANK = "B",
                REPORT_DATE = DateTime.Now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = "内科", REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
            };
        }

        private string AddDrugError(DRUG_ERROR model)
        {
            Transfer transfer = new Transfer();
            Assert.True(new DrugErrorBLL(transfer, data).AddDataParentAndChild(model));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        #region 跌倒坠床

        [Fact]
        public void FallCardsGetNumbersAndAProcessLogByTheirState()
        {
            string first = AddFall(NewFall(22, "张三"));
            string second = AddFall(NewFall(43, "李四"));
            string third = AddFall(NewFall(2, "王五"));
            Assert.StartsWith("FEN" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            // 22 asks the functional departments, 43 the department head, and 2 the quality office
            // for first review.
            Assert.Equal("提交不良事件处理单，请相关职能科室审核", Opinion(first));
            Assert.Equal("提交不良事件处理单，请科主任审核", Opinion(second));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(third));

            DataRow row = new FallEventNewBLL(data).Print(first).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal("1003", row["REPORT_DEPT_CODE"]);
            Assert.Equal(22m, row["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void FallStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddFall(NewFall(2, "张三"));
            FallEventNewBLL bll = new FallEventNewBLL(data);
            // The card is at 2, so old state 22 fails, 2 moves it to 4, and a null old state skips
            // the check and sets 6; the card kind's letters are passed last.
            Assert.False(bll.UpdateCardState(cardNo, 22, 4, "", "FEN"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "FEN"));
            Assert.True(bll.UpdateCardState(cardNo, null, 6, "", "FEN"));
            Assert.Equal(6m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        #endregion

        #region 导管滑脱

        [Fact]
        public void CatheterStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddCatheter(NewCatheter("张三"), "2");
            CatheterSlippageBLL bll = new CatheterSlippageBLL(data);
            // A card saved in the checking state fails from old state 43 and moves from 2 to 4.
            Assert.False(bll.UpdateCardState(cardNo, 43, 4, "", "CS"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "CS"));
            Assert.Equal(4m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        #endregion

        #region 给药错误

        [Fact]
        public void DrugErrorCardsGetNumbersAndAProcessLogByTheirState()
        {
            string first = AddDrugError(NewDrugError(Convert.ToDecimal(ReportCardState.职能科室审核), "张三"));
            string second = AddDrugError(NewDrugError(Convert.ToDecimal(ReportCardState.科主任审核), "李四"));
            Assert.StartsWith("DER" + DateTime.Now.ToString("yyyyMMdd"), first);
            // As with fall cards, the log text follows the starting state.
            Assert.Equal("提交不良事件处理单，请相关职能科室审核", Opinion(first));
            Assert.Equal("提交不良事件处理单，请科主任审核", Opinion(second));
            Assert.Equal("剂量错误", new DrugErrorBLL(data).Print(second).Tables[0].Rows[0]["DRUGE_RROR_TYPE"]);
        }

        [Fact]
        public void DrugErrorStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddDrugError(NewDrugError(2, "张三"));
            DrugErrorBLL bll = new DrugErrorBLL(data);
            // The card is at 2, so old state 22 fails and 2 moves it to 4.
            Assert.False(bll.UpdateCardState(cardNo, 22, 4, "", "DER"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "DER"));
            Assert.Equal(4m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        #endregion

        [Fact]
        public void ProcessStepsMoveEachCardTypeAndReadItsReportInfo()
        {
            string[] cards = { AddFall(NewFall(2, "张三")), AddCatheter(NewCatheter("李四"), "2"), AddDrugError(NewDrugError(2, "王五")) };
            string[] letters = { "FEN", "CS", "DER" };
            // Built without a Transfer, so each step takes effect within the call itself, and the
            // state reads as 4 right after it with no ExecuteAll.
            ProcessPageBLL process = new ProcessPageBLL(data);
            for (int i = 0; i < cards.Length; i++)
            {
                string cardNo = cards[i];
                //流程把 CARD_TYPE 作为原状态：卡片在状态2时，初审（CARD_TYPE 2）把它改为下一步状态
                DATA_PROCESSING_LOG step = new DATA_PROCESSING_LOG
                {
                    CARD_NO = cardNo, CARD_NAME = "测试", CARD_TYPE = 2, NEXT_STEP_STATE = 4, FIRST_TRIAL_RESULT = "相关部门处理", PROCESSE_OPINION = "初审",
                    PROCESSE_DATE = DateTime.Now, PROCESSE_DEPTMENT = "护理部", PROCESSE_DEPTMENT_ID = "1002", PROCESSE_NAME = "管理员", PROCESSE_USER_ID = "1"
                };
                Assert.True(process.AddProcessDataAndUpdateCard(step));
                DataRow row = process.GetCardDataByCardId(cardNo, letters[i]).Tables[0].Rows[0];
                // All three kinds expose the same REPORT_CARD_STATE, REPORT_DEPT_CODE and
                // REPORT_USER_SYS_ID columns through the process page.
                Assert.Equal(4m, row["REPORT_CARD_STATE"]);
                Assert.Equal("1003", row["REPORT_DEPT_CODE"]);
                Assert.Equal(user, row["REPORT_USER_SYS_ID"]);
            }
        }
    }
}
