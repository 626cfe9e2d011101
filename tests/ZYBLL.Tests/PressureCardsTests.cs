using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 压力性损伤类报告卡与灼烫事件报告：PressureSkinInjuryAjax.aspx（登记表、讨论记录、转科记录）、PressureSkinInjuryChildAjax.aspx（损伤部位）、
    /// PressureInjuryAjax.aspx、HighRiskPressureUlcersAjax.aspx（含器械相关性压力性损伤）、HighRiskPressureSoresAjax.aspx、
    /// OutHosPressureReportAjax.aspx、BornOrScaldEventAjax.aspx（含置管滑脱）
    /// </summary>
    public class PressureCardsTests
    {
        private readonly string signIn = Site.SignIn();

        //每个测试用自己的日期、科室名和患者名，查询只看到本测试的卡片
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly DateTime day = new DateTime(1901, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(36000));

        private string Day
        {
            get { return day.ToString("yyyy-MM-dd"); }
        }

        private string Post(string page, string para, params string[] fields)
        {
            return Site.Post(page + "Ajax.aspx", para, signIn, fields);
        }

        private string Result(string page, string para, params string[] fields)
        {
            return Site.Value(Post(page, para, fields), "result");
        }

        /// <summary>
        /// 上报成功（ok,卡号）时返回卡号
        /// </summary>
        private string Added(string page, string para, params string[] fields)
        {
            string result = Result(page, para, fields);
            Assert.StartsWith("ok,", result);
            return result.Substring(3);
        }

        /// <summary>
        /// 返回中 list 的 JSON 的卡号，按卡号排序
        /// </summary>
        private string[] Found(string page, string para, params string[] fields)
        {
            return JArray.Parse(Site.Value(Post(page, para, fields), "list")).Select(r => (string)r["CARD_NO"]).OrderBy(c => c).ToArray();
        }

        private static string[] Sorted(params string[] cardNos)
        {
            return cardNos.OrderBy(c => c).ToArray();
        }

        private static object Sql(string sql)
        {
            return Site.Sql(sql);
        }

        private static string[] With(string[] fields, params string[] more)
        {
            List<string> all = new List<string>(fields);
            for (int i = 0; i < more.Length; i += 2)
            {
                int at = all.IndexOf(more[i]);
                if (at >= 0 && at % 2 == 0)
                {
                    all[at + 1] = more[i + 1];
                }
                else
                {
                    all.Add(more[i]);
                    all.Add(more[i + 1]);
                }
            }
            return all.ToArray();
        }

        #region 压力性皮肤损伤登记表

        private const string Skin = "PressureSkinInjury";

        /// <summary>
        /// 登记表页面提交的字段：一条护士意见，院内两处、院外一处损伤部位
        /// </summary>
        private string[] SkinCard(string pressure, string patName)
        {
            return new[] { "Pressure", pressure, "CardState", "Submit", "patDeptName", "内科", "reportDeptId", "1003", "patSex", "男", "patAge", "80", "patName", patName,
                "Reporter", "护士" + tag, "ReportDate", Day + " 09:00:00", "PlssureUlcersSource", "院内", "PlssureUlcersDate", Day, "Vests", "1", "AssessLevel", "高危",
                "hidDeptName", "科" + tag, "tableObjectlength", "1", "TrackRecordDateTime0", Day, "TrackRecordTextarea0", "每2小时翻身", "TrackRecordName0", "护士甲",
                "tableObjectlengthSite", "2", "UlcerSites0", "骶尾部", "UlcerSitesStages0", "2期", "UlcerSites1", "足跟", "UlcerSitesStages1", "1期",
                "tableObjectlengthOutSite", "1", "OutUlcerSites0", "枕部" };
        }

        private string[] Sites(string reply)
        {
            return Site.Rows(reply, "ChildSite").Select(r => (string)r["PRESSURE_SKIN_SITE"]).ToArray();
        }

        [Fact]
        public void SkinInjuryCardsAreSubmittedLoadedEditedAndVoided()
        {
            string first = Added(Skin, "AddPressureSkinInjuryDate", SkinCard("4", "王" + tag));
            //表单类别 1（旧版）不记损伤部位
            string second = Added(Skin, "AddPressureSkinInjuryDate", SkinCard("1", "赵" + tag));
            Assert.StartsWith("PressureSkinInjury" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.NotEqual(first, second);
            Assert.Equal("1", Sql("SELECT RPT_CLASS FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = '" + second + "'"));
            Assert.Equal(0L, Sql("SELECT count(*) FROM PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = '" + second + "'"));

            string reply = Post(Skin, "GetPressureSkinInjuryDataByCardNo", "CARD_NO", first);
            Assert.Equal("王" + tag, (string)Site.Rows(reply, "list").Single()["PAT_NAME"]);
            Assert.Equal(new[] { "骶尾部", "足跟" }, Sites(reply));
            Assert.Equal("每2小时翻身", (string)Site.Rows(reply, "listNurse").Single()["REMARK_CONTENT"]);
            Assert.Equal("枕部", Sql("SELECT PRESSURE_SKIN_SITE FROM OUT_PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = '" + first + "'"));

            string[] window = { "hidLoginPermissionId", "10", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(first, second), Found(Skin, "SearchEventData", window));
            //院内压疮（6）：只有记了院内部位的
            Assert.Equal(new[] { first }, Found(Skin, "SearchEventData", With(window, "source", "6")));

            //修改（表单类别 4）：部位、护士意见按提交的重建，审核意见一并记下
            Assert.Equal("ok," + first, Result(Skin, "UpdatePressureSkinInjuryData", With(SkinCard("4", "王改" + tag), "CARD_NO", first, "AditorOption", "符合",
                "tableObjectlength", "0", "tableObjectlengthSite", "1", "UlcerSites0", "髋部")));
            reply = Post(Skin, "GetPressureSkinInjuryDataByCardNo", "CARD_NO", first);
            Assert.Equal("王改" + tag, (string)Site.Rows(reply, "list").Single()["PAT_NAME"]);
            Assert.Equal(new[] { "髋部" }, Sites(reply));
            Assert.Empty(Site.Rows(reply, "listNurse"));
            Assert.Equal(1L, Sql("SELECT count(*) FROM OUT_PRESSURE_SKIN_INJURY_CHILD WHERE CARD_NO_CHILD = '" + first + "'"));
            Assert.Equal(new[] { first }, Found(Skin, "SearchEventData", With(window, "Shenhe", "符合")));

            Assert.Equal("ok", Result(Skin, "UpdateCardState", "CARD_NO", first, "CARD_STATE", "22"));
            //没有给出状态：不修改
            Assert.Equal("notok", Result(Skin, "UpdateCardState", "CARD_NO", first));
            Assert.Equal(22m, Sql("SELECT REPORT_CARD_STATE FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = '" + first + "'"));

            Assert.Equal("ok", Result(Skin, "CancelEventData", "str_cardNo", "'" + first + "','" + second + "'"));
            Assert.Empty(Found(Skin, "SearchEventData", window));
        }

        [Fact]
        public void SkinInjurySearchFiltersBySiteDeptAndReporterAndCountsNewSores()
        {
            string mine = Added(Skin, "AddPressureSkinInjuryDate", SkinCard("4", "王" + tag));
            //表单类别 5：上报科室为登录科室，保存未提交
            string other = Added(Skin, "AddPressureSkinInjuryDate", With(SkinCard("5", "李" + tag), "CardState", "SaveNotSubmit", "Reporter", "护士乙" + tag,
                "hidDeptName", "乙科" + tag, "UlcerSites0", "肘部", "UlcerSites1", "耳廓", "OutUlcerSites0", "肩部", "Vests", "2", "AssessLevel", "低危",
                "PlssureUlcersDate", day.AddDays(-3).ToString("yyyy-MM-dd")));

            string[] window = { "hidLoginPermissionId", "10", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(new[] { mine }, Found(Skin, "SearchEventData", With(window, "position", "足跟")));
            Assert.Equal(new[] { other }, Found(Skin, "SearchEventData", With(window, "position", "肩部")));
            //来源 6 院内压疮、7 院外压疮：部位只在该类部位中找
            Assert.Equal(new[] { mine }, Found(Skin, "SearchEventData", With(window, "source", "6", "position", "足跟")));
            Assert.Empty(Found(Skin, "SearchEventData", With(window, "source", "7", "position", "足跟")));
            Assert.Equal(new[] { other }, Found(Skin, "SearchEventData", With(window, "source", "7", "position", "肩部")));
            Assert.Equal(new[] { other }, Found(Skin, "SearchEventData", With(window, "conversion", "2")));
            Assert.Equal(new[] { mine }, Found(Skin, "SearchEventData", With(window, "assessmentLevel", "高危")));
            Assert.Equal(new[] { mine }, Found(Skin, "SearchEventData", With(window, "personDeptName", "科" + tag)));
            //护士长（7）看本科室的，其他人看自己上报的；护理模式 3 不限：权限、科室、姓名取服务器上的登录用户，不取请求里的
            Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID) VALUES ('" + tag + "', '乙科" + tag + "', '1')");
            Site.Rights("7", tag);
            Assert.Equal(new[] { other }, Found(Skin, "SearchEventData", With(window, "hidLoginPermissionId", "7", "hidDeptName", "乙科" + tag)));
            Assert.Equal(new[] { other }, Found(Skin, "SearchEventData", window));
            Site.Rights("1", "1001", "护士" + tag);
            Assert.Equal(new[] { mine }, Found(Skin, "SearchEventData", With(window, "hidLoginPermissionId", "1", "LoginUserName", "护士" + tag)));
            Assert.Equal(Sorted(mine, other), Found(Skin, "SearchEventData", With(window, "hidLoginPermissionId", "1", "NurseModel", "3")));

            //新发压疮：按上报日期或发生日期、卡片状态、表单类别
            string[] reported = { "dateType", "1", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(mine, other), Found(Skin, "SelectSkinNewqData", reported));
            Assert.Equal(new[] { other }, Found(Skin, "SelectSkinNewqData", With(reported, "cardStatus", "10")));
            Assert.Equal(new[] { mine }, Found(Skin, "SelectSkinNewqData", With(reported, "ReportCardType", "4")));
            Assert.Equal(new[] { mine }, Found(Skin, "SelectSkinNewqData", "dateType", "2", "text_begin_date", Day, "text_end_date", Day));
        }

        [Fact]
        public void DiscussionAndTransferRecordsAreKeptOnTheCard()
        {
            string cardNo = Added(Skin, "AddPressureSkinInjuryDate", SkinCard("4", "王" + tag));
            Assert.Equal("ok," + cardNo, Result(Skin, "AddRecordPressureSoresDiscussion", "cardNo", cardNo, "discussionTime", Day + " 15:00:00", "spot", "护理部",
                "nZero", "护士长甲", "nOne", "护士乙", "causeAnalysis", "翻身不及时", "discussion", "加强巡视", "improvement", "使用减压床垫",
                "tableObjectlength", "1", "TrackRecordDateTime0", Day, "TrackRecordTextarea0", "同意改进措施", "TrackRecordName0", "护士长甲"));
            Assert.Equal("翻身不及时", Sql("SELECT CAUSE_ANALYSIS FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = '" + cardNo + "'"));
            Assert.Equal("护士乙", Sql("SELECT NONE FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = '" + cardNo + "'"));
            //讨论记录的护士意见取代登记表原有的
            Assert.Equal("同意改进措施", Sql("SELECT string_agg(REMARK_CONTENT, ',') FROM NURSE_TRACK_REMARK WHERE CARD_NO = '" + cardNo + "'"));
            Assert.Equal("notok", Result(Skin, "AddRecordPressureSoresDiscussion", "cardNo", "NONE" + tag, "tableObjectlength", "0"));

            //转科：登记表归到转入科室
            Assert.Equal("ok," + cardNo, Result(Skin, "SavetransferDepartment", "cardNo", cardNo, "transferDepartment", "外科" + tag,
                "departmentRemark", "转外科手术", "transferDepartmentTime", Day + " 16:00:00"));
            JObject transfer = (JObject)Site.Rows(Post(Skin, "GetTransferDepartmentByCardNo", "cardNo", cardNo), "list").Single();
            Assert.Equal("科" + tag, (string)transfer["TRANSFER_DEPARTMENT"]);
            Assert.Equal("外科" + tag, (string)transfer["REPORT_DEPT_NAME"]);
            Assert.Equal("转外科手术", (string)transfer["DEPARTMENT_REMARK"]);
            Assert.Equal(Day + " 16:00:00", (string)transfer["TRANSFER_DEPARTMENT_TIME"]);
            Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID) VALUES ('" + tag + "', '外科" + tag + "', '1')");
            Site.Rights("7", tag);
            Assert.Equal(new[] { cardNo }, Found(Skin, "SearchEventData", "hidLoginPermissionId", "7", "hidDeptName", "外科" + tag));
            Assert.Equal("notok", Result(Skin, "SavetransferDepartment", "cardNo", "NONE" + tag, "transferDepartment", "外科"));

            string cardId = Sql("SELECT CARD_ID FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = '" + cardNo + "'").ToString();
            Assert.Equal("王" + tag, (string)Site.Rows(Post(Skin, "GetPatMessageByRptId", "reportCardId", cardId), "list").Single()["PAT_NAME"]);
        }

        [Fact]
        public void SkinInjuryLookupsComeFromTheDictionariesAndPreviewIsCached()
        {
            Assert.Contains("定时翻身", Site.Rows(Post(Skin, "GetNursingManagement"), "list").Select(r => (string)r["NURSING_NAME"]));
            Assert.Contains("长期卧床", Site.Rows(Post(Skin, "GetPatientState"), "list").Select(r => (string)r["NURSING_NAME"]));
            Assert.DoesNotContain("定时翻身", Site.Rows(Post(Skin, "GetPatientState"), "list").Select(r => (string)r["NURSING_NAME"]));
            Assert.Contains(Site.Rows(Post(Skin, "GetCatheterScore"), "list"), r => (string)r["SCORE_CONTENT"] == "躁动" && (string)r["SCORE"] == "2");
            Assert.Matches("^ok,[0-9]{14}[0-9a-f]{32}$", Result(Skin, "ReviewPage", SkinCard("4", "王" + tag)));
            Assert.Matches("^ok,[0-9]{14}[0-9a-f]{32}$", Result("HighRiskPressureUlcers", "ReviewPage", "patName", "钱" + tag));
        }

        [Fact]
        public void InjurySitesAreAddedEditedAndLoadedOnTheirOwn()
        {
            const string Child = "PressureSkinInjuryChild";
            string cardNo = Added(Child, "AddPressureSkinInjuryChild", "PlssureUlcersSite", "肘部", "Stages", "1期", "Sizes", "2x2");
            Assert.StartsWith("PressureSkin" + DateTime.Now.ToString("yyyyMMdd"), cardNo);
            Assert.Equal("ok,", Result(Child, "UpdatePressureSkinInjuryChildData", "cardNo", cardNo, "PlssureUlcersSite", "肘部", "Stages", "2期", "Sizes", "3x3"));
            JObject site = (JObject)Site.Rows(Post(Child, "GetPressureSkinInjuryChildDataByCardNo", "cardNO", cardNo, "PlssureUlcersSite", "肘部"), "list").Single();
            Assert.Equal("2期", (string)site["STAGES"]);
            Assert.Equal("3x3", (string)site["SIZES"]);
            Assert.Equal("notok", Result(Child, "UpdatePressureSkinInjuryChildData", "cardNo", cardNo, "PlssureUlcersSite", "足跟"));

            //登记表的部位：不给部位时取全部
            string card = Added(Skin, "AddPressureSkinInjuryDate", SkinCard("4", "王" + tag));
            Assert.Equal(2, Site.Rows(Post(Child, "GetPressureSkinInjuryChildDataByCardNo", "cardNO", card), "list").Count);
            Assert.Equal("2期", (string)Site.Rows(Post(Child, "GetPressureSkinInjuryChildDataByCardNo", "cardNO", card, "PlssureUlcersSite", "骶尾部"), "list").Single()["STAGES"]);
        }

        #endregion

        #region 压力性损伤报告卡

        [Fact]
        public void PressureInjuryCardsAreSubmittedSearchedByDeptEditedAndVoided()
        {
            const string Page = "PressureInjury";
            string[] card = { "patInHosCode", "Z" + tag, "patName", "张" + tag, "patSexName", "男", "ReportDate", Day + " 10:00:00", "ReportDeptCode", "1003",
                "ReportDeptName", "内科", "ADLScore", "40", "RiskScore", "12", "PressureScore", "14", "PressurePlace1", "骶尾部", "PressureClass1", "2期" };
            string first = Added(Page, "AddData", card);
            string second = Added(Page, "AddData", With(card, "patName", "李" + tag, "ReportDeptCode", "1001"));
            Assert.StartsWith("PRESSURE_INJURY" + DateTime.Now.ToString("yyyyMMdd"), first);

            string[] window = { "text_begin_date", Day, "text_end_date", Day, "hidPermissionId", "10" };
            Assert.Equal(Sorted(first, second), Found(Page, "SearchData", window));
            Site.Rights("1", "1003");
            Assert.Equal(new[] { first }, Found(Page, "SearchData", With(window, "hidPermissionId", "1", "hidDeptCode", "1003")));
            Assert.Equal(new[] { first }, Found(Page, "SearchData", window));
            Site.Rights("10");

            string reply = Post(Page, "GetDataByCardNo", "cardNo", first);
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Equal("14", (string)Site.Rows(reply, "list").Single()["PRESSURE_SCORE"]);

            Assert.Equal("ok", Result(Page, "UpdateData", With(card, "cardNo", first, "PressureScore", "16")));
            Assert.Equal("16", Sql("SELECT PRESSURE_SCORE FROM PRESSURE_INJURY WHERE CARD_NO = '" + first + "'"));
            Assert.Equal("notok", Result(Page, "UpdateData", With(card, "cardNo", "NONE" + tag)));

            Assert.Equal("ok", Result(Page, "CancelData", "cardNo", second));
            Assert.Equal(new[] { first }, Found(Page, "SearchData", window));
            Assert.Equal("0", Site.Value(Post(Page, "GetDataByCardNo", "cardNo", second), "result"));
        }

        #endregion

        #region 高风险压疮登记卡、器械相关性压力性损伤

        private const string Ulcers = "HighRiskPressureUlcers";

        [Fact]
        public void HighRiskUlcerCardsAreSearchedByReviewDeptAndDeclarant()
        {
            string[] card = { "CardState", "Submit", "patDeptName", "内科", "patDeptId", "1003", "patName", "钱" + tag, "Declarant", "护士" + tag,
                "Date", Day + " 08:00:00", "BradenSoce", "11", "Coma", "1", "ReviewSignatures", "" };
            string first = Added(Ulcers, "AddHighRiskPressureUlcers", card);
            string second = Added(Ulcers, "AddHighRiskPressureUlcers", With(card, "CardState", "SaveNotSubmit", "patDeptId", "1001", "Declarant", "护士乙"));
            Assert.StartsWith("高风险压疮登记卡" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.Equal(10m, Sql("SELECT REPORT_CARD_STATE FROM HIGH_RISK_PRESSURE_ULCERS WHERE CARD_NO = '" + second + "'"));
            Assert.Equal("11", (string)Site.Rows(Post(Ulcers, "GetReportCardDataByCardNo", "cardNo", first), "list").Single()["BRADEN_SOCE"]);

            string[] window = { "Permission", "10", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(first, second), Found(Ulcers, "SearchEventData", window));
            //护理部主任（7）按患者科室，其他人看自己申报的
            Site.Rights("7", "1003");
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventData", With(window, "Permission", "7", "hidLoginUserDeptId", "1003")));
            Site.Rights("1", "1001", "护士" + tag);
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventData", With(window, "Permission", "1", "hidLoginUserName", "护士" + tag)));
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventData", window));
            Site.Rights("10");
            Assert.Equal(new[] { second }, Found(Ulcers, "SearchEventData", With(window, "personDeptId", "1001")));

            //护士长审核签名后为已审核
            Assert.Equal(Sorted(first, second), Found(Ulcers, "SearchEventData", With(window, "Shenhe", "未审核")));
            Assert.Equal("ok," + first, Result(Ulcers, "UpdateHighRiskPressureUlcers", With(card, "CARD_NO", first, "ReviewSignatures", "护士长甲", "BradenSoce", "10")));
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventData", With(window, "Shenhe", "已审核")));
            Assert.Equal("notok", Result(Ulcers, "UpdateHighRiskPressureUlcers", With(card, "CARD_NO", "NONE" + tag)));

            Assert.Equal("ok", Result(Ulcers, "UpdateCardState", "CARD_NO", first, "CARD_STATE", "22"));
            Assert.Equal("notok", Result(Ulcers, "UpdateCardState", "CARD_NO", first));
            Assert.Equal(22m, Sql("SELECT REPORT_CARD_STATE FROM HIGH_RISK_PRESSURE_ULCERS WHERE CARD_NO = '" + first + "'"));
            Assert.Equal("ok", Result(Ulcers, "CancelEventData", "str_cardNo", second));
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventData", window));

            Assert.Equal("2", (string)Site.Rows(Post(Ulcers, "SearchDeptClassId", "deptId", "1003"), "list").Single()["DEPT_CLASS_ID"]);
        }

        [Fact]
        public void DeviceInjuryCardsAreSubmittedModifiedAndSearchedByOpinion()
        {
            string[] card = { "patDeptName", "内科", "patName", "周" + tag, "bedNo", "5", "ReportDate", Day + " 11:00:00", "MedicalInjury", "氧气面罩",
                "hidDeptName", "内科", "hidDeptId", "1003", "PressureOpnion", "" };
            string first = Added(Ulcers, "AddMedicalDeviceInjury", card);
            string second = Added(Ulcers, "AddMedicalDeviceInjury", With(card, "hidDeptId", "1001", "MedicalInjury", "夹板"));
            Assert.StartsWith("医疗器械相关性压力性损伤" + DateTime.Now.ToString("yyyyMMdd"), first);

            Assert.Equal("ok," + first, Result(Ulcers, "ModifyMedicalDeviceInjury", With(card, "CARD_NO", first, "PressureOpnion", "符合压力性损伤")));
            Assert.Equal("符合压力性损伤", (string)Site.Rows(Post(Ulcers, "GetReportCardDataByCardNoMDI", "cardNo", first), "list").Single()["PRESSURE_OPNION"]);

            string[] window = { "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(first, second), Found(Ulcers, "SearchEventDataMDI", window));
            Assert.Equal(new[] { first }, Found(Ulcers, "SearchEventDataMDI", With(window, "Shenhe", "符合压力性损伤")));
            Assert.Equal(new[] { second }, Found(Ulcers, "SearchEventDataMDI", With(window, "Shenhe", "未审核")));
            Assert.Equal(new[] { second }, Found(Ulcers, "SearchEventDataMDI", With(window, "personDeptId", "1001")));
        }

        #endregion

        #region 高危压力性损伤记录、院外带入压力性损伤

        private string[] SoreCard(string patName, string patInHosCode)
        {
            return new[] { "CardState", "Submit", "patInHosCode", patInHosCode, "PatName", patName, "PatSex", "男", "ReportDate", Day + " 10:00:00",
                "hidLoginUserDeptName", "内科", "hidLoginUserDeptId", "1003", "hidLoginUserSysId", "1", "hidLoginUserName", "管理员", "isqualified", "1",
                "BradonSore", "10", "inPatId", "" };
        }

        [Fact]
        public void HighRiskSoreCardsAreAuditedAndKeptInThePatientHistory()
        {
            const string Page = "HighRiskPressureSores";
            string first = Added(Page, "AddHighRiskPressureSores", SoreCard("吴" + tag, "A" + tag));
            string second = Added(Page, "AddHighRiskPressureSores", With(SoreCard("郑" + tag, "B" + tag), "hidLoginUserDeptId", "1001"));
            Assert.StartsWith("高危压力性损伤记录" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.Equal(43m, Sql("SELECT REPORT_CARD_STATE FROM HIGH_RISK_PRESSURE_SORES WHERE CARD_NO = '" + first + "'"));
            Assert.Equal("10", (string)Site.Rows(Post(Page, "GetReportCardDataByCardNo", "cardNo", first), "list").Single()["BRADON_SORE"]);

            string[] window = { "Permission", "2", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(first, second), Found(Page, "SearchEventData", window));
            Site.Rights("1", "1003");
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", With(window, "Permission", "1", "hidLoginUserDeptId", "1003")));
            Site.Rights("0");
            Assert.Equal(Sorted(first, second), Found(Page, "SearchEventData", With(window, "Permission", "0")));
            Site.Rights("10");
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", "Permission", "2", "input_xmOrzyh", "B" + tag));

            //修改并直接审核通过（3）；审核不通过记下原因和审核人
            Assert.Equal("ok," + first, Result(Page, "UpdateHighRiskPressureSores", With(SoreCard("吴" + tag, "A" + tag), "CARD_NO", first, "examineAndVerify", "2", "BradonSore", "9")));
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", With(window, "CardState", "3")));
            Assert.Equal("ok", Result(Page, "AuditeHighRiskPressureSores", "cardId", second, "ExamineAndVerify", "4", "NotPassReason", "资料不全",
                "examineVerifyManShow", "护士长甲", "examineVerifyDeptShow", "护理部", "examineVerifyTime", Day + " 12:00:00"));
            Assert.Equal("资料不全,护士长甲,护理部", Sql("SELECT NOT_PASS_REASON || ',' || EXAMINE_VERIFY_MAN || ',' || EXAMINE_VERIFY_DEPT FROM HIGH_RISK_PRESSURE_SORES WHERE CARD_NO = '" + second + "'"));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", With(window, "CardState", "4")));
            Assert.Equal("notok", Result(Page, "AuditeHighRiskPressureSores", "cardId", "NONE" + tag, "ExamineAndVerify", "3"));

            Assert.Equal("ok", Result(Page, "UpdateCardState", "CARD_NO", second, "CARD_STATE", "3"));
            Assert.Equal(3m, Sql("SELECT REPORT_CARD_STATE FROM HIGH_RISK_PRESSURE_SORES WHERE CARD_NO = '" + second + "'"));

            //作废后不再查到，患者的上报历史仍带出作废的卡片
            Assert.Equal("ok", Result(Page, "CancelEventData", "str_cardNo", first));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", window));
            Assert.Equal(new[] { first }, Found(Page, "GetReportHistory", "PatInHosCode", "A" + tag));
            Assert.Equal("0", Result(Page, "GetReportHistory", "PatInHosCode", ""));
        }

        [Fact]
        public void OutsideSoreCardsAreSearchedBySiteStageSourceAndAudit()
        {
            const string Page = "OutHosPressureReport";
            string inPatId = (tag.GetHashCode() & 0x7fffffff).ToString();
            string[] card = With(SoreCard("冯" + tag, "C" + tag), "PressureSource", "家中", "HappenTime", Day, "PressurePlace1", "骶尾部", "PressureClass1", "2期", "inPatId", inPatId);
            string first = Added(Page, "AddOutHosPressureReport", card);
            string second = Added(Page, "AddOutHosPressureReport", With(card, "CardState", "SaveNotSubmit", "PatName", "陈" + tag, "patInHosCode", "D" + tag,
                "inPatId", "", "PressureSource", "养老院", "HappenTime", day.AddDays(-5).ToString("yyyy-MM-dd"), "PressurePlace1", "足跟", "PressureClass1", "3期", "BradonSore", "12"));
            Assert.StartsWith("OutHosPressureReport" + DateTime.Now.ToString("yyyyMMdd"), first);
            Assert.Equal(10m, Sql("SELECT REPORT_CARD_STATE FROM OUT_HOS_PRESSURE_REPORT WHERE CARD_NO = '" + second + "'"));
            Assert.Equal("家中", (string)Site.Rows(Post(Page, "GetReportCardDataByCardNo", "cardNo", first), "list").Single()["PRESSURE_SOURCE"]);

            string[] window = { "Permission", "2", "text_begin_date", Day, "text_end_date", Day };
            Assert.Equal(Sorted(first, second), Found(Page, "SearchEventData", window));
            //科室用户（1）只看本科室的，请求里写的权限不算
            Site.Rights("1", "1002");
            Assert.Empty(Found(Page, "SearchEventData", window));
            Site.Rights("10");
            //按发生日期
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", With(window, "DateType", "2")));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", With(window, "Position", "足跟")));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", With(window, "PressureSoreStage", "3期")));
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", With(window, "skinUlcerSource", "家中")));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", With(window, "input_Score", "12")));

            Assert.Equal("ok," + first, Result(Page, "UpdateOutHosPressureReport", With(card, "CARD_NO", first, "examineAndVerify", "2", "CutLapse", "好转")));
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", With(window, "select_sh", "3", "lapseTo", "好转")));
            Assert.Equal("ok", Result(Page, "AuditeOutHosPressureReport", "cardId", second, "ExamineAndVerify", "4", "NotPassReason", "退回"));
            Assert.Equal(new[] { second }, Found(Page, "SearchEventData", With(window, "select_sh", "4")));
            Assert.Equal("ok", Result(Page, "UpdateCardState", "CARD_NO", second, "CARD_STATE", "2"));
            Assert.Equal(2m, Sql("SELECT REPORT_CARD_STATE FROM OUT_HOS_PRESSURE_REPORT WHERE CARD_NO = '" + second + "'"));

            //上报历史：住院号或住院序号
            Assert.Equal(new[] { first }, Found(Page, "GetReportHistory", "PatInHosCode", "X" + tag, "inPatId", inPatId));
            Assert.Equal("ok", Result(Page, "CancelEventData", "str_cardNo", second));
            Assert.Equal(new[] { first }, Found(Page, "SearchEventData", window));

            //有在院病人的科室
            Site.Sql("INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, PAT_IN_HOS_CODE, DEPT_ID, DEPT_NAME, IN_HOS_DATE) VALUES ('" + tag + "', '" + tag + "', 'D" + tag + "', '病区" + tag + "', now())");
            string reply = Post(Page, "GetAllInHospitalDeptMentForNurse");
            Assert.Equal("1", Site.Value(reply, "result"));
            Assert.Contains("病区" + tag, Site.Rows(reply, "list").Select(r => (string)r["DEPT_NAME"]));
        }

        #endregion

        #region 灼烫事件、置管滑脱

        [Fact]
        public void BurnCardsKeepTheirSitesAndCatheterCardsAreSavedApart()
        {
            const string Page = "BornOrScaldEvent";
            string[] card = { "cardNo", "", "HighDangerPerson", "老人" + tag, "BurnPlace", "病房", "HeatSource", "热水袋", "SuspectedDrugNum", "2",
                "InjuryPart0", "左足", "BornLevel0", "Ⅰ度", "InjuryPart1", "右足", "BornLevel1", "浅Ⅱ度" };
            string cardNo = Added(Page, "SaveData", card);
            Assert.StartsWith("灼烫事件报告" + DateTime.Now.ToString("yyyyMMdd"), cardNo);
            string reply = Post(Page, "GetBornScaldDataByCardNo", "CARD_NO", cardNo);
            Assert.Equal("热水袋", (string)Site.Rows(reply, "list").Single()["HEAT_SOURCE"]);
            Assert.Equal(new[] { "左足", "右足" }, Site.Rows(reply, "list_child").Select(r => (string)r["INJURY_PART"]));

            Assert.Equal("ok," + cardNo, Result(Page, "UpdateData", With(card, "CARD_NO", cardNo, "cardNo", cardNo, "HeatSource", "开水", "SuspectedDrugNum", "1", "InjuryPart0", "左手")));
            reply = Post(Page, "GetBornScaldDataByCardNo", "CARD_NO", cardNo);
            Assert.Equal("开水", (string)Site.Rows(reply, "list").Single()["HEAT_SOURCE"]);
            Assert.Equal("左手", (string)Site.Rows(reply, "list_child").Single()["INJURY_PART"]);
            Assert.Equal("0", Result(Page, "GetBornScaldDataByCardNo", "CARD_NO", "NONE" + tag));
            //没有部位数：不回应，也不保存
            Assert.Equal("", Post(Page, "SaveData", "HighDangerPerson", "无部位" + tag));
            Assert.Equal(0L, Sql("SELECT count(*) FROM BORN_OR_SCALD_EVENT WHERE HIGH_DANGER_PERSON = '无部位" + tag + "'"));

            string catheter = Added(Page, "SaveDataCatheter", "Catheter", "胃管", "PutSlipeDate", Day, "ScoreTool", "导管评分表", "Score", "8");
            Assert.StartsWith("置管滑脱事件报告" + DateTime.Now.ToString("yyyyMMdd"), catheter);
            Assert.Equal("ok," + catheter, Result(Page, "UpdateCatheter", "CARD_NO", catheter, "Catheter", "导尿管", "PutSlipeDate", Day, "Score", "9"));
            JObject row = (JObject)Site.Rows(Post(Page, "GetCatheterDataByCardNo", "CARD_NO", catheter), "list").Single();
            Assert.Equal("导尿管", (string)row["CATHETER"]);
            Assert.Equal("9", (string)row["SCORE"]);
            Assert.Equal("0", Result(Page, "GetCatheterDataByCardNo", "CARD_NO", "NONE" + tag));
        }

        #endregion
    }
}
