/*
 * Integration tests that post page actions to ProcessPageAjax.aspx and GetProcessDataAjax.aspx
 * through Site, then check the database directly with scalar SQL. Each test first creates real
 * cards: it saves a model through that card type's BLL and commits a Transfer, tagging the card
 * with a random reporter id and department name. Each action is sent as alternating name/value
 * fields along with the current signed-in query. The test reads the reply's result or list field,
 * then checks card state, DATA_PROCESSING_LOG rows and message rows. The Cards map turns a card
 * number's letter prefix into the table, key column and state column that State and the cancel
 * test read. Tests that need another login replace the query field through SignInAs; xUnit builds
 * a fresh instance per test, so that change does not carry over to other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;
using ZYBLL.ALogisticsAdverse;
using ZYBLL.AdverseTransfusionReacte;
using ZYBLL.CatheterSlippage;
using ZYBLL.CosmeticsBadResponse;
using ZYBLL.DrugError;
using ZYBLL.FallEventNew;
using ZYBLL.HospitaInfection;
using ZYBLL.MedicalNurseEvent;
using ZYBLL.PublicClass;
using ZYBLL.SusMedInsBadEvt;
using ZYModel.ZYAERS;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// ProcessPageAjax.aspx：各类卡片的审核处理流程、协作科室意见、按阶段查询、报警/合格/未上报/未明确事件、
    /// 作废、典型案例及跟踪、调度室消息；GetProcessDataAjax.aspx
    /// </summary>
    public class ProcessPageTests
    {
        /// <summary>
        /// A static constructor runs before the first instance is created, so the DAL connection
        /// string is assigned before any field initializer or BLL call in a test.
        /// </summary>
        static ProcessPageTests()
        {
            // The BLL calls in AddCard and the Site helpers are both pointed at
            // Site.ConnectionString.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Every BLL in this class is built with this object. DeptId 1003 matches the
        /// REPORT_DEPT_ID that most cards are given below.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };
        /// <summary>
        /// Not readonly: some tests reassign it through Site.SignInAs, and every later Post in that
        /// test then uses the new login.
        /// </summary>
        private string query = Site.SignIn();

        //每个测试用自己的上报人和上报科室名，查询只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Twelve hex characters of a GUID behind a one-character prefix. The monitoring test also
        /// uses this value as an event type name and a department name, so its rows can be picked
        /// out.
        /// </summary>
        private readonly string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Fields alternate name and value, for example "CardNo", cardNo. The page name is fixed,
        /// and the current query is passed on each call.
        /// </summary>
        private string Post(string para, params string[] fields)
        {
            return Site.Post("ProcessPageAjax.aspx", para, query, fields);
        }

        /// <summary>
        /// Callers treat the returned object as a scalar and compare it with decimal, long or
        /// string values, for example 5m or 1L.
        /// </summary>
        private static object Sql(string sql)
        {
            return Site.Sql(sql);
        }

        #region 各类卡片经各自的BLL上报

        //卡号字母部分：卡片表、卡号列、状态列
        private static readonly Dictionary<string, string[]> Cards = new Dictionary<string, string[]>
        {
            { "ME", new[] { "MEDICAL_ADVERSE_EVENT", "CARD_NO", "REPORT_CARD_STATE" } },
            { "AL", new[] { "ADMIN_ADVERSE_EVENT", "CARD_NO", "CARD_TYPE" } },
            { "DE", new[] { "DRUG_BAD_ACTION", "CARD_ID", "EXAMINE_VERIFY_RESULT" } },
            { "SM", new[] { "SUS_MED_INS_BAD_EVT", "CARD_ID", "EXAMINE_VERIFY_RESULT" } },
            { "CPE", new[] { "COMPLAINT_EVENT", "CARD_NO", "REPORT_CARD_STATE" } },
            { "OPB", new[] { "OUT_PATIENT_BADEVENT", "CARD_NO", "REPORT_CARD_STATE" } },
            { "TF", new[] { "ADVERSE_TRANSFUSION_REACTER", "CARD_NO", "REPORT_CARD_STATE" } },
            { "CM", new[] { "COSMETICS_BAD_RESPONSE", "CARD_NO", "REPORT_CARD_STATE" } },
            { "HI", new[] { "HOSPITAL_INFECTION_MODEL", "INFECT_NO", "CARD_TYPE" } },
            { "OIE", new[] { "OCCUPATION_IN_INFECT", "CARD_NO", "EXAMINE_VERIFY_RESULT" } },
            { "FEN", new[] { "FALL_EVENT_NEW", "CARD_NO", "REPORT_CARD_STATE" } },
            { "CS", new[] { "CATHETER_SLIPPAGE", "CARD_NO", "REPORT_CARD_STATE" } },
            { "DER", new[] { "DRUG_ERROR", "CARD_NO", "REPORT_CARD_STATE" } }
        };

        /// <summary>
        /// Only the letters of the card number are kept to find the Cards entry, so a number made
        /// of "AL" and digits maps to the AL row. A prefix not in Cards throws
        /// KeyNotFoundException.
        /// </summary>
        private static object State(string cardNo)
        {
            string[] card = Cards[new string(cardNo.Where(char.IsLetter).ToArray())];
            // Entry order is table, key column, state column. The raw value is returned, so
            // callers compare with decimals such as 22m.
            return Sql("SELECT " + card[2] + " FROM " + card[0] + " WHERE " + card[1] + " = '" + cardNo + "'");
        }

        //DrugBadActionBLL、ComPlaintEventBll、OutPatientBadEventBll 只在程序集内可见
        private static bool Save(string type, Transfer transfer, HISDataObj data, object model)
        {
            // The BLL type is looked up in the assembly that holds ProcessPageBLL. Passing true to
            // GetType makes a misspelt name throw instead of returning null. The constructor takes
            // the Transfer and data, as the directly built BLLs do.
            object bll = Activator.CreateInstance(typeof(ProcessPage.ProcessPageBLL).Assembly.GetType(type, true), transfer, data);
            try
            {
                // SaveData must return true; the caller asserts on this value before committing
                // the Transfer.
                return (bool)bll.GetType().GetMethod("SaveData").Invoke(bll, new[] { model });
            }
            catch (TargetInvocationException e)
            {
                // Reflection wraps anything the BLL throws in TargetInvocationException. This line
                // throws the BLL's own exception, so a failing test reports the real cause.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Builds a card number as the type's name prefix, then yyyyMMdd, then the serial for that
        /// day and serialType. It is used for the AL, SM and HI cards, whose numbers are set before
        /// saving. Every other type reads its number back from the model after the BLL saves it.
        /// </summary>
        private static string SerialNo(ReportCardNameType type, string serialType)
        {
            // One timestamp is used, so the date in the number and the day passed for the serial
            // cannot fall on different days.
            DateTime now = DateTime.Now;
            return ZYAERSPubClass.GetGetReportNameType(type) + now.ToString("yyyyMMdd") + ZYAERSPubClass.GetSerialNumberByAutoId(now.ToString("yyyy-MM-dd"), serialType);
        }

        /// <summary>
        /// Ties the card to this test through REPORT_DEPT_NAME = dept and REPORT_USER_SYS_ID =
        /// user. The event is dated two hours before the report, and the child collections are
        /// empty lists rather than null.
        /// </summary>
        private MEDICAL_ADVERSE_EVENT NewMedical(decimal state, string deptId, decimal? eventType, decimal? grate)
        {
            return new MEDICAL_ADVERSE_EVENT
            {
                PAGE_TYPE = 1, REPORT_CARD_STATE = state, PAT_NAME = "张三", PAT_IN_HOS_ID = "Z001", EVENT_TYPE_PARENT_ID = eventType, EVENT_GRATE = grate,
                EVENT_DATE = DateTime.Now.AddHours(-2), REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = deptId, REPORT_DEPT_NAME = dept, REPORTER = "医师甲", REPORT_USER_SYS_ID = user,
                EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE>(), EVENT_CASES = new List<MEDICAL_EVENT_CASE>(), EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>(),
                TRACK_RECORD = new List<NURSE_TRACK_REMARK>(), GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS>()
            };
        }

        /// <summary>
        /// CARD_NO is not set by NewMedical; the value returned here is the one the BLL assigned
        /// while saving.
        /// </summary>
        private string AddMedical(MEDICAL_ADVERSE_EVENT model)
        {
            Transfer transfer = new Transfer();
            // Both the BLL call and transfer.ExecuteAll() must report success; the card number is
            // read only after both.
            Assert.True(new MedicalNurseEventBLL(transfer, data).AddMedicalAdverseEventDataAndChildDatas(model, "", ""));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        /// <summary>
        /// 按卡号字母部分，经该类卡片的BLL上报一张状态为 state 的卡片（医院感染卡上报即为2，之后改为 state）
        /// </summary>
        private string AddCard(string type, decimal state)
        {
            // Each call uses its own Transfer, committed once at the end for every branch except
            // ME.
            Transfer transfer = new Transfer();
            // One timestamp fills every date field of the card.
            DateTime now = DateTime.Now;
            string cardNo;
            switch (type)
            {
                // Returns early because AddMedical runs its own Transfer, so the ExecuteAll below
                // is not reached for ME.
                case "ME":
                    return AddMedical(NewMedical(state, "1003", 1, 1));
                // The AL card takes AUTO_ID from GetMaxIdentityKey and a number from SerialNo with
                // serial type "3". The requested state goes into CARD_TYPE, which is the state
                // column the Cards map gives for AL.
                case "AL":
                    ADMIN_ADVERSE_EVENT admin = new ADMIN_ADVERSE_EVENT
                    {
                        AUTO_ID = Convert.ToDecimal(new ALogisticsAdverseBLL(data).GetMaxIdentityKey()), CARD_NO = SerialNo(ReportCardNameType.行政后勤, "3"), ADVERSE_EVENT_TYPE = 3,
                        CARD_NAME = "行政后勤", CARD_TYPE = state, PAT_NAME = "张三", PAT_IN_HOS_CODE = "Z001", HAPPEN_DATE = now, REPORT_DATE = now,
                        REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, USER_SYS_ID = user, REPORTER = "职工甲", EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON>()
                    };
                    // The key lookup above used a BLL built without a Transfer; this save goes
                    // through the shared one.
                    Assert.True(new ALogisticsAdverseBLL(transfer, data).AddAlogAndChildData(admin, "", ""));
                    cardNo = admin.CARD_NO;
                    break;
                // The DE card's number is its CARD_ID, filled in by the BLL, and its state column
                // is EXAMINE_VERIFY_RESULT.
                case "DE":
                    DRUG_BAD_ACTION drug = new DRUG_BAD_ACTION
                    {
                        EXAMINE_VERIFY_RESULT = state, PAT_NAME = "张三", SEX_NAME = "男", PAT_IN_HOS_ID = "Z001", INOROUT_PAT = "1", DEPT_ID = "1003", DEPT_NAME = dept,
                        USER_SYS_ID = user, REPORTER_NAME = "医师甲", REPORT_DATE = now, DRUG_BAD_ACTION_NAME = "皮疹",
                        SUSPECTED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG>(), COMBINED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG>()
                    };
                    Assert.True(Save("ZYBLL.DrugBadAction.DrugBadActionBLL", transfer, data, drug));
                    cardNo = drug.CARD_ID;
                    break;
                // SM sets CARD_ID itself, using serial type "8", and keeps its state in
                // EXAMINE_VERIFY_RESULT.
                case "SM":
                    SUS_MED_INS_BAD_EVT device = new SUS_MED_INS_BAD_EVT
                    {
                        CARD_ID = SerialNo(ReportCardNameType.SM, "8"), EXAMINE_VERIFY_RESULT = state, PAT_NAME = "张三", PRODUCT_NAME = "输液泵", EVENT_HAPPEN_DATE = now,
                        REPORT_DATE = now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORTER_USER_ID = user, REPORTER = "护士甲"
                    };
                    Assert.True(new SusMedInsBadEvtBLL(transfer, data).SaveData(device));
                    cardNo = device.CARD_ID;
                    break;
                // CPE and OPB are saved through reflection like DE, and their numbers are read
                // back from CARD_NO.
                case "CPE":
                    COMPLAINT_EVENT complaint = new COMPLAINT_EVENT
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", PAT_DEPT_ID = "1003", PAT_DEPT_NAME = dept, EVENT_DATE = now, EVENT_TYPE = "服务态度",
                        REPORT_DATE = now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "护士甲"
                    };
                    Assert.True(Save("ZYBLL.ComplaintEvent.ComPlaintEventBll", transfer, data, complaint));
                    cardNo = complaint.CARD_NO;
                    break;
                case "OPB":
                    OUT_PATIENT_BADEVENT outPatient = new OUT_PATIENT_BADEVENT
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", PAT_DEPT_ID = "1003", PAT_DEPT_NAME = dept, EVENT_DATE = now,
                        REPORT_DATE = now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "医师甲"
                    };
                    Assert.True(Save("ZYBLL.OutPatientBadEvent.OutPatientBadEventBll", transfer, data, outPatient));
                    cardNo = outPatient.CARD_NO;
                    break;
                // Transfusion cards keep reporter, time and department under the CLINICAL_ fields.
                // Those fields carry user and dept here.
                case "TF":
                    ADVERSE_TRANSFUSION_REACTER transfusion = new ADVERSE_TRANSFUSION_REACTER
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", CLINICAL_REPORT_TIME = now, CLINICAL_REPORTER = "医师甲",
                        CLINICAL_REPORT_USER_SYS_ID = user, CLINICAL_REPORT_DEPT_ID = "1003", CLINICAL_REPORT_DEPT_NAME = dept
                    };
                    Assert.True(new AdverseTransfusionReacteBLL(transfer, data).AddAdverseTransfusionReacteDatas(transfusion));
                    cardNo = transfusion.CARD_NO;
                    break;
                // Cosmetics cards need an empty COSMETICS_BAD_CHILD list, just as medical cards
                // need empty child lists.
                case "CM":
                    COSMETICS_BAD_RESPONSE cosmetics = new COSMETICS_BAD_RESPONSE
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", COSMETICS_BAD_CHILD = new List<COSMETICS_BAD_CHILD>(),
                        REPORT_DATE = now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "医师甲"
                    };
                    Assert.True(new CosmeticsBadResponseBLL(transfer, data).AddCosmeticsBadResponseDatas(cosmetics));
                    cardNo = cosmetics.CARD_NO;
                    break;
                // No state is given for HI at insert. The AUTO_ID and number, with serial type
                // "6", are set before the save, and the state is patched after the commit below.
                case "HI":
                    HospitaInfectionBLL infection = new HospitaInfectionBLL(transfer, data);
                    HOSPITAL_INFECTION_MODEL infect = new HOSPITAL_INFECTION_MODEL
                    {
                        AUTO_ID = Convert.ToDecimal(infection.GetMaxIdentityKey()), INFECT_NO = SerialNo(ReportCardNameType.HI, "6"), PAT_NAME = "张三", INFECT_DATE = now,
                        REPORT_DATA = now, REPORT_NAME = "医师甲", USER_SYS_ID = user, DEPT_ID = "1003", DEPT_NAME = dept, HOSPITAL_INFECT_AREA_DATE = new List<HOS_INFECT_AREA_DATE>()
                    };
                    Assert.True(infection.SaveHospitaInfectionAndChildData(infect));
                    cardNo = infect.INFECT_NO;
                    break;
                // Occupational exposure cards are saved through MedicalNurseEventBLL and use
                // EXAMINE_VERIFY_RESULT as their state.
                case "OIE":
                    OCCUPATION_IN_INFECT exposure = new OCCUPATION_IN_INFECT
                    {
                        EXAMINE_VERIFY_RESULT = state, USER_NAME = "护士乙", REPORT_TIME = now, REPORTR_NAME = "护士乙", REPORTR_DEPT_ID = "1003", REPORTR_DEPT_NAME = dept,
                        REPORTER_USER_ID = user, SUSPECTED_CONTINUOUS_LIST = new List<OCCUPATION_CONTINUOUS_IMPROVEMENT>()
                    };
                    Assert.True(new MedicalNurseEventBLL(transfer, data).AddOccupationalExposureInInfectData(exposure));
                    cardNo = exposure.CARD_NO;
                    break;
                case "FEN":
                    FALL_EVENT_NEW fall = new FALL_EVENT_NEW
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", FALL_PLACE = "病房",
                        REPORT_DATE = now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
                    };
                    Assert.True(new FallEventNewBLL(transfer, data).AddDataParentAndChild(fall));
                    cardNo = fall.CARD_NO;
                    break;
                // The second argument "0" is passed as it stands.
                case "CS":
                    CATHETER_SLIPPAGE catheter = new CATHETER_SLIPPAGE
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", SLIP_NAME = "胃管", TRACK_RECORD = new List<NURSE_TRACK_REMARK>(),
                        REPORT_DATE = now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
                    };
                    Assert.True(new CatheterSlippageBLL(transfer, data).AddDataParentAndChild(catheter, "0"));
                    cardNo = catheter.CARD_NO;
                    break;
                // Any other prefix lands here, so "DER" and also an unknown type create a
                // DRUG_ERROR card.
                default:
                    DRUG_ERROR drugError = new DRUG_ERROR
                    {
                        REPORT_CARD_STATE = state, PAT_NAME = "张三", DRUGE_RROR_TYPE = "剂量错误",
                        REPORT_DATE = now, REPORT_DEPT_CODE = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORT_USER_NAME = "护士甲"
                    };
                    Assert.True(new DrugErrorBLL(transfer, data).AddDataParentAndChild(drugError));
                    cardNo = drugError.CARD_NO;
                    break;
            }
            // Commits the card queued by whichever branch ran; a failed commit fails the test
            // before the number is used.
            Assert.True(transfer.ExecuteAll());
            if (type == "HI")
            {
                // For example, AddCard("HI", 22) inserts the card and then sets CARD_TYPE to 22,
                // so HI cards start in the same state as the others.
                Sql("UPDATE HOSPITAL_INFECTION_MODEL SET CARD_TYPE = " + state + " WHERE INFECT_NO = '" + cardNo + "'");
            }
            return cardNo;
        }

        #endregion

        #region 审核处理

        /// <summary>
        /// 质控办处理职能科室审核（22）的卡片：reviewResult 通过并提交、退回修改 …
        /// </summary>
        private string Review(string cardNo, string result, params string[] fields)
        {
            // The caller's extra fields are appended after these, so a field such as UnPassReason
            // reaches the page. CardNo may hold several numbers separated by commas.
            string[] common = { "divId", "divOtherPageProcess", "CardNo", cardNo, "CardName", "", "hidPermissionId", "10", "userId", "1", "reviewResult", result,
                "txtFirstExaminOption", "意见" + result, "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1", "IsCollaboration", "1" };
            // Returns only the reply's result field, which the tests expect to be "ok" or "notok".
            return Site.Value(Post("AddProcessData", common.Concat(fields).ToArray()), "result");
        }

        /// <summary>
        /// Reads one column of the log row for this card and step result, as a scalar.
        /// </summary>
        private static object Log(string cardNo, string column, string result)
        {
            return Sql("SELECT " + column + " FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "' AND FIRST_TRIAL_RESULT = '" + result + "'");
        }

        /// <summary>
        /// Runs once for each of the 13 prefixes in Cards, so every card type goes through the same
        /// review path.
        /// </summary>
        [Theory]
        [InlineData("ME")]
        [InlineData("AL")]
        [InlineData("DE")]
        [InlineData("SM")]
        [InlineData("CPE")]
        [InlineData("OPB")]
        [InlineData("TF")]
        [InlineData("CM")]
        [InlineData("HI")]
        [InlineData("OIE")]
        [InlineData("FEN")]
        [InlineData("CS")]
        [InlineData("DER")]
        public void ReviewMovesEachCardTypeAndLogsTheStep(string type)
        {
            // A passed review moves the card from 22 to 5. The log keeps both ends: CARD_TYPE 22
            // for the state before and NEXT_STEP_STATE 5 for the state after.
            string passed = AddCard(type, 22);
            Assert.Equal("ok", Review(passed, "通过并提交"));
            Assert.Equal(5m, State(passed));
            Assert.Equal(22m, Log(passed, "CARD_TYPE", "通过并提交"));
            Assert.Equal(5m, Log(passed, "NEXT_STEP_STATE", "通过并提交"));
            //同一步骤不能重复处理：卡片已不在审核状态
            Assert.Equal("notok", Review(passed, "通过并提交"));
            // Count(*) comes back as a long. Exactly one row means the refused repeat wrote no
            // second log entry.
            Assert.Equal(1L, Sql("SELECT count(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + passed + "' AND FIRST_TRIAL_RESULT = '通过并提交'"));

            string returned = AddCard(type, 22);
            Assert.Equal("ok", Review(returned, "退回修改", "UnPassReason", "资料不全"));
            // Sending the card back moves it from 22 to 21, and the reason is stored in
            // UNPASS_REASON.
            Assert.Equal(21m, State(returned));
            Assert.Equal("资料不全", Log(returned, "UNPASS_REASON", "退回修改"));
            //退回的卡片留给上报人一条提醒（DealDetailPageAjax.aspx 列出）
            Assert.Equal("21", Sql("SELECT CARD_STATE FROM MESSAGE_DEAL_DETAIL WHERE CARD_NO = '" + returned + "'"));
        }

        [Fact]
        public void SeveralCardsAreProcessedAtOnceAndUnknownStepsAreRefused()
        {
            string first = AddCard("ME", 22);
            string second = AddCard("AL", 22);
            // Two numbers from different tables, ME and AL, are handled in one post, and both end
            // in state 30.
            Assert.Equal("ok", Review(first + "," + second, "非不良事件关闭"));
            Assert.Equal(30m, State(first));
            Assert.Equal(30m, State(second));
            // The log row is found by the card's earlier state, 22, rather than by the result.
            Assert.Equal("非不良事件关闭", Sql("SELECT FIRST_TRIAL_RESULT FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + second + "' AND CARD_TYPE = 22"));

            string third = AddCard("ME", 22);
            // An unknown divId is refused, and the card stays at 22.
            Assert.Equal("notok", Site.Value(Post("AddProcessData", "divId", "divNoSuchStep", "CardNo", third), "result"));
            Assert.Equal(22m, State(third));
        }

        /// <summary>
        /// 初审分配相关部门及协作科室，协作科室填意见，修改最后一条处理结果，修改责任科室
        /// </summary>
        [Fact]
        public void AssignedCardsTakeCollaborationOpinionsAndTheLastStepCanBeChanged()
        {
            // This card starts in state 2, not 22, because the initial review step below is taken
            // from there.
            string cardNo = AddCard("ME", 2);
            // Departments are sent as "name;id". The head department is 1002, the collaborating
            // one is 1003, and the required date is one week ahead. After this step the card is in
            // state 4.
            Assert.Equal("ok", Site.Value(Post("AddProcessData", "divId", "divInitialExamine", "CardNo", cardNo, "hidPermissionId", "10", "fristExaminResult", "相关部门处理",
                "div_tHeadDeptmentLs", "护理部;1002", "IsCollaboration", "0", "div_DeptCollaboration", "内科;1003", "txtRequireDate", DateTime.Today.AddDays(7).ToString("yyyy-MM-dd"),
                "txtFirstExaminOption", "请护理部处理", "hidDeptName", "信息科", "hidDeptId", "1001", "hidLoginUserName", "管理员", "UserSysId", "1"), "result"));
            Assert.Equal(4m, State(cardNo));

            // The opinion is sent as the collaborating department, 1003.
            Assert.Equal("ok", Site.Value(Post("AddProcessDataOpnion", "CardNo", cardNo, "txtDeptCollaborationOpnion", "同意护理部意见",
                "hidDeptName", "内科", "hidDeptId", "1003", "hidLoginUserName", "主任甲", "UserSysId", "1"), "result"));
            JArray collaboration = Site.Rows(Post("SelectDeptCollaboration", "cardNo", cardNo), "DeptCollaborationm");
            // Expects exactly two rows in this order: first the assignment row, whose
            // IS_COLLABORATION is "0", then the opinion row, whose CARD_TYPE is 58.
            Assert.Equal(new[] { "0", "58" }, collaboration.Select(r => (string)r["IS_COLLABORATION"] == "0" ? "0" : (string)r["CARD_TYPE"]).ToArray());
            Assert.Equal("同意护理部意见", (string)collaboration[1]["TXT_DEPTCOLLABORATION_OPNION"]);
            // The opinion row carries the head department chosen at assignment.
            Assert.Equal("1002", (string)collaboration[1]["HEAD_PROCESSE_DEPTMENT_ID"]);
            //没有分配相关部门的卡片不能填协作意见
            Assert.Equal("notok", Site.Value(Post("AddProcessDataOpnion", "CardNo", AddCard("ME", 22), "txtDeptCollaborationOpnion", "x"), "result"));

            //最后一条处理记录是分配，不是协作意见
            JArray last = Site.Rows(Post("FindLastData", "cardNo", cardNo), "LastData");
            // Single also checks that exactly one row comes back.
            Assert.Equal("相关部门处理", (string)last.Single()["FIRST_TRIAL_RESULT"]);

            //改为通过并完成：卡片状态随之改变，相关部门清空
            Assert.Equal("ok", Site.Value(Post("UpdateProcessData", "CardState", "2", "CARD_NO", cardNo, "fristExaminResult", "通过并完成",
                "FirstExaminOption", "直接完成", "div_DutyDeptment", "内科;1003"), "result"));
            // The request gives CardState 2, the state the card was added with, although the card
            // now sits at 4. Rewriting the step to "通过并完成" leaves the card at 3.
            Assert.Equal(3m, State(cardNo));
            last = Site.Rows(Post("FindLastData", "cardNo", cardNo), "LastData");
            Assert.Equal("通过并完成", (string)last.Single()["FIRST_TRIAL_RESULT"]);
            Assert.Equal("3", (string)last.Single()["NEXT_STEP_STATE"]);
            // The head department of the rewritten row is cleared to an empty string. The duty
            // department comes from "内科;1003".
            Assert.Equal("", (string)last.Single()["HEAD_PROCESSE_DEPTMENT_ID"]);
            Assert.Equal("1003", (string)last.Single()["DUTY_DEPTMENT_ID"]);
            // An update for a card number that does not exist is refused.
            Assert.Equal("notok", Site.Value(Post("UpdateProcessData", "CardState", "2", "CARD_NO", "ME-NONE", "fristExaminResult", "非不良事件关闭"), "result"));

            // Names and ids are sent as separate arrays. The change is checked on the rewritten
            // log row.
            Assert.Equal("ok", Site.Value(Post("UpdateDutyDeptMentByCardNo", "actionCustomerCardNo", cardNo, "dept_name_array", "护理部", "dept_id_array", "1002"), "result"));
            Assert.Equal("1002", Sql("SELECT DUTY_DEPTMENT_ID FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + cardNo + "' AND FIRST_TRIAL_RESULT = '通过并完成'"));
            Assert.Equal("notok", Site.Value(Post("UpdateDutyDeptMentByCardNo", "actionCustomerCardNo", "ME-NONE", "dept_name_array", "护理部", "dept_id_array", "1002"), "result"));
        }

        #endregion

        #region 查询统计

        /// <summary>
        /// The reply's list field is itself JSON text, so it is parsed again. The named column of
        /// each row is returned as a string, and callers also use it for TYPE_NAME and DEPT_ID.
        /// </summary>
        private static string[] CardNos(string reply, string column)
        {
            return JArray.Parse(Site.Value(reply, "list")).Select(r => (string)r[column]).ToArray();
        }

        /// <summary>
        /// Yesterday to today in yyyy-MM-dd, so cards made during the test fall inside the range.
        /// Both values are fixed once when the class is first used.
        /// </summary>
        private static readonly string Begin = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        private static readonly string End = DateTime.Today.ToString("yyyy-MM-dd");

        [Fact]
        public void StageQueryFindsMedicalAndPublicCardsByPermission()
        {
            string medical = AddCard("ME", 22);
            string admin = AddCard("AL", 22);
            // CardNoToQuery is today's yyyyMMdd, the date part that card numbers carry, so both
            // new cards match it.
            string[] byAdmin = CardNos(Post("QueryData", "hidPermissionId", "10", "CardState", "22", "text_begin_date", Begin, "text_end_date", End,
                "ReportDeptListId", "1003", "IsDedEvent", "1", "CardNoToQuery", Today()), "CARD_NO");
            Assert.Contains(medical, byAdmin);
            Assert.Contains(admin, byAdmin);
            //报卡人（服务器上的登录用户）只看到自己上报的
            query = Site.SignInAs(user, "0", "D" + user);
            // The reporter owns both cards, but EventTypeKind 1 keeps only the medical card and
            // drops the AL card.
            Assert.Equal(new[] { medical }, CardNos(Post("QueryData", "hidPermissionId", "0", "LoginUserSysId", user, "EventTypeKind", "1"), "CARD_NO"));
            // Both cards are still at 22, so a filter on state 5 finds nothing.
            Assert.Empty(CardNos(Post("QueryData", "hidPermissionId", "0", "LoginUserSysId", user, "CardState", "5"), "CARD_NO"));
            //没有查询权限的什么也查不到，请求里写的权限不算
            query = Site.SignInAs("X" + user, "4", "D" + user);
            // Even permission 10 in the request and an exact card number return nothing for this
            // login.
            Assert.Empty(CardNos(Post("QueryData", "hidPermissionId", "10", "CardNoToQuery", medical), "CARD_NO"));
        }

        [Fact]
        public void StageQueryFiltersByPatientAge()
        {
            //带“岁”的取其数，带“月”的为0岁，没有年龄的按10000岁
            string[] cards = new[] { "47", "45岁", "3月", "" }.Select(age =>
            {
                // Each age goes on its own medical card in state 22.
                MEDICAL_ADVERSE_EVENT card = NewMedical(22, "1003", 1, 1);
                card.PAT_AGE = age;
                return AddMedical(card);
            }).ToArray();
            query = Site.SignInAs(user, "0", "D" + user);
            // The last field name, select_pat_age, takes its value from the operator appended
            // after it.
            string[] mine = { "hidPermissionId", "0", "LoginUserSysId", user, "select_pat_age" };
            // For "> 40": 47 gives 47, "45岁" gives 45, "3月" gives 0 and "" gives 10000, so cards
            // 0, 1 and 3 match. Both sides are sorted because the reply's order is not checked.
            Assert.Equal(new[] { cards[0], cards[1], cards[3] }.OrderBy(c => c), CardNos(Post("QueryData", mine.Concat(new[] { ">", "pat_age_num", "40" }).ToArray()), "CARD_NO").OrderBy(c => c));
            // For "< 10", only "3月", counted as 0, matches.
            Assert.Equal(new[] { cards[2] }, CardNos(Post("QueryData", mine.Concat(new[] { "<", "pat_age_num", "10" }).ToArray()), "CARD_NO"));
        }

        private static string Today()
        {
            // The same yyyyMMdd form that SerialNo puts into card numbers.
            return DateTime.Now.ToString("yyyyMMdd");
        }

        [Fact]
        public void MonitoringListsCountWarnQualifyAndFindSilentDepartments()
        {
            // A fresh event type named after dept, so the warning row for this test can be found
            // by TYPE_NAME.
            decimal eventType = Convert.ToDecimal(Sql("INSERT INTO EVENT_TYPE_DICT (TYPE_NAME, CARD_TYPE_ID) VALUES ('" + dept + "', 1) RETURNING TYPE_ID"));
            // A department with a random 12-character id and no cards yet. It is used to check the
            // no-report list.
            string silentDept = Convert.ToString(Sql("INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, DEPT_CLASS_ID) VALUES ('" + Guid.NewGuid().ToString("N").Substring(0, 12) + "', '" + dept + "', '1', 2) RETURNING DEPTID"));
            string[] dates = { "text_begin_date", Begin, "text_end_date", End };

            AddMedical(NewMedical(22, "1003", eventType, 1));
            string returned = AddMedical(NewMedical(22, "1003", eventType, 1));
            //页面未选事件类型时存0
            string unclear = AddMedical(NewMedical(22, "1003", 0, 1));
            // One of the two typed cards is sent back, so it counts as changed in the qualified
            // list below.
            Assert.Equal("ok", Review(returned, "退回修改"));

            JToken warning = JArray.Parse(Site.Value(Post("WarningList", dates.Concat(new[] { "EventType", "医疗医技不良", "EventHappendNum", "2" }).ToArray()), "list"))
                .Single(r => (string)r["TYPE_NAME"] == dept);
            // HAPPEN_NUM is 2: the two cards of the new type, whether returned or not. The unclear
            // card has type 0 and is not counted.
            Assert.Equal(2, (int)warning["HAPPEN_NUM"]);
            // A threshold of 3 is above the count of 2, so the type is not listed.
            Assert.DoesNotContain(dept, CardNos(Post("WarningList", dates.Concat(new[] { "EventType", "医疗医技不良", "EventHappendNum", "3" }).ToArray()), "TYPE_NAME"));

            query = Site.SignInAs(user, "0", "D" + user);
            string[] mine = { "EventType", "医疗医技不良", "permissionId", "0", "reportUserSysId", user };
            // isAlter 1 lists only the returned card. isAlter 0 lists the other two of the
            // reporter's three cards.
            Assert.Equal(new[] { returned }, CardNos(Post("IsQualifiedList", dates.Concat(mine).Concat(new[] { "isAlter", "1" }).ToArray()), "CARD_NO"));
            Assert.Equal(2, CardNos(Post("IsQualifiedList", dates.Concat(mine).Concat(new[] { "isAlter", "0" }).ToArray()), "CARD_NO").Length);
            // EventClass 0 picks out the card saved with event type 0.
            Assert.Equal(new[] { unclear }, CardNos(Post("EventIndeterminary", dates.Concat(mine).Concat(new[] { "EventClass", "0" }).ToArray()), "CARD_NO"));
            // Except removes the unclear card, so whether the class-1 list includes it does not
            // matter; the two typed cards must be there.
            Assert.Equal(2, CardNos(Post("EventIndeterminary", dates.Concat(mine).Concat(new[] { "EventClass", "1" }).ToArray()), "CARD_NO").Except(new[] { unclear }).Count());

            // The new department has reported nothing yet, so it is listed. It drops out after one
            // card is reported from it.
            Assert.Contains(silentDept, CardNos(Post("NoReportDept", dates.Concat(new[] { "EventType", "医疗医技不良" }).ToArray()), "DEPT_ID"));
            AddMedical(NewMedical(22, silentDept, eventType, 1));
            Assert.DoesNotContain(silentDept, CardNos(Post("NoReportDept", dates.Concat(new[] { "EventType", "医疗医技不良" }).ToArray()), "DEPT_ID"));

            JArray reported = JArray.Parse(Site.Value(Post("SelectDate", dates.Concat(new[] { "eventType", "医疗医技", "DeptName", dept }).ToArray()), "list"));
            // Order matters here. Department 1003 has 3 cards (two typed and the unclear one), and
            // the new department has the 1 card added just above.
            Assert.Equal(new[] { "1003:3", silentDept + ":1" }, reported.Select(r => (string)r["REPORT_DEPT_ID"] + ":" + (string)r["REPORT_NUM"]).ToArray());
        }

        #endregion

        #region 作废、典型案例、跟踪

        [Fact]
        public void InvalidCardsAreCancelledByType()
        {
            string medical = AddCard("ME", 22);
            string admin = AddCard("AL", 22);
            // One post can cancel cards of different types, listed with commas. Each card's
            // CANCEL_DATA becomes 1.
            Assert.Equal("ok", Site.Value(Post("DeleteInvalidFectiousDataById", "cancel_data_id", medical + "," + admin), "result"));
            Assert.Equal(1m, Sql("SELECT CANCEL_DATA FROM MEDICAL_ADVERSE_EVENT WHERE CARD_NO = '" + medical + "'"));
            Assert.Equal(1m, Sql("SELECT CANCEL_DATA FROM ADMIN_ADVERSE_EVENT WHERE CARD_NO = '" + admin + "'"));
            //药物不良反应、器械、输血、感染卡片各自作废；有一类没有作废即为 notok
            string[] others = { AddCard("DE", 22), AddCard("SM", 22), AddCard("TF", 22), AddCard("HI", 22) };
            Assert.Equal("ok", Site.Value(Post("DeleteInvalidFectiousDataById", "cancel_data_id", string.Join(",", others)), "result"));
            // The Cards key is taken from the first two characters, which works for the DE, SM, TF
            // and HI prefixes used here.
            Assert.All(others, c => Assert.Equal(1m, Sql("SELECT CANCEL_DATA FROM " + Cards[c.Substring(0, 2)][0] + " WHERE " + Cards[c.Substring(0, 2)][1] + " = '" + c + "'")));
            // One number that matches no card is enough for the whole post to answer notok.
            Assert.Equal("notok", Site.Value(Post("DeleteInvalidFectiousDataById", "cancel_data_id", medical + ",DE000"), "result"));
            //只作废以上几类卡片
            string fall = AddCard("FEN", 22);
            // A fall card is refused, and its CANCEL_DATA stays 0.
            Assert.Equal("notok", Site.Value(Post("DeleteInvalidFectiousDataById", "cancel_data_id", fall), "result"));
            Assert.Equal(0m, Sql("SELECT CANCEL_DATA FROM FALL_EVENT_NEW WHERE CARD_NO = '" + fall + "'"));
        }

        [Fact]
        public void ClassicCasesAndTrackedEventsAreMarkedListedAndCancelled()
        {
            string cardNo = AddCard("ME", 22);
            // Both marking calls answer "ok," followed by the card number.
            Assert.Equal("ok," + cardNo, Site.Value(Post("UpdateClassicCases", "id", cardNo, "flag", "1", "CardTypeName", "医疗"), "result"));
            Assert.Equal("ok," + cardNo, Site.Value(Post("UpdateTrackEvent", "id", cardNo, "flag", "1"), "result"));
            string[] classic = CardNos(Post("GetClassicCasesList", "TrackEvent", "1", "dept_name", dept, "card_type", "ME", "text_begin_date", Begin, "text_end_date", End), "CARD_NO");
            Assert.Equal(new[] { cardNo }, classic);
            // The card is listed under TrackEvent 0 as well as 1, even with only the department
            // filter.
            Assert.Equal(new[] { cardNo }, CardNos(Post("GetClassicCasesList", "TrackEvent", "0", "dept_name", dept), "CARD_NO"));
            // The first discussion record holds the opinion text for a processing form sent to the
            // functional departments for initial review.
            Assert.Equal("提交不良事件处理单，请相关职能科室初审", (string)Site.Rows(Post("GetClassicCasesDiscussTheRecordList", "cardNo", cardNo, "cardType", "ME"), "list")[0]["PROCESSE_OPINION"]);

            // Cancelling answers "ok," with nothing after the comma. The card then leaves the
            // TrackEvent 1 list but stays in the TrackEvent 0 list.
            Assert.Equal("ok,", Site.Value(Post("CancelClassic", "id", cardNo, "cardType", "ME"), "result"));
            Assert.Empty(CardNos(Post("GetClassicCasesList", "TrackEvent", "1", "dept_name", dept), "CARD_NO"));
            // A second cancel of the same card is refused.
            Assert.Equal("notok", Site.Value(Post("CancelClassic", "id", cardNo, "cardType", "ME"), "result"));
            Assert.Equal(new[] { cardNo }, CardNos(Post("GetClassicCasesList", "TrackEvent", "0", "dept_name", dept), "CARD_NO"));
        }

        #endregion

        #region 消息

        [Fact]
        public void DispatchMessagesReachTheDepartmentAndCanBeCancelled()
        {
            // Unique content, so messages from this test can be told apart from other rows.
            string content = "消息" + Guid.NewGuid().ToString("N");
            // Receiver names and ids are comma lists matched by position: 信息科 with 1001, 内科 with
            // 1003.
            string result = Site.Value(Post("SendMessageToZyares", "SendDeptName", dept, "SendDeptId", "1002", "Sender", "调度员", "SenderCode", "D01",
                "ReceiveDeptName", "信息科,内科", "ReceiveDeptId", "1001,1003", "MessageContent", content), "result");
            Assert.StartsWith("ok,MS", result);
            // Drops the "ok," prefix and leaves the message number, which begins with MS.
            string messageNo = result.Substring(3);

            // One record per receiving department, in the order 1001 then 1003.
            Assert.Equal(new[] { "1001", "1003" }, Site.Rows(Post("selectMessageRecord", "messageNo", messageNo), "list")
                .Where(r => (string)r["MESSAGE_CONTENT"] == content).Select(r => (string)r["RECEIVE_DEPT_ID"]).ToArray());
            //管理员在信息科
            Assert.Contains(content, Site.Rows(Post("GetMyPendingMessage", "UserCode", "admin"), "list").Select(r => (string)r["MESSAGE_CONTENT"]));
            // DeptName is sent already wrapped in single quotes. Two rows are expected, one per
            // receiver.
            Assert.Equal(2, JArray.Parse(Site.Value(Post("SearchMessageList", "text_begin_date", Begin, "text_end_date", End, "DeptName", "'" + dept + "'"), "list")).Count);

            Assert.Equal("ok", Site.Value(Post("CancelMessageData", "str_cardNo", messageNo), "result"));
            // After the cancel, nothing is found even without a date range. Cancelling again is
            // refused.
            Assert.Empty(JArray.Parse(Site.Value(Post("SearchMessageList", "DeptName", "'" + dept + "'"), "list")));
            Assert.Equal("notok", Site.Value(Post("CancelMessageData", "str_cardNo", messageNo), "result"));

            // The count and countb values are passed as they stand. The message is meant for 内科.
            Assert.Equal("ok", Site.Value(Post("SendMessageDocOrNurse", "deptName", "内科", "count", "3", "countb", "5", "MessageContent", content,
                "hidLoginUserDeptId", "1001", "hidLoginUserSysId", "1"), "result"));
            // The LIKE pattern only fixes the end of the text, so the stored content may carry a
            // prefix. Exactly one row must go to department 1003.
            Assert.Equal(1L, Sql("SELECT count(*) FROM MESSAGE_RECORD WHERE MESSAGE_CONTENT LIKE '%" + content + "' AND DEPT_ID = '1003'"));
        }

        #endregion

        [Fact]
        public void ProcessDataPageGivesTheLogAndTheCardAdapters()
        {
            string medical = AddCard("ME", 22);
            string admin = AddCard("AL", 22);
            // After one review the medical card has two log rows to read back.
            Assert.Equal("ok", Review(medical, "通过并提交"));

            // This page returns its data as JSON text in the result field.
            JArray log = JArray.Parse(Site.Value(Site.Post("GetProcessDataAjax.aspx", "GetProcessDataByCardNo", query, "CARD_NO", medical), "result"));
            // The first row has NEXT_STEP_STATE 0 and the review row has 5, in that order.
            Assert.Equal(new[] { 0m, 5m }, log.Select(r => (decimal)r["NEXT_STEP_STATE"]).ToArray());
            Assert.Equal("通过并提交", (string)log[1]["FIRST_TRIAL_RESULT"]);
            // Each adapter call returns the card object for the number it was given.
            Assert.Equal(medical, (string)JObject.Parse(Site.Value(Site.Post("GetProcessDataAjax.aspx", "GetAdapterMedicalAdverseEventModel", query, "CARD_NO", medical), "result"))["CARD_NO"]);
            Assert.Equal(admin, (string)JObject.Parse(Site.Value(Site.Post("GetProcessDataAjax.aspx", "GetAdapterAdminAdverseEvent", query, "CARD_NO", admin), "result"))["CARD_NO"]);
            // For CardState 2, the page sends back an empty string.
            Assert.Equal("", Site.Value(Site.Post("GetProcessDataAjax.aspx", "SentContentByCardState", query, "CardState", "2"), "result"));
        }
    }
}
