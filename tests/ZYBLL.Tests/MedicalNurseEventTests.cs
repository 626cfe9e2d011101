/*
 * Exercises MedicalNurseEventBLL end to end against the site's database. NewCard builds a card
 * with one child row of each kind, Add reports it through a Transfer that is then executed, and
 * Search, GetAdapterMedicalAdverseEventModel and Count read it back. The static constructor sets
 * the data layer's connection string before any BLL runs here. Random patient names keep the rows
 * of one run apart from earlier runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model;
using Xunit;
using ZYBLL.MedicalNurseEvent;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 医护不良事件（ME、MT、NE、MDE、CEE）卡片：MedicalNurseEventBLL 直接调用
    /// </summary>
    public class MedicalNurseEventTests
    {
        /// <summary>
        /// HIS context for every BLL built here: hospital 1, dept 1003, user 1. xUnit creates a new
        /// class instance for each test, so each test gets its own copy.
        /// </summary>
        private readonly HISDataObj hisDataObj = new HISDataObj(DateTime.Now) { HospitalId = "1", DeptId = "1003", UserSysId = "1" };

        static MedicalNurseEventTests()
        {
            // A static constructor runs once, before the first instance, so the connection string
            // is in place before any test builds a BLL.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// pageType and state are passed through unchanged. The tests use state 2 for a submitted
        /// card and 10 for one that is saved but not submitted.
        /// </summary>
        private static MEDICAL_ADVERSE_EVENT NewCard(decimal pageType, decimal state, string patName)
        {
            MEDICAL_ADVERSE_EVENT model = new MEDICAL_ADVERSE_EVENT();
            model.PAGE_TYPE = pageType;
            model.REPORT_CARD_STATE = state;
            model.PAT_NAME = patName;
            model.EVENT_TYPE_PARENT_ID = 1;
            model.REPORT_DATE = DateTime.Now;
            model.REPORT_DEPT_ID = "1003";
            model.REPORT_DEPT_NAME = "内科";
            model.REPORTER = "管理员";
            model.REPORT_USER_SYS_ID = "1";
            model.EVENT_PAT_STATES = new List<MEDICAL_EVENT_PAT_STATE> { new MEDICAL_EVENT_PAT_STATE { PAT_STATE_PARENT_ID = 1, PAT_STATE_CHILD = "11" } };
            model.EVENT_CASES = new List<MEDICAL_EVENT_CASE> { new MEDICAL_EVENT_CASE { EVENT_CASE_PARENT_ID = 1, EVENT_CASE_CHILD = "11,12" } };
            model.EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON> { new MEDICAL_ADVERSE_EVENT_PERSON { PERSON_NAME = "张三", NRSELEVENT = "N2" } };
            model.TRACK_RECORD = new List<NURSE_TRACK_REMARK>();
            // A related drug is attached to every card, so the first test can assert that none is
            // stored for page types 1 and 2.
            model.GET_ERROR_DRUGS_LIST = new List<ERROR_RELATED_DRUGS> { new ERROR_RELATED_DRUGS { GENERIC_NAME = "阿莫西林" } };
            return model;
        }

        /// <summary>
        /// 像页面一样在一个事务中上报
        /// </summary>
        private MEDICAL_ADVERSE_EVENT Add(decimal pageType, decimal state)
        {
            // An 8-character hex suffix keeps patient names unique across repeated runs against
            // the same database.
            MEDICAL_ADVERSE_EVENT model = NewCard(pageType, state, "病人" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Transfer transfer = new Transfer();
            // Callers read model.CARD_NO after this returns, so they depend on the add having
            // written the card number back onto the model.
            Assert.True(new MedicalNurseEventBLL(transfer, hisDataObj).AddMedicalAdverseEventDataAndChildDatas(model, "", ""));
            Assert.True(transfer.ExecuteAll());
            return model;
        }

        private DataRow[] Search(params string[] cardNos)
        {
            // Quotes and joins the card numbers. For example, ("ME1","NE2") becomes 'ME1','NE2'
            // inside the IN list.
            string list = string.Join(",", cardNos.Select(c => "'" + c + "'"));
            // The fragment is appended to the BLL's own query, where the card table has alias M.
            // Descending CARD_ID puts the most recently added card first.
            return new MedicalNurseEventBLL(hisDataObj).SearchMedicalAdverseEventData(" AND M.CARD_NO IN (" + list + ") ORDER BY M.CARD_ID DESC", "all").Tables[0].Select();
        }

        private static long Count(string sql)
        {
            return Convert.ToInt64(Site.Sql(sql));
        }

        [Fact]
        public void SubmittedAndSavedCardsAreAddedFoundAndLoadedWithTheirChildren()
        {
            MEDICAL_ADVERSE_EVENT medical = Add(1, 2);
            MEDICAL_ADVERSE_EVENT nurse = Add(2, 10);

            DataRow[] rows = Search(medical.CARD_NO, nurse.CARD_NO);
            // The nurse card was added second, so with descending CARD_ID it comes back first.
            Assert.Equal(new[] { nurse.CARD_NO, medical.CARD_NO }, rows.Select(r => (string)r["CARD_NO"]));

            MEDICAL_NURSE_EVENT_ADAPTER card = new MedicalNurseEventBLL(hisDataObj).GetAdapterMedicalAdverseEventModel(nurse.CARD_NO);
            Assert.Equal(nurse.PAT_NAME, card.PAT_NAME);
            Assert.Equal(10m, card.REPORT_CARD_STATE);
            Assert.Equal("11", card.EVENT_PAT_STATES.Single().PAT_STATE_CHILD);
            Assert.Equal("11,12", card.EVENT_CASES.Single().EVENT_CASE_CHILD);
            Assert.Equal("张三", card.EVENT_PERSONS.Single().PERSON_NAME);
            // An unknown card number yields null, not an exception.
            Assert.Null(new MedicalNurseEventBLL(hisDataObj).GetAdapterMedicalAdverseEventModel("ME-none"));

            //提交的卡片记录流程日志，保存未提交的不记录；相关药品只存用药错误卡片的
            Assert.Equal(1, Count("SELECT COUNT(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + medical.CARD_NO + "' AND CARD_NAME = '医疗不良事件'"));
            // The saved card has no log row under any card name.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM DATA_PROCESSING_LOG WHERE CARD_NO = '" + nurse.CARD_NO + "'"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM ERROR_RELATED_DRUGS WHERE CARD_NO IN ('" + medical.CARD_NO + "', '" + nurse.CARD_NO + "')"));
        }

        [Fact]
        public void UpdateReplacesContentAndChildrenButNotTheState()
        {
            // Saved as a draft (state 10), so the update test can show that the stored state
            // survives.
            MEDICAL_ADVERSE_EVENT saved = Add(1, 10);
            // The replacement carries state 2 and a new patient name under the same CARD_NO, plus
            // two persons in place of the original one.
            MEDICAL_ADVERSE_EVENT model = NewCard(1, 2, "改后病人");
            model.CARD_NO = saved.CARD_NO;
            model.EVENT_PERSONS = new List<MEDICAL_ADVERSE_EVENT_PERSON> { new MEDICAL_ADVERSE_EVENT_PERSON { PERSON_NAME = "李四" }, new MEDICAL_ADVERSE_EVENT_PERSON { PERSON_NAME = "王五" } };
            MedicalNurseEventBLL bll = new MedicalNurseEventBLL(hisDataObj);
            Assert.True(bll.UpdateMedicalAdverseEventDataByCardNo(model, "2"));
            // The model in memory keeps the state it was given. The reload below shows that the
            // stored state is still 10.
            Assert.Equal(2m, model.REPORT_CARD_STATE);

            MEDICAL_NURSE_EVENT_ADAPTER card = bll.GetAdapterMedicalAdverseEventModel(saved.CARD_NO);
            Assert.Equal("改后病人", card.PAT_NAME);
            Assert.Equal(10m, card.REPORT_CARD_STATE);
            Assert.Equal(new[] { "李四", "王五" }, card.EVENT_PERSONS.Select(p => p.PERSON_NAME));
            // NewCard gives one patient-state child, and exactly one is stored after the update,
            // so children are replaced rather than appended.
            Assert.Single(card.EVENT_PAT_STATES);

            model.CARD_NO = "ME-none";
            // Updating a card number that does not exist returns false.
            Assert.False(bll.UpdateMedicalAdverseEventDataByCardNo(model, "2"));
        }
    }
}
