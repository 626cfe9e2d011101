using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;
using Xunit;
using ZYBLL.AdverseTransfusionReacte;
using ZYBLL.CosmeticsBadResponse;
using ZYBLL.HospitaInfection;
using ZYBLL.ProcessPage;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 输血反应（TF）、化妆品不良反应（CM）、医院感染（HI）报告卡：新增、按卡号查询、查询、修改、状态、作废、统计
    /// </summary>
    public class Cards2aTests
    {
        static Cards2aTests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };

        //每个测试用自己的上报人和科室名，查询与统计只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 12);

        private static object Opinion(string cardNo)
        {
            return Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        private static string[] CardNos(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        #region 输血反应

        private ADVERSE_TRANSFUSION_REACTER NewTransfusion(decimal state, string patName)
        {
            return new ADVERSE_TRANSFUSION_REACTER
            {
                REPORT_CARD_STATE = state, PAT_NAME = patName, PAT_SEXNAME = "男", BLOOD_TYPE_ABO = "A", TRANSFUSION_REACTER_CONTENT = "发热",
                CLINICAL_REPORT_TIME = DateTime.Now, CLINICAL_REPORTER = "医师甲", CLINICAL_REPORT_USER_SYS_ID = user, CLINICAL_REPORT_DEPT_ID = "1003", CLINICAL_REPORT_DEPT_NAME = dept
            };
        }

        private string AddTransfusion(ADVERSE_TRANSFUSION_REACTER model)
        {
            Transfer transfer = new Transfer();
            Assert.True(new AdverseTransfusionReacteBLL(transfer, data).AddAdverseTransfusionReacteDatas(model));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        /// <summary>
        /// 页面 SearchEventData 中报卡医生（权限0）的条件
        /// </summary>
        private string TransfusionOfReporter()
        {
            return " AND a.CLINICAL_REPORT_USER_SYS_ID IN('" + user + "') ";
        }

        [Fact]
        public void TransfusionCardsGetNumbersAndAProcessLogOnlyWhenSubmitted()
        {
            string first = AddTransfusion(NewTransfusion(22, "张三"));
            string second = AddTransfusion(NewTransfusion(10, "李四"));
            Assert.StartsWith("TF" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            Assert.Equal("提交不良事件处理单，请相关职能科室初审", Opinion(first));
            Assert.Null(Opinion(second));

            DataRow row = new AdverseTransfusionReacteBLL(data).GetAdverseTransfusionReacteDataByCardNo(first).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal(dept, row["CLINICAL_REPORT_DEPT_NAME"]);
            Assert.Equal(22m, row["REPORT_CARD_STATE"]);
        }

        [Fact]
        public void TransfusionSearchFindsTheReportersCardsByProcessStepAndOverTime()
        {
            string first = AddTransfusion(NewTransfusion(2, "张三"));
            string second = AddTransfusion(NewTransfusion(10, "李四"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);

            Assert.Equal(new[] { second, first }, CardNos(bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter(), ""), "CARD_NO"));
            //统计查看详细：W 责任科室或上报科室，L 最近处理（只有提交的卡有）
            string detail = " AND  (W.DEPT_ID_SYS='1003' OR A.CLINICAL_REPORT_DEPT_ID='1003') AND L.PROCESSE_DATE>=TO_DATE('"
                + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd hh24:mi:ss') AND A.REPORT_CARD_STATE NOT IN (10,30)";
            Assert.Equal(new[] { first }, CardNos(bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter() + detail, ""), "CARD_NO"));
            //超时处置：过了要求处理日期仍未完成
            Site.Sql("INSERT INTO DATA_PROCESSING_LOG (CARD_NO, CARD_TYPE, PROCESSE_DATE, REQUIRE_DATE) VALUES ('" + second + "', 2, now(), now() - interval '1 day')");
            Assert.Equal(new[] { second }, CardNos(bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter(), "overTime"), "CARD_NO"));
            Assert.Equal(2, bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter(), "all").Tables[0].Rows.Count);
        }

        [Fact]
        public void TransfusionUpdateChecksTheCardUnlessItIsOnlySaved()
        {
            string cardNo = AddTransfusion(NewTransfusion(10, "张三"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            Assert.True(bll.UpdateAdverseTransfusionReacteByCardNo(new ADVERSE_TRANSFUSION_REACTER { CARD_NO = cardNo, REPORT_CARD_STATE = 2, PAT_NAME = "张三丰" }));
            DataRow row = bll.GetAdverseTransfusionReacteDataByCardNo(cardNo).Tables[0].Rows[0];
            Assert.Equal("张三丰", row["PAT_NAME"]);
            Assert.Equal("A", row["BLOOD_TYPE_ABO"]);

            //作废后只有“保存”仍可更新
            Assert.True(bll.CancelAdverseTransfusionReacteData(cardNo));
            Assert.False(bll.UpdateAdverseTransfusionReacteByCardNo(new ADVERSE_TRANSFUSION_REACTER { CARD_NO = cardNo, REPORT_CARD_STATE = 2, PAT_NAME = "李四" }));
            Assert.True(bll.UpdateAdverseTransfusionReacteByCardNo(new ADVERSE_TRANSFUSION_REACTER { CARD_NO = cardNo, REPORT_CARD_STATE = 10, PAT_NAME = "王五" }));
            Assert.False(bll.UpdateAdverseTransfusionReacteByCardNo(new ADVERSE_TRANSFUSION_REACTER { CARD_NO = "TF-NONE", REPORT_CARD_STATE = 10, PAT_NAME = "王五" }));
        }

        [Fact]
        public void TransfusionDiscussionIsSavedOnTheCard()
        {
            string cardNo = AddTransfusion(NewTransfusion(2, "张三"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            Assert.True(bll.AddData(new ADVERSE_TRANSFUSION_REACTER { CARD_NO = cardNo, DISCUSS_DATE = DateTime.Today, DISCUSS_HOST = "主任甲", DISCUSS_MEASURES = "双人核对" }));
            DataRow row = bll.GetCardDataByCardIdTL(cardNo).Tables[0].Rows[0];
            Assert.Equal("主任甲", row["DISCUSS_HOST"]);
            Assert.Equal(DateTime.Today, row["DISCUSS_DATE"]);
            Assert.Equal("张三", bll.GetAdverseTransfusionReacteDataByCardNo(cardNo).Tables[0].Rows[0]["PAT_NAME"]);
        }

        [Fact]
        public void TransfusionStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddTransfusion(NewTransfusion(10, "张三"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            Assert.False(bll.UpdateCardState(cardNo, 2, 22, "", ""));
            Assert.True(bll.UpdateCardState(cardNo, 10, 2, "", ""));
            Assert.True(bll.UpdateCardState(cardNo, null, 6, "", ""));
            Assert.Equal(6m, bll.GetAdverseTransfusionReacteDataByCardNo(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
            Assert.False(bll.UpdateCardState("TF-NONE", null, 6, "", ""));
        }

        [Fact]
        public void CancelledTransfusionCardsLeaveTheSearch()
        {
            string first = AddTransfusion(NewTransfusion(2, "张三"));
            string second = AddTransfusion(NewTransfusion(2, "李四"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            Assert.True(bll.CancelAdverseTransfusionReacteData(first));
            Assert.Equal(new[] { second }, CardNos(bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter(), ""), "CARD_NO"));
            //处理页面批量作废：'卡号',
            Assert.True(new ProcessPageBLL(data).DeleteTFData("'" + second + "',"));
            Assert.Empty(CardNos(bll.SearchAdverseTransfusionReacteData(TransfusionOfReporter(), ""), "CARD_NO"));
            Assert.Equal(1m, bll.GetAdverseTransfusionReacteDataByCardNo(second).Tables[0].Rows[0]["CANCEL_DATA"]);
            Assert.False(bll.CancelAdverseTransfusionReacteData("TF-NONE"));
        }

        [Fact]
        public void TransfusionStatisticsCountSubmittedCardsByDeptAndReaction()
        {
            AddTransfusion(NewTransfusion(2, "张三"));
            ADVERSE_TRANSFUSION_REACTER other = NewTransfusion(3, "李四");
            other.TRANSFUSION_REACTER_CONTENT = "过敏";
            AddTransfusion(other);
            AddTransfusion(NewTransfusion(10, "王五"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            string byDept = " AND CLINICAL_REPORT_DEPT_NAME='" + dept + "' ";

            DataRow row = bll.LoadingTransfusionData(byDept).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(2L, row["NUM"]);
            Assert.Equal(new[] { "发热:1", "过敏:1" }, bll.LoadingTransfusionChildData(byDept).Tables[0].Rows.Cast<DataRow>()
                .Select(r => r["TRANSFUSION_REACTER_CONTENT"] + ":" + r["NUM"]).OrderBy(s => s));
            Assert.Single(bll.LoadingTransfusionChildData(byDept + " AND REPORT_CARD_STATE IN (3,6)").Tables[0].Rows.Cast<DataRow>());
        }

        #endregion

        #region 化妆品不良反应

        private COSMETICS_BAD_RESPONSE NewCosmetics(string patName, params string[] cosmetics)
        {
            List<COSMETICS_BAD_CHILD> children = new List<COSMETICS_BAD_CHILD>();
            foreach (string name in cosmetics)
            {
                children.Add(new COSMETICS_BAD_CHILD { COSE_NAME = name, CATEGORY = "护肤类", COSE_LIABLE = 1 });
            }
            return new COSMETICS_BAD_RESPONSE
            {
                REPORT_CARD_STATE = 22, PAT_NAME = patName, PAT_SEX = "女", REPORT_TYPE = "首次报告", COSMETICS_BAD_CHILD = children,
                REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "医师甲"
            };
        }

        private string AddCosmetics(COSMETICS_BAD_RESPONSE model)
        {
            Transfer transfer = new Transfer();
            Assert.True(new CosmeticsBadResponseBLL(transfer, data).AddCosmeticsBadResponseDatas(model));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        /// <summary>
        /// 页面 SearchEventData 中报卡医生（权限0）的条件
        /// </summary>
        private string CosmeticsOfReporter()
        {
            return " AND a.REPORT_USER_SYS_ID='" + user + "' ";
        }

        [Fact]
        public void CosmeticsCardsAreSavedWithTheirCosmeticsAndAProcessLog()
        {
            string first = AddCosmetics(NewCosmetics("张三", "面霜", "洗发水"));
            string second = AddCosmetics(NewCosmetics("李四"));
            Assert.StartsWith("CM" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            Assert.Equal("提交不良事件处理单，请 初审", Opinion(first));

            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            Assert.Equal("张三", bll.GetCosmeticsBadResponseDataByCardNo(first).Tables[0].Rows[0]["PAT_NAME"]);
            Assert.Equal(new[] { "面霜", "洗发水" }, CardNos(bll.GetCosmeticsBadResponseChild(first), "COSE_NAME"));
            Assert.Empty(CardNos(bll.GetCosmeticsBadResponseChild(second), "COSE_NAME"));
            DataSet print = bll.PrintCosmeticsBadResponse(first);
            Assert.Equal(2, print.Tables.Count);
            Assert.Equal(2, print.Tables[1].Rows.Count);
        }

        [Fact]
        public void CosmeticsSearchFindsTheReportersCards()
        {
            string first = AddCosmetics(NewCosmetics("张三", "面霜"));
            string second = AddCosmetics(NewCosmetics("李四"));
            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            Assert.Equal(new[] { second, first }, CardNos(bll.SearchCosmeticsBadResponseData(CosmeticsOfReporter()), "CARD_NO"));
            //统计查看详细沿用输血卡的列名：A.CLINICAL_REPORT_DEPT_ID 即上报科室
            string detail = " AND  (W.DEPT_ID_SYS='1003' OR A.CLINICAL_REPORT_DEPT_ID='1003')AND A.REPORT_CARD_STATE NOT IN (21,30)";
            Assert.Equal(2, bll.SearchCosmeticsBadResponseData(CosmeticsOfReporter() + detail).Tables[0].Rows.Count);
        }

        [Fact]
        public void CosmeticsUpdateReplacesTheCosmetics()
        {
            string cardNo = AddCosmetics(NewCosmetics("张三", "面霜", "洗发水"));
            Transfer transfer = new Transfer();
            COSMETICS_BAD_RESPONSE model = NewCosmetics("张三丰", "口红");
            model.CARD_NO = cardNo;
            Assert.True(new CosmeticsBadResponseBLL(transfer, data).UpdateCosmeticsBadResponseByCardNo(model));
            Assert.True(transfer.ExecuteAll());
            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            Assert.Equal("张三丰", bll.GetCosmeticsBadResponseDataByCardNo(cardNo).Tables[0].Rows[0]["PAT_NAME"]);
            Assert.Equal(new[] { "口红" }, CardNos(bll.GetCosmeticsBadResponseChild(cardNo), "COSE_NAME"));

            model = NewCosmetics("张三丰");
            model.CARD_NO = cardNo;
            Assert.True(bll.UpdateCosmeticsBadResponseByCardNo(model));
            Assert.True(bll.UpdateCosmeticsBadResponseByCardNo(model));
            Assert.Empty(CardNos(bll.GetCosmeticsBadResponseChild(cardNo), "COSE_NAME"));
            model.CARD_NO = "CM-NONE";
            Assert.False(bll.UpdateCosmeticsBadResponseByCardNo(model));
        }

        [Fact]
        public void CosmeticsStateChangesOnlyFromTheGivenOldStateAndCancelledCardsLeaveTheSearch()
        {
            string first = AddCosmetics(NewCosmetics("张三"));
            string second = AddCosmetics(NewCosmetics("李四"));
            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            Assert.False(bll.UpdateCardState(first, 2, 5, "", ""));
            Assert.True(bll.UpdateCardState(first, 22, 5, "", ""));
            Assert.Equal(5m, bll.GetCosmeticsBadResponseDataByCardNo(first).Tables[0].Rows[0]["REPORT_CARD_STATE"]);

            Assert.True(bll.CancelCosmeticsBadResponseData(first));
            Assert.Equal(new[] { second }, CardNos(bll.SearchCosmeticsBadResponseData(CosmeticsOfReporter()), "CARD_NO"));
            Assert.False(bll.CancelCosmeticsBadResponseData("CM-NONE"));
        }

        [Fact]
        public void CosmeticsStatisticsCountSubmittedCardsByDeptAndCategory()
        {
            AddCosmetics(NewCosmetics("张三", "面霜", "洗发水"));
            AddCosmetics(NewCosmetics("李四", "口红"));
            COSMETICS_BAD_RESPONSE saved = NewCosmetics("王五", "香水");
            saved.REPORT_CARD_STATE = 10;
            AddCosmetics(saved);
            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            string byDept = " AND CLINICAL_REPORT_DEPT_NAME='" + dept + "' ";
            Assert.Equal(2L, bll.LoadingTransfusionData(byDept).Tables[0].Rows.Cast<DataRow>().Single()["NUM"]);
            Assert.Equal(3L, bll.LoadingTransfusionChildData(byDept).Tables[0].Rows.Cast<DataRow>().Single()["NUM"]);
        }

        [Fact]
        public void CosmeticsSearchColumnsAreTheCommentedColumnsInOrder()
        {
            DataTable columns = new CosmeticsBadResponseBLL(data).SeacrhCosMeticsColumn();
            Assert.Equal("CARD_NO", columns.Rows[0]["column_name"]);
            Assert.Equal("报告编号", columns.Rows[0]["comments"]);
            Assert.Equal(Enumerable.Range(1, columns.Rows.Count), columns.Rows.Cast<DataRow>().Select(r => (int)r["orders"]));
            Assert.Contains("患者姓名", columns.Rows.Cast<DataRow>().Select(r => r["comments"]));
        }

        #endregion

        #region 医院感染

        /// <summary>
        /// 同页面 SaveHospitaInfectionData：卡片ID取序列，卡号为 HI+日期+当天流水号
        /// </summary>
        private string AddInfection(string patName, params string[] areas)
        {
            Transfer transfer = new Transfer();
            HospitaInfectionBLL bll = new HospitaInfectionBLL(transfer, data);
            DateTime now = DateTime.Now;
            HOSPITAL_INFECTION_MODEL model = new HOSPITAL_INFECTION_MODEL
            {
                AUTO_ID = Convert.ToDecimal(bll.GetMaxIdentityKey()),
                INFECT_NO = "HI" + now.ToString("yyyyMMdd") + ZYBLL.PublicClass.ZYAERSPubClass.GetSerialNumberByAutoId(now.ToString("yyyy-MM-dd"), "6"),
                PAT_NAME = patName, INFECT_DEPT = dept, INFECT_DATE = now, REPORT_DATA = now, REPORT_NAME = "医师甲", USER_SYS_ID = user, DEPT_ID = "1003", DEPT_NAME = "内科",
                HOSPITAL_INFECT_AREA_DATE = areas.Select((a, i) => new HOS_INFECT_AREA_DATE { HOS_INFECT_AREA = a, HOS_INFECT_DATE = now, ORDER_INDEX = i + 1 }).ToList()
            };
            Assert.True(bll.SaveHospitaInfectionAndChildData(model));
            Assert.True(transfer.ExecuteAll());
            return model.INFECT_NO;
        }

        private static string ByInfectNo(string cardNo)
        {
            return " AND INFECT_NO='" + cardNo + "'";
        }

        [Fact]
        public void InfectionCardsAreSavedWithTheirAreasAndAProcessLog()
        {
            string first = AddInfection("张三", "下呼吸道", "泌尿道");
            string second = AddInfection("李四");
            Assert.StartsWith("HI" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            Assert.Equal("提交不良事件处理单，请求审核", Opinion(first));

            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            DataRow row = bll.GetList(ByInfectNo(first)).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal(2m, row["CARD_TYPE"]);
            Assert.Equal(first, row["CARD_NO"]);
            Assert.Equal(new[] { "下呼吸道", "泌尿道" }, CardNos(bll.GetInfectAreaAndDate(" AND CARD_NO='" + first + "'"), "HOS_INFECT_AREA"));
            Assert.Equal(2, bll.GetList(ByInfectNo(first), first).Tables[1].Rows.Count);
        }

        [Fact]
        public void InfectionSearchFindsTheReportersCards()
        {
            string first = AddInfection("张三");
            string second = AddInfection("李四");
            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            Assert.Equal(new[] { second, first }, CardNos(bll.GetList(" AND A.USER_SYS_ID='" + user + "'"), "INFECT_NO"));
            //统计查看详细：A_C 上报科室
            Assert.Equal(2, bll.GetList(" AND INFECT_DEPT='" + dept + "' AND A_C.DEPT_ID_SYS ='1003' AND A.USER_SYS_ID= '" + user + "'").Tables[0].Rows.Count);
        }

        [Fact]
        public void InfectionUpdateReplacesTheAreas()
        {
            string cardNo = AddInfection("张三", "下呼吸道", "泌尿道");
            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            HOSPITAL_INFECTION_MODEL model = new HOSPITAL_INFECTION_MODEL
            {
                INFECT_NO = cardNo, PAT_NAME = "张三丰",
                HOSPITAL_INFECT_AREA_DATE = new List<HOS_INFECT_AREA_DATE> { new HOS_INFECT_AREA_DATE { HOS_INFECT_AREA = "血液", ORDER_INDEX = 1 } }
            };
            Assert.True(bll.UdateHospitaInfectionAndChildData(model));
            DataRow row = bll.GetList(ByInfectNo(cardNo)).Tables[0].Rows[0];
            Assert.Equal("张三丰", row["PAT_NAME"]);
            Assert.Equal("医师甲", row["REPORT_NAME"]);
            Assert.Equal(new[] { "血液" }, CardNos(bll.GetInfectAreaAndDate(" AND CARD_NO='" + cardNo + "'"), "HOS_INFECT_AREA"));

            model.HOSPITAL_INFECT_AREA_DATE = new List<HOS_INFECT_AREA_DATE>();
            Assert.True(bll.UdateHospitaInfectionAndChildData(model));
            Assert.True(bll.UdateHospitaInfectionAndChildData(model));
            model.INFECT_NO = "HI-NONE";
            Assert.False(bll.UdateHospitaInfectionAndChildData(model));
        }

        [Fact]
        public void InfectionStateChangesOnlyFromTheGivenOldStateAndCancelledCardsLeaveTheSearch()
        {
            string first = AddInfection("张三");
            string second = AddInfection("李四");
            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            Assert.False(bll.UpdateCardState(first, 22, 6));
            Assert.True(bll.UpdateCardState(first, 2, 6));
            Assert.Equal(6m, bll.GetList(ByInfectNo(first)).Tables[0].Rows[0]["CARD_TYPE"]);

            //处理页面批量作废：'卡号','卡号',
            Assert.True(new ProcessPageBLL(data).DeleteHIData("'" + first + "','" + second + "',"));
            Assert.Empty(CardNos(bll.GetList(" AND A.USER_SYS_ID='" + user + "'"), "INFECT_NO"));
            Assert.False(bll.DeleteList("HI-NONE"));
        }

        [Fact]
        public void InfectionStatisticsCountCardsByDeptAndArea()
        {
            string area = "部位" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AddInfection("张三", area, "泌尿道");
            AddInfection("李四", area);
            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            string thisYear = " AND TO_CHAR(T.REPORT_DATA, 'YYYY') = '" + DateTime.Now.Year + "'";
            Assert.Equal(2L, bll.LoadingHosInfectData(thisYear).Tables[0].Rows.Cast<DataRow>().Single(r => r["INFECT_DEPT"].Equals(dept))["NUM"]);
            Assert.Equal(2L, bll.LoadingHosInfectAreaData(thisYear + "  AND CARD_TYPE  IN (2)").Tables[0].Rows.Cast<DataRow>().Single(r => r["HOS_INFECT_AREA"].Equals(area))["NUM"]);
        }

        [Fact]
        public void InfectionDictionariesListValidItemsInOrder()
        {
            HospitaInfectionBLL bll = new HospitaInfectionBLL(data);
            Assert.Equal("金黄色葡萄球菌", bll.GetCausateAgentList().Tables[0].Rows[0]["CAUSATIVE_AGENT_NAME"]);
            Assert.Equal("头孢曲松", bll.GetAntibioticName().Tables[0].Rows[0]["ANTIBIOTIC_NAME"]);
            Assert.Contains("手术部位", CardNos(bll.GetInfectAreaNameFromDict(), "INFECT_AREA_NAME"));
        }

        #endregion
    }
}
