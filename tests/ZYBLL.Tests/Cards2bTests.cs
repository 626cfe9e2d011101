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

        /// <summary>
        /// 页面 SearchData 的条件：B 为上报信息
        /// </summary>
        private string SearchByReporter()
        {
            return " AND B.REPORT_DATE>=to_date('" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') "
                + " AND B.REPORT_USER_SYS_ID  IN ('" + user + "')  AND A.CANCEL_DATA=0 AND B.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC";
        }

        /// <summary>
        /// 页面 GetDataByCardNo 的条件
        /// </summary>
        private static string ByCardNo(string cardNo)
        {
            return " AND A.CARD_NO='" + cardNo + "'  AND A.CANCEL_DATA=0 ORDER BY A.AUTO_ID DESC";
        }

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
            Assert.Equal("提交不良事件处理单，请相关职能科室审核", Opinion(first));
            Assert.Equal("提交不良事件处理单，请科主任审核", Opinion(second));
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(third));

            DataRow row = new FallEventNewBLL(data).Print(first).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal("1003", row["REPORT_DEPT_CODE"]);
            Assert.Equal(22m, row["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void FallSearchFindsTheReportersCardsNewestFirst()
        {
            string first = AddFall(NewFall(2, "张三"));
            string second = AddFall(NewFall(2, "李四"));
            FallEventNewBLL bll = new FallEventNewBLL(data);

            DataTable table = bll.GetList(SearchByReporter()).Tables[0];
            Assert.Equal(new object[] { second, first }, new[] { table.Rows[0]["CARD_NO"], table.Rows[1]["CARD_NO"] });
            Assert.Equal(2, table.Rows.Count);
            //院感环安护理权限：上报科室（B.REPORT_DEPT_ID）或处理过的科室
            string byDept = " AND (B.REPORT_DEPT_ID IN('1003') OR B.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('1003') OR  HEAD_PROCESSE_DEPTMENT_ID IN ('1003') OR  DUTY_DEPTMENT_ID IN ('1003'))  AND CARD_TYPE >= 2) )";
            Assert.Equal(2, bll.GetList(byDept + SearchByReporter()).Tables[0].Rows.Count);
            //屏蔽查询只用 A
            Assert.Equal(2, bll.GetList(" AND A.REPORT_USER_SYS_ID  IN ('" + user + "')  AND A.CANCEL_DATA=0  ORDER BY A.AUTO_ID DESC").Tables[0].Rows.Count);
            Assert.Equal("李四", bll.GetList(ByCardNo(second)).Tables[0].Rows[0]["PAT_NAME"]);
        }

        [Fact]
        public void FallUpdateChangesTheCardByItsNumber()
        {
            string cardNo = AddFall(NewFall(2, "张三"));
            FallEventNewBLL bll = new FallEventNewBLL(data);
            Assert.True(bll.UpdateDataParentAndChild(new FALL_EVENT_NEW { CARD_NO = cardNo, PAT_NAME = "张三丰", FALL_PLACE = "卫生间" }));
            DataRow row = bll.Print(cardNo).Tables[0].Rows[0];
            Assert.Equal("张三丰", row["PAT_NAME"]);
            Assert.Equal("卫生间", row["FALL_PLACE"]);
            Assert.Equal("1003", row["REPORT_DEPT_CODE"]);
            Assert.False(bll.UpdateDataParentAndChild(new FALL_EVENT_NEW { CARD_NO = "FEN-none", PAT_NAME = "无" }));
        }

        [Fact]
        public void FallStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddFall(NewFall(2, "张三"));
            FallEventNewBLL bll = new FallEventNewBLL(data);
            Assert.False(bll.UpdateCardState(cardNo, 22, 4, "", "FEN"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "FEN"));
            Assert.True(bll.UpdateCardState(cardNo, null, 6, "", "FEN"));
            Assert.Equal(6m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void CancelledFallCardsLeaveTheSearches()
        {
            string kept = AddFall(NewFall(2, "张三"));
            string cancelled = AddFall(NewFall(2, "李四"));
            FallEventNewBLL bll = new FallEventNewBLL(data);
            Assert.True(bll.CancelData(cancelled));
            Assert.Equal(0, bll.GetList(ByCardNo(cancelled)).Tables[0].Rows.Count);
            DataTable table = bll.GetList(SearchByReporter()).Tables[0];
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal(kept, table.Rows[0]["CARD_NO"]);
            Assert.False(bll.CancelData("FEN-none"));
        }

        [Fact]
        public void FiveHospitalFallCardsAreAddedWithoutAProcessLog()
        {
            FALL_EVENT_NEW model = new FALL_EVENT_NEW { PAT_NAME = "赵六", FALLS_NUMBER = "1", WALK_ASSISTANCE = "拐杖", REPORT_DATE = DateTime.Now };
            Transfer transfer = new Transfer();
            Assert.True(new FallEventNewBLL(transfer, data).AddDataWuYuan(model));
            Assert.True(transfer.ExecuteAll());
            Assert.StartsWith("FEN", model.CARD_NO);
            Assert.Null(Opinion(model.CARD_NO));
            DataRow row = new FallEventNewBLL(data).GetWuYuanList(ByCardNo(model.CARD_NO)).Tables[0].Rows[0];
            Assert.Equal("拐杖", row["WALK_ASSISTANCE"]);
        }

        #endregion

        #region 导管滑脱

        [Fact]
        public void CatheterCardsKeepTrackRecordsOnlyWhenReportedWithTracking()
        {
            string tracked = AddCatheter(NewCatheter("张三", "电话随访一次", "电话随访二次"), "1");
            string later = AddCatheter(NewCatheter("李四", "补录不记跟踪"), "2");
            Assert.StartsWith("CS" + DateTime.Now.ToString("yyyyMMdd"), tracked);
            Assert.Equal("提交不良事件处理单，请质管办初审", Opinion(tracked));
            Assert.Equal(2L, Site.Sql("SELECT count(*) FROM NURSE_TRACK_REMARK WHERE CARD_NO = '" + tracked + "'"));
            Assert.Equal(0L, Site.Sql("SELECT count(*) FROM NURSE_TRACK_REMARK WHERE CARD_NO = '" + later + "'"));
            DataRow row = new CatheterSlippageBLL(data).Print(tracked).Tables[0].Rows[0];
            Assert.Equal("胃管", row["SLIP_NAME"]);
            Assert.Equal("内科", row["REPORT_DEPT_NAME"]);
        }

        [Fact]
        public void CatheterSearchFindsTheReportersCardsNewestFirst()
        {
            string first = AddCatheter(NewCatheter("张三"), "2");
            string second = AddCatheter(NewCatheter("李四"), "2");
            CatheterSlippageBLL bll = new CatheterSlippageBLL(data);
            DataTable table = bll.GetList(SearchByReporter()).Tables[0];
            Assert.Equal(new object[] { second, first }, new[] { table.Rows[0]["CARD_NO"], table.Rows[1]["CARD_NO"] });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("张三", bll.GetList(ByCardNo(first)).Tables[0].Rows[0]["PAT_NAME"]);
        }

        [Fact]
        public void CatheterUpdateAddsTheNewTrackRecords()
        {
            string cardNo = AddCatheter(NewCatheter("张三", "第一次"), "1");
            CatheterSlippageBLL bll = new CatheterSlippageBLL(data);
            CATHETER_SLIPPAGE change = NewCatheter("张三", "第二次");
            change.CARD_NO = cardNo;
            change.SLIP_NAME = "尿管";
            Assert.True(bll.UpdateDataParentAndChild(change, "1"));
            Assert.Equal("尿管", bll.Print(cardNo).Tables[0].Rows[0]["SLIP_NAME"]);
            Assert.Equal(2L, Site.Sql("SELECT count(*) FROM NURSE_TRACK_REMARK WHERE CARD_NO = '" + cardNo + "'"));
        }

        [Fact]
        public void CatheterStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddCatheter(NewCatheter("张三"), "2");
            CatheterSlippageBLL bll = new CatheterSlippageBLL(data);
            Assert.False(bll.UpdateCardState(cardNo, 43, 4, "", "CS"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "CS"));
            Assert.Equal(4m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void CancelledCatheterCardsLeaveTheSearches()
        {
            string cardNo = AddCatheter(NewCatheter("张三"), "2");
            CatheterSlippageBLL bll = new CatheterSlippageBLL(data);
            Assert.True(bll.CancelData(cardNo));
            Assert.Equal(0, bll.GetList(SearchByReporter()).Tables[0].Rows.Count);
        }

        #endregion

        #region 给药错误

        [Fact]
        public void DrugErrorCardsGetNumbersAndAProcessLogByTheirState()
        {
            string first = AddDrugError(NewDrugError(Convert.ToDecimal(ReportCardState.职能科室审核), "张三"));
            string second = AddDrugError(NewDrugError(Convert.ToDecimal(ReportCardState.科主任审核), "李四"));
            Assert.StartsWith("DER" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.Equal("提交不良事件处理单，请相关职能科室审核", Opinion(first));
            Assert.Equal("提交不良事件处理单，请科主任审核", Opinion(second));
            Assert.Equal("剂量错误", new DrugErrorBLL(data).Print(second).Tables[0].Rows[0]["DRUGE_RROR_TYPE"]);
        }

        [Fact]
        public void DrugErrorSearchFindsTheReportersCardsNewestFirst()
        {
            string first = AddDrugError(NewDrugError(2, "张三"));
            string second = AddDrugError(NewDrugError(2, "李四"));
            DrugErrorBLL bll = new DrugErrorBLL(data);
            //页面 SearchData：日期、上报人用 A，院感环安护理权限的科室用 B.REPORT_DEPT_CODE
            string where = " AND a.REPORT_DATE>=to_date('" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') "
                + " AND (B.REPORT_DEPT_CODE IN('1003') OR A.CARD_NO IN (SELECT DISTINCT CARD_NO  FROM DATA_PROCESSING_LOG  WHERE (PROCESSE_DEPTMENT_ID IN ('1003'))  AND CARD_TYPE >= 2) )"
                + " AND A.REPORT_USER_SYS_ID  IN ('" + user + "')  AND A.CANCEL_DATA=0   ORDER BY A.AUTO_ID DESC";
            DataTable table = bll.GetList(where).Tables[0];
            Assert.Equal(new object[] { second, first }, new[] { table.Rows[0]["CARD_NO"], table.Rows[1]["CARD_NO"] });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("李四", bll.GetList(ByCardNo(second)).Tables[0].Rows[0]["PAT_NAME"]);
        }

        [Fact]
        public void DrugErrorUpdateChangesTheCardByItsNumber()
        {
            string cardNo = AddDrugError(NewDrugError(2, "张三"));
            DrugErrorBLL bll = new DrugErrorBLL(data);
            Assert.True(bll.UpdateDataParentAndChild(new DRUG_ERROR { CARD_NO = cardNo, ERROR_RANK = "C", HEAD_NURSE_OPINION = "已整改" }));
            DataRow row = bll.Print(cardNo).Tables[0].Rows[0];
            Assert.Equal("C", row["ERROR_RANK"]);
            Assert.Equal("张三", row["PAT_NAME"]);
        }

        [Fact]
        public void DrugErrorStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddDrugError(NewDrugError(2, "张三"));
            DrugErrorBLL bll = new DrugErrorBLL(data);
            Assert.False(bll.UpdateCardState(cardNo, 22, 4, "", "DER"));
            Assert.True(bll.UpdateCardState(cardNo, 2, 4, "", "DER"));
            Assert.Equal(4m, bll.Print(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void CancelledDrugErrorCardsLeaveTheSearches()
        {
            string cardNo = AddDrugError(NewDrugError(2, "张三"));
            DrugErrorBLL bll = new DrugErrorBLL(data);
            Assert.True(bll.CancelData(cardNo));
            Assert.Equal(0, bll.GetList(ByCardNo(cardNo)).Tables[0].Rows.Count);
        }

        #endregion

        [Fact]
        public void ProcessStepsMoveEachCardTypeAndReadItsReportInfo()
        {
            string[] cards = { AddFall(NewFall(2, "张三")), AddCatheter(NewCatheter("李四"), "2"), AddDrugError(NewDrugError(2, "王五")) };
            string[] letters = { "FEN", "CS", "DER" };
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
                Assert.Equal(4m, row["REPORT_CARD_STATE"]);
                Assert.Equal("1003", row["REPORT_DEPT_CODE"]);
                Assert.Equal(user, row["REPORT_USER_SYS_ID"]);
            }
        }
    }
}
