/*
 * Data access for the pressure skin injury register in PRESSURE_SKIN_INJURY, which also holds the
 * discussion record and the department transfer fields, plus reads of the nursing and score
 * dictionaries. GetCardData is the only method here that touches the site tables: it joins them as
 * subquery B so that conditions on a site can select registers. Adding a register takes two
 * statements, the insert and then an UPDATE that stamps RPT_CLASS by the model's CARD_NO, so that
 * number must already be on the model. The discussion and transfer saves each write a fixed set of
 * columns by CARD_NO, while Update writes through the generic helper.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.PressureSkinInjury
{
    /// <summary>
    /// 压力性皮肤损伤院内发生情况登记表（PRESSURE_SKIN_INJURY）：RPT_CLASS 为填报的表单类别（页面的 Pressure），
    /// 同表记有压疮讨论记录与转科记录；损伤部位在 PRESSURE_SKIN_INJURY_CHILD、OUT_PRESSURE_SKIN_INJURY_CHILD
    /// </summary>
    public interface IPressureSkinInjury
    {
        /// <summary>
        /// 新卡片的ID（序列 SEQ_PRESSURE_SKIN_INJURY 的下一个值）
        /// </summary>
        string GetMaxAndCardNo();

        /// <summary>
        /// 添加登记表，Pressure 记为表单类别 RPT_CLASS
        /// </summary>
        bool Add(Model.PRESSURE_SKIN_INJURY model, string Pressure);

        /// <summary>
        /// 查询登记表（不含作废的）：条件中 A 为登记表，B 为其损伤部位（PRESSURE_SKIN_SITE）；
        /// source 为 6（院内压疮）时 B 只是院内部位、为 7（院外压疮）时只是院外部位，只查有这类部位的登记表；
        /// 否则 B 为院内、院外部位，position（发生部位）为空时不联接 B
        /// </summary>
        DataSet GetCardData(string strWhere, string source, string position);
        DataSet GetCardDataByCardId(string CARD_NO);
        DataSet Print(string CARD_NO);

        /// <summary>
        /// 按卡号修改，模型中有值的列写入
        /// </summary>
        bool Update(Model.PRESSURE_SKIN_INJURY model);

        /// <summary>
        /// 作废（CANCEL_DATA = 1）；CARD_NO 为一个卡号或 'a','b' 形式的多个卡号
        /// </summary>
        bool CancelData(string CARD_NO);
        bool UpdateCardState(string CARD_NO, decimal cardState);

        /// <summary>
        /// 压疮新发数量：条件中 RPT_DATE 上报时间，PAT_HAPPEN_DATE 发生时间，STATUS 卡片状态，RPT_CLASS 表单类别
        /// </summary>
        DataSet SelectSkinNewqData(string strWhere);

        /// <summary>
        /// 按登记表ID（CARD_ID）取患者信息
        /// </summary>
        DataSet GetPatMessageByRptId(string reportCardId);

        /// <summary>
        /// 护理管理措施（NURSING_MANAGEMENT_DICT 中 TYPE 1）
        /// </summary>
        DataSet GetNursingManagement();

        /// <summary>
        /// 病人状态（NURSING_MANAGEMENT_DICT 中 TYPE 2）
        /// </summary>
        DataSet GetPatientState();

        /// <summary>
        /// 评分表（CATHETER_SCORE_DICT）
        /// </summary>
        DataSet GetCatheterScore();

        /// <summary>
        /// 保存压疮讨论记录（讨论时间、地点、参加人员、原因分析、讨论意见、改进措施）
        /// </summary>
        bool UpdateRecordPressureSoresDiscussion(Model.PRESSURE_SKIN_INJURY model);

        /// <summary>
        /// 打印讨论记录：第一张表为登记表，第二张表为护士意见（NURSE_TRACK_REMARK）
        /// </summary>
        DataSet PrintRecordPressureSoresDiscussionCardNo(string cardNo);

        /// <summary>
        /// 转科：登记表的科室（REPORT_DEPT_NAME）改为转入科室
        /// </summary>
        bool updateDepartmentAndreportDeptName(Model.PRESSURE_SKIN_INJURY model);

        /// <summary>
        /// 转科：记下转科说明和转科时间
        /// </summary>
        bool updateDepartmentRemark(Model.PRESSURE_SKIN_INJURY model);

        /// <summary>
        /// 登记表的转科记录：原科室 TRANSFER_DEPARTMENT、现科室 REPORT_DEPT_NAME、转科说明、转科时间
        /// </summary>
        DataSet GetTransferDepartmentByCardNo(string cardNo);
    }

    public class PressureSkinInjuryDAL : AbstractDAL, IPressureSkinInjury
    {
        //查询条件中的 B：登记表的院内、院外损伤部位
        private const string InSites = "SELECT CARD_NO_CHILD, PRESSURE_SKIN_SITE FROM PRESSURE_SKIN_INJURY_CHILD";
        /// <summary>
        /// Both selects return the same two columns, so GetCardData can UNION them; CARD_NO_CHILD
        /// holds the register's CARD_NO.
        /// </summary>
        private const string OutSites = "SELECT CARD_NO_CHILD, PRESSURE_SKIN_SITE FROM OUT_PRESSURE_SKIN_INJURY_CHILD";

        public string GetMaxAndCardNo()
        {
            return NextVal("SEQ_PRESSURE_SKIN_INJURY").ToString();
        }

        public bool Add(Model.PRESSURE_SKIN_INJURY model, string Pressure)
        {
            // Because && short-circuits, RPT_CLASS is written only after Insert returns a positive
            // count; if the insert gives 0, no UPDATE runs and the result is false.
            return Insert("PRESSURE_SKIN_INJURY", model) > 0
                && ExecuteSql("UPDATE PRESSURE_SKIN_INJURY SET RPT_CLASS = :rptClass WHERE CARD_NO = :cardNo", P("rptClass", Pressure), P("cardNo", model.CARD_NO)) > 0;
        }

        public DataSet GetCardData(string strWhere, string source, string position)
        {
            // sites stays empty when no join is wanted. Example: source "5" with an empty position
            // leaves it empty, so A is read alone; source "6" joins the in-hospital sites even
            // when position is empty.
            string sites = "";
            if (source == "6")
            {
                sites = InSites;
            }
            else if (source == "7")
            {
                sites = OutSites;
            }
            else if (!string.IsNullOrEmpty(position))
            {
                // UNION also removes (card, site) pairs that appear in both tables.
                sites = InSites + " UNION " + OutSites;
            }
            // The inner JOIN keeps only registers with at least one matching site row, and
            // DISTINCT folds the extra rows a register gets from several sites back into one.
            // strWhere sits between CANCEL_DATA = 0 and the fixed ORDER BY, so it must start with
            // AND and cannot add its own ORDER BY.
            string sql = "SELECT DISTINCT A.* FROM PRESSURE_SKIN_INJURY A" + (sites == "" ? "" : " JOIN (" + sites + ") B ON B.CARD_NO_CHILD = A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 " + strWhere + " ORDER BY A.REPORT_DATE DESC";
            return Query(sql);
        }

        public DataSet GetCardDataByCardId(string CARD_NO)
        {
            // Cancelled registers are included; Print and PrintRecordPressureSoresDiscussionCardNo
            // both reuse this query.
            return Query("SELECT * FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = :cardNo", P("cardNo", CARD_NO));
        }

        public DataSet Print(string CARD_NO)
        {
            return GetCardDataByCardId(CARD_NO);
        }

        public bool Update(Model.PRESSURE_SKIN_INJURY model)
        {
            // With three arguments this resolves to the inherited Update(table, model, key), not
            // to this method itself.
            return Update("PRESSURE_SKIN_INJURY", model, "CARD_NO") > 0;
        }

        public bool CancelData(string CARD_NO)
        {
            return CancelCards("PRESSURE_SKIN_INJURY", "CARD_NO", CARD_NO);
        }

        public bool UpdateCardState(string CARD_NO, decimal cardState)
        {
            // The state is written to REPORT_CARD_STATE of the row matched on CARD_NO; the empty
            // last argument adds no further SET columns.
            return SetCardState("PRESSURE_SKIN_INJURY", "CARD_NO", "REPORT_CARD_STATE", CARD_NO, null, cardState, "");
        }

        public DataSet SelectSkinNewqData(string strWhere)
        {
            // The inner query renames REPORT_DATE, PRESSURE_ULCERS_DATE and REPORT_CARD_STATE to
            // RPT_DATE, PAT_HAPPEN_DATE and STATUS, so strWhere, applied outside alias T, can use
            // those names. Cancelled registers are removed inside, and rows come back oldest
            // report first.
            return Query("SELECT * FROM (SELECT A.*, A.REPORT_DATE AS RPT_DATE, A.PRESSURE_ULCERS_DATE AS PAT_HAPPEN_DATE, A.REPORT_CARD_STATE AS STATUS"
                + " FROM PRESSURE_SKIN_INJURY A WHERE A.CANCEL_DATA = 0) T WHERE 1=1 " + strWhere + " ORDER BY RPT_DATE");
        }

        public DataSet GetPatMessageByRptId(string reportCardId)
        {
            // CARD_ID is cast to varchar and compared with the string id, so the id must be
            // spelled exactly as the cast renders it.
            return Query("SELECT CARD_ID, CARD_NO, PAT_NAME, PAT_SEXNAME, PAT_AGE, PAT_BED_CODE, PAT_IN_HOS_ID, PAT_IN_HOS_TIME, PAT_DEPT_ID, PAT_DEPT_NAME, DIAGNOSE, NURSE_LEVEL"
                + " FROM PRESSURE_SKIN_INJURY WHERE CAST(CARD_ID AS varchar) = :reportCardId", P("reportCardId", reportCardId));
        }

        public DataSet GetNursingManagement()
        {
            // Only valid entries (FLAG_INVALID = 0) of TYPE '1', in NURSING_ORDERNO order;
            // GetPatientState differs only in reading TYPE '2'.
            return Query("SELECT * FROM NURSING_MANAGEMENT_DICT WHERE TYPE = '1' AND FLAG_INVALID = 0 ORDER BY NURSING_ORDERNO");
        }

        public DataSet GetPatientState()
        {
            return Query("SELECT * FROM NURSING_MANAGEMENT_DICT WHERE TYPE = '2' AND FLAG_INVALID = 0 ORDER BY NURSING_ORDERNO");
        }

        public DataSet GetCatheterScore()
        {
            return Query("SELECT * FROM CATHETER_SCORE_DICT WHERE FLAG_INVALID = 0 ORDER BY ORDER_NO");
        }

        public bool UpdateRecordPressureSoresDiscussion(Model.PRESSURE_SKIN_INJURY model)
        {
            // All eleven columns are assigned from the model in one statement, so the model must
            // carry every discussion value to be kept, not only the changed ones; other columns
            // are left as they are.
            return ExecuteSql("UPDATE PRESSURE_SKIN_INJURY SET DISCUSSION_TIME = :time, SPOT = :spot, NZERO = :nZero, NONE = :nOne, NTWO = :nTwo, NTHREE = :nThree, NFOUR = :nFour,"
                + " PRESSURE_GROUP = :pressureGroup, CAUSE_ANALYSIS = :causeAnalysis, DISCUSSION = :discussion, IMPROVEMENT = :improvement WHERE CARD_NO = :cardNo",
                P("time", model.DISCUSSION_TIME), P("spot", model.SPOT), P("nZero", model.NZERO), P("nOne", model.NONE), P("nTwo", model.NTWO), P("nThree", model.NTHREE), P("nFour", model.NFOUR),
                P("pressureGroup", model.PRESSURE_GROUP), P("causeAnalysis", model.CAUSE_ANALYSIS), P("discussion", model.DISCUSSION), P("improvement", model.IMPROVEMENT), P("cardNo", model.CARD_NO)) > 0;
        }

        public DataSet PrintRecordPressureSoresDiscussionCardNo(string cardNo)
        {
            // The register query runs first, so its table is Tables[0].
            DataSet ds = GetCardDataByCardId(cardNo);
            // Copy detaches the remarks table from the DataSet that Query returned, since a
            // DataTable can belong to only one DataSet at a time.
            DataTable remarks = Query("SELECT * FROM NURSE_TRACK_REMARK WHERE CARD_NO = :cardNo ORDER BY REMARK_ID", P("cardNo", cardNo)).Tables[0].Copy();
            // Tables in one DataSet need distinct names, so the remarks table is named Table1
            // before it is added as the second table.
            remarks.TableName = "Table1";
            ds.Tables.Add(remarks);
            return ds;
        }

        public bool updateDepartmentAndreportDeptName(Model.PRESSURE_SKIN_INJURY model)
        {
            // Only REPORT_DEPT_NAME changes; the note and time go through updateDepartmentRemark,
            // and neither method writes TRANSFER_DEPARTMENT.
            return ExecuteSql("UPDATE PRESSURE_SKIN_INJURY SET REPORT_DEPT_NAME = :deptName WHERE CARD_NO = :cardNo", P("deptName", model.REPORT_DEPT_NAME), P("cardNo", model.CARD_NO)) > 0;
        }

        public bool updateDepartmentRemark(Model.PRESSURE_SKIN_INJURY model)
        {
            return ExecuteSql("UPDATE PRESSURE_SKIN_INJURY SET DEPARTMENT_REMARK = :remark, TRANSFER_DEPARTMENT_TIME = :time WHERE CARD_NO = :cardNo",
                P("remark", model.DEPARTMENT_REMARK), P("time", model.TRANSFER_DEPARTMENT_TIME), P("cardNo", model.CARD_NO)) > 0;
        }

        public DataSet GetTransferDepartmentByCardNo(string cardNo)
        {
            return Query("SELECT CARD_NO, TRANSFER_DEPARTMENT, REPORT_DEPT_NAME, DEPARTMENT_REMARK, TRANSFER_DEPARTMENT_TIME FROM PRESSURE_SKIN_INJURY WHERE CARD_NO = :cardNo", P("cardNo", cardNo));
        }
    }
}
