/*
 * Integration tests for the admin/logistics, drug reaction, device, complaint and outpatient
 * report cards, run against the database that the static constructor configures. Builder methods
 * make unsaved models, and the Add helpers save them through a BLL given a Transfer, call
 * ExecuteAll on that Transfer and return the card number; Opinion then reads the submission log
 * back. The drug, complaint and outpatient BLLs are reached only by reflection, so Bll creates
 * them by type name and Call invokes methods by name and parameter count. The tests check number
 * prefixes, which starting states write a log, read-back and print data, and that a state change
 * needs the card to be in the stated old state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Model;
using Xunit;
using ZYBLL.ALogisticsAdverse;
using ZYBLL.ProcessPage;
using ZYBLL.PublicClass;
using ZYBLL.SusMedInsBadEvt;
using ZYModel.ZYAERS;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 行政后勤/治安/其他（AL、PS、OE）、药物不良反应（DE）、可疑医疗器械（SM）、投诉（CPE）、门诊不良事件（OPB）报告卡：
    /// 新增、按卡号查询、查询、修改、状态、作废，以及统计、讨论记录、字典、未报告病人、查询列设置
    /// </summary>
    public class Cards1Tests
    {
        /// <summary>
        /// Sets the data layer's connection string once, before the first instance of the class
        /// exists, so every test in the class uses the database that Site.ConnectionString names.
        /// </summary>
        static Cards1Tests()
        {
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// Session context handed to each BLL: hospital 1, department 1003, user 1. The cards
        /// themselves carry the per-test user and department below, and department id 1003 is the
        /// value the process page test reads back.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };

        //每个测试用自己的上报人和科室名，查询与统计只看到本测试的卡片
        private readonly string user = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Each value keeps the first 12 of the 32 hex digits of a new Guid. Because these are
        /// instance fields and xUnit creates a fresh instance for every test, no two tests share
        /// them.
        /// </summary>
        private readonly string dept = "科" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// The yyyyMMdd text that every card number carries after its prefix. It is computed once,
        /// when the class is first used.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// CARD_TYPE 0 selects the submission entry of the log. The tests treat a null result as
        /// meaning no log row was written, which is what they expect for cards saved in state 10.
        /// </summary>
        private static object Opinion(string cardNo)
        {
            return Site.Sql("SELECT PROCESSE_OPINION FROM DATA_PROCESSING_LOG WHERE CARD_TYPE = 0 AND CARD_NO = '" + cardNo + "'");
        }

        /// <summary>
        /// Collects one column of every row in the first table as strings, in row order; an empty
        /// table gives an empty array.
        /// </summary>
        private static string[] CardNos(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        //DrugBadActionBLL、ComPlaintEventBll、OutPatientBadEventBll 只在程序集内可见，经反射创建、调用
        private static object Bll(string type, params object[] args)
        {
            // Passing true to GetType makes a mistyped name throw instead of returning null.
            // Activator picks the public constructor that matches args, so (transfer, data) and
            // (data) select different constructors.
            return Activator.CreateInstance(typeof(ALogisticsAdverseBLL).Assembly.GetType(type, true), args);
        }

        private static object Call(object bll, string method, params object[] args)
        {
            try
            {
                // Matches on name and parameter count only, public or not. Single throws when no
                // method or more than one overload has that count, so overloads that differ only
                // by parameter type cannot be called through here.
                return bll.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(bll, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the invoked method's own exception so an assertion failure or database
                // error shows as itself instead of the reflection wrapper.
                throw e.InnerException;
            }
        }

        #region 行政后勤、治安、其他

        /// <summary>
        /// For this card kind the state lives in CARD_TYPE, which the later tests read back as the
        /// card's state. HAPPEN_DATE is 30 hours before REPORT_DATE, and passing no persons gives
        /// an empty EVENT_PERSONS list.
        /// </summary>
        private ADMIN_ADVERSE_EVENT NewAdmin(decimal state, string patName, params MEDICAL_ADVERSE_EVENT_PERSON[] persons)
        {
            //卡号同页面 SubmitData：前缀 + 日期 + 流水号表 3 的序号
            DateTime now = DateTime.Now;
            return new ADMIN_ADVERSE_EVENT
            {
                AUTO_ID = Convert.ToDecimal(new ALogisticsAdverseBLL(data).GetMaxIdentityKey()), ADVERSE_EVENT_TYPE = 3, CARD_NAME = "行政后勤", CARD_TYPE = state,
                CARD_NO = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.行政后勤) + now.ToString("yyyyMMdd") + ZYAERSPubClass.GetSerialNumberByAutoId(now.ToString("yyyy-MM-dd"), "3"),
                PAT_NAME = patName, PAT_IN_HOS_CODE = "Z001", ALOGISTICS_EVENT_TYPE = "1", HAPPEN_DATE = now.AddHours(-30), REPORT_DATE = now,
                REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, USER_SYS_ID = user, REPORTER = "职工甲", EVENT_PERSONS = persons.ToList()
            };
        }

        /// <summary>
        /// Saving takes two steps, the BLL call on the Transfer and then ExecuteAll, and both must
        /// succeed. The card number was already set by NewAdmin, so it is returned from the model.
        /// </summary>
        private string AddAdmin(ADMIN_ADVERSE_EVENT model)
        {
            Transfer transfer = new Transfer();
            Assert.True(new ALogisticsAdverseBLL(transfer, data).AddAlogAndChildData(model, "", ""));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_NO;
        }

        [Fact]
        public void LogisticsCardsAreSavedWithTheirPersonsAndLoggedWhenSubmitted()
        {
            // State 22 is expected to write the request for first review by the functional
            // departments; state 10 means saved only and writes no log.
            string first = AddAdmin(NewAdmin(22, "张三", new MEDICAL_ADVERSE_EVENT_PERSON { PERSON_NAME = "王师傅", PERSON_DEPT_NAME = "总务科" }));
            string second = AddAdmin(NewAdmin(10, "李四"));
            Assert.StartsWith("AL" + Today, first);
            Assert.NotEqual(first, second);
            Assert.Equal("提交不良事件处理单，请相关职能科室初审", Opinion(first));
            Assert.Null(Opinion(second));

            ALogisticsAdverseBLL bll = new ALogisticsAdverseBLL(data);
            // GetList shows the model's PAT_IN_HOS_CODE under PAT_IN_HOS_ID and USER_SYS_ID under
            // REPORT_USER_SYS_ID; the "all" argument is passed through as the page passes it.
            DataRow row = bll.GetList(" AND A.CARD_NO='" + first + "'", "all").Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal(user, row["REPORT_USER_SYS_ID"]);
            Assert.Equal("Z001", row["PAT_IN_HOS_ID"]);
            ADMIN_ADVERSE_EVENT_ADAPTER card = bll.GetAdapterAdminAdverseEvent(first);
            Assert.Equal(22m, card.CARD_TYPE);
            Assert.Equal("王师傅", card.EVENT_PERSONS.Single().PERSON_NAME);
            // A number that matches no card gives null rather than throwing.
            Assert.Null(bll.GetAdapterAdminAdverseEvent("AL-NONE"));
            // The print data names its tables after the card table and the persons table, so rows
            // are looked up by name rather than by index.
            DataSet print = bll.PrintALogisticsAdverseEventCardByNo(first);
            Assert.Equal("张三", print.Tables["ADMIN_ADVERSE_EVENT"].Rows[0]["PAT_NAME"]);
            Assert.Equal("总务科", print.Tables["MEDICAL_ADVERSE_EVENT_PERSON"].Rows[0]["PERSON_DEPT_NAME"]);
        }


        #endregion

        #region 药物不良反应

        /// <summary>
        /// Namespace-qualified name passed to Bll, because the type cannot be named in this
        /// assembly.
        /// </summary>
        private const string DrugBll = "ZYBLL.DrugBadAction.DrugBadActionBLL";

        private static DRUG_BAD_ACTION_USED_DRUG Drug(string type, string name)
        {
            return new DRUG_BAD_ACTION_USED_DRUG { USED_DRUG_TYPE = type, GENERIC_NAME = name, TRADE_NAME = name + "片", USAGE_AND_MEASUREMENT = "一日三次" };
        }

        /// <summary>
        /// Drug cards keep their state in EXAMINE_VERIFY_RESULT. CARD_ID is left unset because
        /// SaveData fills it, and patCode goes into both patient code fields so that the lookup by
        /// patient can find the card.
        /// </summary>
        private DRUG_BAD_ACTION NewDrugCard(decimal state, string patName, string patCode)
        {
            return new DRUG_BAD_ACTION
            {
                EXAMINE_VERIFY_RESULT = state, PAT_NAME = patName, SEX_NAME = "男", AGE = "45", PAT_IN_HOS_CODE = patCode, PAT_IN_HOS_ID = patCode, INOROUT_PAT = "1",
                DEPT_ID = "1003", DEPT_NAME = dept, USER_SYS_ID = user, REPORTER_NAME = "医师甲", REPORT_DATE = DateTime.Now, DRUG_BAD_ACTION_NAME = "皮疹",
                SUSPECTED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG> { Drug("怀疑药品", "阿莫西林") },
                COMBINED_DRUG_LIST = new List<DRUG_BAD_ACTION_USED_DRUG> { Drug("并用药品", "维生素C") }
            };
        }

        /// <summary>
        /// Follows the same two-step save as AddAdmin, but through reflection with the (Transfer,
        /// HISDataObj) constructor; the CARD_ID returned is the one SaveData assigned.
        /// </summary>
        private string AddDrugCard(DRUG_BAD_ACTION model)
        {
            Transfer transfer = new Transfer();
            Assert.True((bool)Call(Bll(DrugBll, transfer, data), "SaveData", model));
            Assert.True(transfer.ExecuteAll());
            return model.CARD_ID;
        }

        [Fact]
        public void DrugCardsGetDeNumbersTheirDrugsAndAProcessLog()
        {
            string patCode = "D" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string first = AddDrugCard(NewDrugCard(22, "张三", patCode));
            DRUG_BAD_ACTION later = NewDrugCard(43, "张三", patCode);
            // The later report date separates the two cards for the same patient;
            // GetCardIdByPatInHosId must return this second one.
            later.REPORT_DATE = DateTime.Now.AddMinutes(1);
            string second = AddDrugCard(later);
            //卡号前缀 DE：流程页按前缀找到本类卡片
            Assert.StartsWith("DE" + Today, first);
            Assert.NotEqual(first, second);
            Assert.Equal("提交不良事件处理单，请相关职能科室初审", Opinion(first));
            // Starting state 43 asks the department head or head nurse to review, whereas 22 asks
            // the functional departments.
            Assert.Equal("提交不良事件处理单，请科主任/护士长审核", Opinion(second));

            object bll = Bll(DrugBll, data);
            DataRow row = ((DataSet)Call(bll, "GetCardDataByCardId", first)).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal(dept, row["DEPT_NAME"]);
            Assert.Equal(first, row["CARD_NO"]);
            // The child rows come back with the suspected drug first, then the combined one, each
            // formatted as type:generic name.
            Assert.Equal(new[] { "怀疑药品:阿莫西林", "并用药品:维生素C" },
                ((DataSet)Call(bll, "GetDrugBadActionChildData", first)).Tables[0].Rows.Cast<DataRow>().Select(r => r["USED_DRUG_TYPE"] + ":" + r["GENERIC_NAME"]).ToArray());
            Assert.Equal(second, Call(bll, "GetCardIdByPatInHosId", patCode));
            // A patient with no card gives an empty string, not null.
            Assert.Equal("", Call(bll, "GetCardIdByPatInHosId", "NONE"));
            // One suspected drug plus one combined drug makes 2 rows in the print table.
            Assert.Equal(2, ((DataSet)Call(bll, "Print", first)).Tables["DRUG_BAD_ACTION_USED_DRUG"].Rows.Count);
        }

        [Fact]
        public void DrugStateChangesOnlyFromTheGivenOldState()
        {
            string cardNo = AddDrugCard(NewDrugCard(10, "张三", "D1"));
            object bll = Bll(DrugBll, data);
            // The card is at 10, so old state 2 fails, 10 moves it to 2, and a null old state
            // skips the check and sets 6. An unknown card returns false.
            Assert.False((bool)Call(bll, "UpdateCardState", cardNo, (decimal?)2, 22m, "", ""));
            Assert.True((bool)Call(bll, "UpdateCardState", cardNo, (decimal?)10, 2m, "", ""));
            Assert.True((bool)Call(bll, "UpdateCardState", cardNo, null, 6m, "", ""));
            Assert.Equal(6m, ((DataSet)Call(bll, "GetCardDataByCardId", cardNo)).Tables[0].Rows[0]["EXAMINE_VERIFY_RESULT"]);
            Assert.False((bool)Call(bll, "UpdateCardState", "DE-NONE", null, 6m, "", ""));
        }


        #endregion

        #region 可疑医疗器械

        /// <summary>
        /// Device cards keep their number in CARD_ID, which is set here, and their state in
        /// EXAMINE_VERIFY_RESULT.
        /// </summary>
        private SUS_MED_INS_BAD_EVT NewDevice(decimal state, string patName)
        {
            //卡号同页面 GetCardId("8")
            DateTime now = DateTime.Now;
            return new SUS_MED_INS_BAD_EVT
            {
                CARD_ID = ZYAERSPubClass.GetGetReportNameType(ReportCardNameType.SM) + now.ToString("yyyyMMdd") + ZYAERSPubClass.GetSerialNumberByAutoId(now.ToString("yyyy-MM-dd"), "8"),
                EXAMINE_VERIFY_RESULT = state, PAT_NAME = patName, PAT_IN_HOS_CODE = "Z001", PRODUCT_NAME = "输液泵", EVENT_HAPPEN_DATE = now.AddHours(-1), REPORT_DATE = now,
                REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORTER_USER_ID = user, REPORTER = "护士甲", REPORTER_AUTOGRAPH = "护士甲"
            };
        }

        /// <summary>
        /// This BLL is built without a Transfer, and only SaveData's result is asserted, with no
        /// ExecuteAll.
        /// </summary>
        private string AddDevice(SUS_MED_INS_BAD_EVT model)
        {
            Assert.True(new SusMedInsBadEvtBLL(data).SaveData(model));
            return model.CARD_ID;
        }


        #endregion

        #region 投诉、门诊不良事件

        private const string ComplaintBll = "ZYBLL.ComplaintEvent.ComPlaintEventBll";
        private const string OutPatientBll = "ZYBLL.OutPatientBadEvent.OutPatientBadEventBll";

        /// <summary>
        /// The state goes in REPORT_CARD_STATE, and CARD_NO is left for SaveData to assign; the
        /// outpatient builder below follows the same pattern.
        /// </summary>
        private COMPLAINT_EVENT NewComplaint(decimal state, string patName)
        {
            return new COMPLAINT_EVENT
            {
                REPORT_CARD_STATE = state, PAT_NAME = patName, PAT_IN_HOS_ID = "Z001", PAT_DEPT_ID = "1003", PAT_DEPT_NAME = dept, EVENT_DATE = DateTime.Now.AddHours(-1),
                EVENT_TYPE = "服务态度", REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "护士甲"
            };
        }

        private OUT_PATIENT_BADEVENT NewOutPatient(decimal state, string patName)
        {
            return new OUT_PATIENT_BADEVENT
            {
                REPORT_CARD_STATE = state, PAT_NAME = patName, PAT_IN_HOS_ID = "M001", PAT_DEPT_ID = "1003", PAT_DEPT_NAME = dept, EVENT_DATE = DateTime.Now.AddHours(-1),
                EVENT_GRATE = 2, REPORT_DATE = DateTime.Now, REPORT_DEPT_ID = "1003", REPORT_DEPT_NAME = dept, REPORT_USER_SYS_ID = user, REPORTER = "医师甲"
            };
        }

        private string Add(string type, object model)
        {
            Transfer transfer = new Transfer();
            Assert.True((bool)Call(Bll(type, transfer, data), "SaveData", model));
            Assert.True(transfer.ExecuteAll());
            // Reads CARD_NO by reflection, so the model type needs a public string property of
            // that name; otherwise GetProperty gives null and the read throws.
            return (string)model.GetType().GetProperty("CARD_NO").GetValue(model, null);
        }

        [Fact]
        public void ComplaintAndOutPatientCardsGetNumbersAndAProcessLogUnlessOnlySaved()
        {
            string complaint = Add(ComplaintBll, NewComplaint(43, "张三"));
            string savedComplaint = Add(ComplaintBll, NewComplaint(10, "李四"));
            string outPatient = Add(OutPatientBll, NewOutPatient(22, "王五"));
            string savedOutPatient = Add(OutPatientBll, NewOutPatient(10, "赵六"));
            Assert.StartsWith("CPE" + Today, complaint);
            Assert.NotEqual(complaint, savedComplaint);
            Assert.StartsWith("OPB" + Today, outPatient);
            Assert.NotEqual(outPatient, savedOutPatient);
            // As with drug cards, 43 asks the department head or head nurse, 22 the functional
            // departments, and 10 writes nothing.
            Assert.Equal("提交不良事件处理单，请科主任/护士长审核", Opinion(complaint));
            Assert.Null(Opinion(savedComplaint));
            Assert.Equal("提交不良事件处理单，请相关职能科室初审", Opinion(outPatient));
            Assert.Null(Opinion(savedOutPatient));

            DataRow row = ((DataSet)Call(Bll(ComplaintBll, data), "GetReportCardDataByCardNo", complaint)).Tables[0].Rows[0];
            Assert.Equal("张三", row["PAT_NAME"]);
            Assert.Equal(user, row["REPORT_USER_SYS_ID"]);
            row = ((DataSet)Call(Bll(OutPatientBll, data), "GetReportCardDataByCardNo", outPatient)).Tables[0].Rows[0];
            Assert.Equal("王五", row["PAT_NAME"]);
            // The integer EVENT_GRATE 2 reads back as the decimal 2.
            Assert.Equal(2m, row["EVENT_GRATE"]);
            Assert.Equal("张三", ((DataSet)Call(Bll(ComplaintBll, data), "PrintComplaintEvent", complaint)).Tables[0].Rows[0]["PAT_NAME"]);
        }

        #endregion

        [Fact]
        public void ProcessPageFindsEachCardByItsNumberPrefix()
        {
            string admin = AddAdmin(NewAdmin(22, "张三"));
            string device = AddDevice(NewDevice(22, "张三"));
            string complaint = Add(ComplaintBll, NewComplaint(22, "张三"));
            string outPatient = Add(OutPatientBll, NewOutPatient(22, "张三"));
            string drug = AddDrugCard(NewDrugCard(22, "张三", "D1"));
            ProcessPageBLL process = new ProcessPageBLL(data);

            //流程页读取上报科室、上报人：各类卡片的列名不同
            Assert.Equal(user, process.GetCardDataByCardId(admin, "AL").Tables[0].Rows[0]["USER_SYS_ID"]);
            // The device card's department column is read under the name REPORT_DAPT_ID, as the
            // process page returns it.
            Assert.Equal("1003", process.GetCardDataByCardId(device, "SM").Tables[0].Rows[0]["REPORT_DAPT_ID"]);
            Assert.Equal(user, process.GetCardDataByCardId(complaint, "CPE").Tables[0].Rows[0]["REPORT_USER_SYS_ID"]);
            Assert.Equal(dept, process.GetCardDataByCardId(outPatient, "OPB").Tables[0].Rows[0]["REPORT_DEPT_NAME"]);
            Assert.Equal("1003", process.GetCardDataByCardId(drug, "DE").Tables[0].Rows[0]["DEPT_ID"]);

            //处理后卡片改为下一状态，卡片不在该处理的原状态时不改
            foreach (string cardNo in new[] { admin, device, complaint, outPatient, drug })
            {
                Transfer transfer = new Transfer();
                // The log's CARD_TYPE 22 is the state each card must be in, and NEXT_STEP_STATE 2
                // is the state it moves to.
                DATA_PROCESSING_LOG log = new DATA_PROCESSING_LOG
                {
                    CARD_NO = cardNo, CARD_NAME = "不良事件", CARD_TYPE = 22, NEXT_STEP_STATE = 2, FIRST_TRIAL_RESULT = "通过并提交", PROCESSE_DATE = DateTime.Now,
                    PROCESSE_NAME = "质控员", PROCESSE_USER_ID = "1", PROCESSE_DEPTMENT = "质控科", PROCESSE_DEPTMENT_ID = "1001"
                };
                Assert.True(new ProcessPageBLL(transfer, data).AddProcessDataAndUpdateCard(log));
                Assert.True(transfer.ExecuteAll());
                transfer = new Transfer();
                // The same log applied again must fail because the card is now at 2, not 22. That
                // Transfer is rolled back instead of executed.
                Assert.False(new ProcessPageBLL(transfer, data).AddProcessDataAndUpdateCard(log));
                transfer.RollbackTran();
            }
            // Each kind reports the new state through its own column: CARD_TYPE,
            // EXAMINE_VERIFY_RESULT or REPORT_CARD_STATE.
            Assert.Equal(2m, new ALogisticsAdverseBLL(data).GetAdapterAdminAdverseEvent(admin).CARD_TYPE);
            Assert.Equal(2m, new SusMedInsBadEvtBLL(data).GetCardDataByCardId(device).Tables[0].Rows[0]["EXAMINE_VERIFY_RESULT"]);
            Assert.Equal(2m, ((DataSet)Call(Bll(ComplaintBll, data), "GetReportCardDataByCardNo", complaint)).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
            Assert.Equal(2m, ((DataSet)Call(Bll(OutPatientBll, data), "GetReportCardDataByCardNo", outPatient)).Tables[0].Rows[0]["REPORT_CARD_STATE"]);
            Assert.Equal(2m, ((DataSet)Call(Bll(DrugBll, data), "GetCardDataByCardId", drug)).Tables[0].Rows[0]["EXAMINE_VERIFY_RESULT"]);
        }
    }
}
