/*
 * Integration tests for the transfusion, cosmetics and infection report cards, calling the BLLs
 * directly against the database set up in the static constructor. Cards are saved in two steps, a
 * BLL call on a Transfer and then ExecuteAll, and each test's own reporter and department values
 * keep searches to its own cards. The tests check the prefix and date of card numbers, the
 * submission log opinion, child rows for cosmetics and infection sites, state changes gated on the
 * given old state, replacement of sites on update, and cancelled cards dropping out of searches.
 */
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
    /// 输血反应（TF）、化妆品不良反应（CM）、医院感染（HI）报告卡的BLL直接调用：按原状态改状态、处理页面批量作废、打印数据、感染部位（页面经过的见 TransfusionCosmeticsInfectionTests）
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

        /// <summary>
        /// CARD_TYPE 0 selects the submission entry; a null result means the card wrote no log row.
        /// </summary>
        private static object Opinion(string cardNo)
        {
            return Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        /// <summary>
        /// Collects one column of every row in the first table as strings, in row order. It serves
        /// cosmetic names and infection sites as well as numbers, and an empty table gives the
        /// empty array that Assert.Empty expects.
        /// </summary>
        private static string[] CardNos(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        #region 输血反应

        private ADVERSE_TRANSFUSION_REACTER NewTransfusion(decimal state, string patName)
        {
            // The state goes in REPORT_CARD_STATE, and the reporter fields use the
            // CLINICAL_REPORT_ prefix; CARD_NO is left for the BLL to assign.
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

        [Fact]
        public void TransfusionStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddTransfusion(NewTransfusion(10, "张三"));
            AdverseTransfusionReacteBLL bll = new AdverseTransfusionReacteBLL(data);
            // The card is at 10, so old state 2 fails, 10 moves it to 2, and a null old state
            // skips the check and sets 6. An unknown number returns false.
            Assert.False(bll.UpdateCardState(cardNo, 2, 22, "", ""));
            Assert.True(bll.UpdateCardState(cardNo, 10, 2, "", ""));
            Assert.True(bll.UpdateCardState(cardNo, null, 6, "", ""));
            Assert.Equal(6m, bll.GetAdverseTransfusionReacteDataByCardNo(cardNo).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
            Assert.False(bll.UpdateCardState("TF-NONE", null, 6, "", ""));
        }


        #endregion

        #region 化妆品不良反应

        /// <summary>
        /// Always submits in state 22. Each name becomes one child row in the given order, and
        /// passing no names gives an empty child list, which still saves.
        /// </summary>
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
            // The condition is appended to the search SQL as text, so its leading AND and spacing
            // matter.
            return " AND a.REPORT_USER_SYS_ID='" + user + "' ";
        }

        [Fact]
        public void CosmeticsCardsAreSavedWithTheirCosmeticsAndAProcessLog()
        {
            string first = AddCosmetics(NewCosmetics("张三", "面霜", "洗发水"));
            string second = AddCosmetics(NewCosmetics("李四"));
            Assert.StartsWith("CM" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            // The cosmetics submission log asks for first review without naming a reviewer, unlike
            // the other card kinds.
            Assert.Equal("提交不良事件处理单，请 初审", Opinion(first));

            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            Assert.Equal("张三", bll.GetCosmeticsBadResponseDataByCardNo(first).Tables[0].Rows[0]["PAT_NAME"]);
            Assert.Equal(new[] { "面霜", "洗发水" }, CardNos(bll.GetCosmeticsBadResponseChild(first), "COSE_NAME"));
            Assert.Empty(CardNos(bll.GetCosmeticsBadResponseChild(second), "COSE_NAME"));
            DataSet print = bll.PrintCosmeticsBadResponse(first);
            // The print data is the card table plus the child table, here with the 2 cosmetics of
            // the first card.
            Assert.Equal(2, print.Tables.Count);
            Assert.Equal(2, print.Tables[1].Rows.Count);
        }

        [Fact]
        public void CosmeticsStateChangesOnlyFromTheGivenOldStateAndCancelledCardsLeaveTheSearch()
        {
            string first = AddCosmetics(NewCosmetics("张三"));
            string second = AddCosmetics(NewCosmetics("李四"));
            CosmeticsBadResponseBLL bll = new CosmeticsBadResponseBLL(data);
            // The card is at 22, so old state 2 fails and 22 moves it to 5.
            Assert.False(bll.UpdateCardState(first, 2, 5, "", ""));
            Assert.True(bll.UpdateCardState(first, 22, 5, "", ""));
            Assert.Equal(5m, bll.GetCosmeticsBadResponseDataByCardNo(first).Tables[0].Rows[0]["REPORT_CARD_STATE"]);

            Assert.True(bll.CancelCosmeticsBadResponseData(first));
            // After the first card is cancelled, the reporter's search returns only the second;
            // cancelling an unknown number returns false.
            Assert.Equal(new[] { second }, CardNos(bll.SearchCosmeticsBadResponseData(CosmeticsOfReporter()), "CARD_NO"));
            Assert.False(bll.CancelCosmeticsBadResponseData("CM-NONE"));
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
            // Sites get ORDER_INDEX 1, 2, and so on in the order given. No state is set here, yet
            // the saved card reads back with CARD_TYPE 2.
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
            // The main list filters on INFECT_NO, while the site query below filters on CARD_NO.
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
            // Passing the number as a second argument adds a sites table to the result, here with
            // 2 rows.
            Assert.Equal(2, bll.GetList(ByInfectNo(first), first).Tables[1].Rows.Count);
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
            // The update model sets only the number, a new name and one site. The name changes,
            // REPORT_NAME keeps its saved value, and the two old sites are replaced by the one
            // given.
            Assert.True(bll.UdateHospitaInfectionAndChildData(model));
            DataRow row = bll.GetList(ByInfectNo(cardNo)).Tables[0].Rows[0];
            Assert.Equal("张三丰", row["PAT_NAME"]);
            Assert.Equal("医师甲", row["REPORT_NAME"]);
            Assert.Equal(new[] { "血液" }, CardNos(bll.GetInfectAreaAndDate(" AND CARD_NO='" + cardNo + "'"), "HOS_INFECT_AREA"));

            model.HOSPITAL_INFECT_AREA_DATE = new List<HOS_INFECT_AREA_DATE>();
            // An empty site list succeeds, and so does repeating it once no sites remain; an
            // unknown number fails.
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
            // Infection cards start at 2, so old state 22 fails and 2 moves the card to 6, read
            // back from CARD_TYPE.
            Assert.False(bll.UpdateCardState(first, 22, 6));
            Assert.True(bll.UpdateCardState(first, 2, 6));
            Assert.Equal(6m, bll.GetList(ByInfectNo(first)).Tables[0].Rows[0]["CARD_TYPE"]);

            //处理页面批量作废：'卡号','卡号',
            Assert.True(new ProcessPageBLL(data).DeleteHIData("'" + first + "','" + second + "',"));
            Assert.Empty(CardNos(bll.GetList(" AND A.USER_SYS_ID='" + user + "'"), "INFECT_NO"));
            Assert.False(bll.DeleteList("HI-NONE"));
        }

        #endregion
    }
}
