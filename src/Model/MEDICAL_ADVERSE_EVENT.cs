/*
 * Carries one adverse-event report card as a flat object whose scalar auto-properties stand for
 * table columns. The section comments group them from card header, patient and staff through
 * event, vital signs, handling, medication and reporter to follow-up and case discussion. No
 * member validates anything, so any mix of values, all nulls included, can be built. Value-type
 * columns are nullable (decimal?, DateTime?), so an unfilled field stays null instead of becoming
 * 0 or DateTime.MinValue. The five IList properties at the end hold child rows rather than columns
 * and are null until assigned; the shown child types point back through MEDICAL_CARD_NO or
 * CARD_NO.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 医疗、医技、护理、用药错误、用药临界差错不良事件报告卡，表 MEDICAL_ADVERSE_EVENT
    /// </summary>
    public class MEDICAL_ADVERSE_EVENT
    {
        //卡片
        /// <summary>
        /// 卡片ID（序列 SEQ_MEDICAL_ADVERSE_EVENT）
        /// </summary>
        public decimal? CARD_ID { get; set; }
        /// <summary>
        /// 卡号：ME/MT/NE/MDE/CEE+日期+序号
        /// </summary>
        public string CARD_NO { get; set; }
        /// <summary>
        /// 卡片类型：1医疗 11医技 2护理 8用药错误 9用药临界差错
        /// </summary>
        public decimal? PAGE_TYPE { get; set; }
        /// <summary>
        /// 卡片状态（ReportCardState）
        /// </summary>
        public decimal? REPORT_CARD_STATE { get; set; }
        public string HOSPITAL_ID { get; set; }
        /// <summary>
        /// Spelled CREAT here and on NURSE_TRACK_REMARK but CREATE on the child types; keep each
        /// spelling as written, since each property stands for a column of its table.
        /// </summary>
        public DateTime? CREAT_DATE { get; set; }
        /// <summary>
        /// Nothing ties this to LAST_UPDATE_BY; whoever updates the card has to set both, or one
        /// can be stale against the other.
        /// </summary>
        public DateTime? LAST_UPDATE_DATE { get; set; }
        public string LAST_UPDATE_BY { get; set; }
        /// <summary>
        /// 转岗：由哪张卡转成
        /// </summary>
        public string CONVERT_CARD_FROM { get; set; }
        /// <summary>
        /// Holds another card's number as plain text; no object reference or check here links it to
        /// that card.
        /// </summary>
        public string NURSE_EVENT_CHILD_CARD_NO { get; set; }

        //患者信息
        public string INOROUT_PAT { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string PAT_SEXNAME { get; set; }
        /// <summary>
        /// Age is a string, so it can carry text along with the number, and any arithmetic on it
        /// needs parsing first.
        /// </summary>
        public string PAT_AGE { get; set; }
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        public string PROFESSION_ID { get; set; }
        /// <summary>
        /// Free-text partner of PROFESSION_ID; the same ID-plus-OTHER pattern recurs below, and
        /// nothing in this class stops both halves from being filled at once.
        /// </summary>
        public string OTHER_PROFESSION { get; set; }
        public string PAT_PHONE_M { get; set; }
        /// <summary>
        /// 患者文化程度
        /// </summary>
        public string EDUCATION_DEGRE { get; set; }
        /// <summary>
        /// 初步诊断
        /// </summary>
        public string DIAGNOSE_NAME { get; set; }
        /// <summary>
        /// 患者特殊类别
        /// </summary>
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string HEAD_NAME { get; set; }
        public string FAMILY_NOTICE { get; set; }
        /// <summary>
        /// FAMILY_NOTICE and NO_FAMILY_NOTICE are two independent strings; the type does not keep
        /// them mutually exclusive.
        /// </summary>
        public string NO_FAMILY_NOTICE { get; set; }
        public string FAMILY_NAME { get; set; }
        public string FAMILY_SEX { get; set; }
        public string FAMILY_AGE { get; set; }
        public string FAMILY_PHONE { get; set; }
        public string PATIENT_RESPONSE { get; set; }

        //护理人员及科室情况
        public string NURSE_LEVEL_TOPAT { get; set; }
        /// <summary>
        /// 从业时间
        /// </summary>
        public string NURSE_WORK_YEAR { get; set; }
        public string NURSE_YEAR_HERE { get; set; }
        /// <summary>
        /// NURSE_LEVENT_PY keeps its spelling as written; the look-alike NURSE_LEVENTSH on
        /// MEDICAL_ADVERSE_EVENT_PERSON is a separate column.
        /// </summary>
        public string NURSE_LEVENT_PY { get; set; }
        /// <summary>
        /// 工作年限
        /// </summary>
        public string DOC_WORK_YEAR { get; set; }
        /// <summary>
        /// Each IS_ field is a string rather than a bool, so code that tests one must compare
        /// against the stored codes, and neither a blank nor a null is rejected.
        /// </summary>
        public string IS_VOLUNTARY_REPORTING { get; set; }
        public string BAN_CI { get; set; }
        public string IS_COMPLAINT { get; set; }
        public string IS_PARTY { get; set; }
        public string EDUCATION { get; set; }
        public string IS_TRAIN { get; set; }
        /// <summary>
        /// These four, like PY_PATIENTS_NUMBER and PY_NURSING_NUMBER below, are strings; the type
        /// enforces no numeric format, so parse them before doing any arithmetic.
        /// </summary>
        public string PAT_NUM { get; set; }
        public string CRITICAL_PAT_NUM { get; set; }
        public string NURSER_NUM { get; set; }
        public string WORK_NUM { get; set; }
        public string IS_PREVENTION { get; set; }
        public string WORK_NURSE { get; set; }
        public string WORKING_LIFE { get; set; }
        public string PROFESSION_RANKS { get; set; }
        public string WARD_ID { get; set; }
        public string PY_PATIENTS_NUMBER { get; set; }
        public string PY_NURSING_NUMBER { get; set; }
        /// <summary>
        /// ADL, BRADEN, MORSE and PIPE_SLIP_SCORE are strings, so a threshold test must parse them
        /// first and handle blank or null.
        /// </summary>
        public string ADL { get; set; }
        public string BRADEN { get; set; }
        public string MORSE { get; set; }
        public string PIPE_SLIP_SCORE { get; set; }

        //事件
        public DateTime? EVENT_DATE { get; set; }
        /// <summary>
        /// EVENT_DATE_TYPE is a separate string beside EVENT_DATE; nothing here checks that the two
        /// agree.
        /// </summary>
        public string EVENT_DATE_TYPE { get; set; }
        /// <summary>
        /// Hierarchical picks use a nullable decimal for the parent, a string for the child and
        /// free text for other. A missing parent is null, and nothing checks that the child belongs
        /// to it.
        /// </summary>
        public decimal? EVENT_PLACE_PARENT_ID { get; set; }
        public string EVENT_PLACE_CHILD { get; set; }
        public string EVENT_PLACE_OTHER { get; set; }
        public decimal? EVENT_ENVIRONMENT_STATE { get; set; }
        /// <summary>
        /// Spelled ENVIROMENT, unlike EVENT_ENVIRONMENT_STATE above; both stand for columns, so
        /// keep each name as written.
        /// </summary>
        public string EVENT_ENVIROMENT_STATE_OTHER { get; set; }
        /// <summary>
        /// 事件经过
        /// </summary>
        public string EVENT_PASS { get; set; }
        /// <summary>
        /// 事件级别
        /// </summary>
        public decimal? EVENT_GRATE { get; set; }
        /// <summary>
        /// EVENT_GRATE_CHILD and EVENT_GRATE_CHILD_NODES are nullable decimals next to EVENT_GRATE;
        /// the class does not require them to be consistent with it or with each other.
        /// </summary>
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string EMERGENCY { get; set; }
        /// <summary>
        /// 事件类型
        /// </summary>
        public decimal? EVENT_TYPE_PARENT_ID { get; set; }
        /// <summary>
        /// Same parent/child/other split as the event place: EVENT_TYPE_PARENT_ID is numeric, while
        /// the child and other values are text.
        /// </summary>
        public string EVENT_TYPE_CHILD { get; set; }
        public string EVENT_TYPE_OTHER { get; set; }
        public string IS_WEATHER_CATHETER_EVENTS { get; set; }
        public string NOW_TRANSFUSION_MEDICAL { get; set; }
        public string BAD_CONSEQUENCE { get; set; }
        /// <summary>
        /// BAD_CONSEQUENCE and HAS_BAD_CONSEQUENCE are separate strings; setting one does not set
        /// or clear the other.
        /// </summary>
        public string HAS_BAD_CONSEQUENCE { get; set; }
        public string MEDICAL_ISSUE { get; set; }
        public string IS_COMPLAINT_TY { get; set; }
        /// <summary>
        /// Spelled COMLIAINT as written; it sits beside IS_COMPLAINT_TY, which is a different
        /// column from IS_COMPLAINT in the staff section.
        /// </summary>
        public string COMLIAINT_LEVEL { get; set; }
        public string IS_QUALIFIED { get; set; }
        public string REMEDY_METHOD { get; set; }
        public string OTHER_EVENT { get; set; }
        public string INPEOPLE { get; set; }
        /// <summary>
        /// 相关人员联系方式
        /// </summary>
        public string INFORMPEOPLE { get; set; }
        public string RELEVANT_FACTOR { get; set; }
        public string JTRELEVANT_FACTOR { get; set; }
        public string MANAGE_CASE { get; set; }
        public string EVENT_QUALITY { get; set; }
        public string EVENT_PROPERTY { get; set; }
        public string OTHER_PROPERTY { get; set; }
        public string MAIN_PEO { get; set; }
        public string BOTTOM_PEO { get; set; }
        public string EXO_PEO { get; set; }
        public string PERSON_SEX { get; set; }
        public string HAPPEN_EVIRONMENT { get; set; }
        public string INJURY_PEOPLE { get; set; }
        public string DEATH_PEOPLE { get; set; }
        public string EVENT_MEDICAL_STATE { get; set; }
        /// <summary>
        /// 反常事件
        /// </summary>
        public string FAN_CHANG_ONE { get; set; }
        /// <summary>
        /// FAN_CHANG_TWO to FAN_CHANG_EIGHT continue FAN_CHANG_ONE as eight fixed string columns
        /// rather than a list, so a ninth entry would need a new property and column.
        /// </summary>
        public string FAN_CHANG_TWO { get; set; }
        public string FAN_CHANG_THREE { get; set; }
        public string FAN_CHANG_FOUR { get; set; }
        public string FAN_CHANG_FIVE { get; set; }
        public string FAN_CHANG_SIX { get; set; }
        public string FAN_CHANG_SEVEN { get; set; }
        public string FAN_CHANG_EIGHT { get; set; }

        //生命体征（事件前后）
        public string BP_BEFORE { get; set; }
        /// <summary>
        /// Before and after readings mirror each other property for property (BP, P, R, T, mental
        /// state, its other text, SPORT), so a comparison pairs them by the BEFORE/AFTER suffix;
        /// all are strings.
        /// </summary>
        public string P_BEFORE { get; set; }
        public string R_BEFORE { get; set; }
        public string T_BEFORE { get; set; }
        public string MENTAL_STATE_BEFORE { get; set; }
        public string OTHER_MENTAL_STATE_BEFORE { get; set; }
        public string SPORT_BEFORE { get; set; }
        public string BP_AFTER { get; set; }
        public string P_AFTER { get; set; }
        public string R_AFTER { get; set; }
        public string T_AFTER { get; set; }
        public string MENTAL_STATE_AFTER { get; set; }
        public string OTHER_MENTAL_STATE_AFTER { get; set; }
        public string SPORT_AFTER { get; set; }

        //处理及责任
        public string PROCESSING_RESULTS { get; set; }
        public string OTHER_PROCESSING_RESULTS { get; set; }
        public string TREATMENT_METHOD { get; set; }
        public string OTHER_TREATMENT_METHOD { get; set; }
        public string MONEY { get; set; }
        public string RESPONSIBLE_HANDLING { get; set; }
        public string OTHER_RESPONSIBLE_HANDLING { get; set; }
        public string DOCTOR_PHONE { get; set; }
        public string HOSPITAL_CONTENT { get; set; }
        public string DOCTOR_DUTY { get; set; }
        public string OTHER_DOCTOR_DUTY { get; set; }
        public string PAT_DUTY { get; set; }
        public string OTHER_PAT_DUTY { get; set; }
        public string PAT_SHORT_MS { get; set; }
        public string DEAL_RESULTS { get; set; }
        public string OTHER_DEAL_RESULTS { get; set; }
        public string YUAN { get; set; }
        public string DEAL_FANGSHI { get; set; }
        public string OTHER_DEAL_FANGSHI { get; set; }
        public string DEAL_TODUTYER { get; set; }
        public string OTHER_DEAL_TODUTYER { get; set; }
        /// <summary>
        /// INTERVERTION and METHOD_SELECT each have a base column plus fixed numbered slots (three
        /// and four), so more entries cannot be held without new properties.
        /// </summary>
        public string INTERVERTION { get; set; }
        public string INTERVERTION_ONE { get; set; }
        public string INTERVERTION_TWO { get; set; }
        public string INTERVERTION_THREE { get; set; }
        public string METHOD_SELECT { get; set; }
        public string METHOD_SELECTONE { get; set; }
        public string METHOD_SELECTTWO { get; set; }
        public string METHOD_SELECTTHREE { get; set; }
        public string METHOD_SELECTFOUR { get; set; }

        //用药错误、用药临界差错
        public DateTime? FIND_ERRORDATE { get; set; }
        /// <summary>
        /// FIND_ERRORDATE and DEATH_TIME_CX are the only DateTime? fields in this section; the
        /// other medication fields are strings, most with the _CX suffix kept as written.
        /// </summary>
        public string MEDICAL_TYPE_CX { get; set; }
        public string USAGE_CX { get; set; }
        public string CONSUMPTIONCX { get; set; }
        public string INTERACTION_CX { get; set; }
        public string OTHER_MEDICAL_TYPE_CX { get; set; }
        public string PATIENT_INJURY_CX { get; set; }
        public string DEATH_REASON_CX { get; set; }
        public DateTime? DEATH_TIME_CX { get; set; }
        public string SALVAGE_MEASURES_CX { get; set; }
        public string DISABILITY_CX { get; set; }
        public string TEMPORARY_DISABILITY_CX { get; set; }
        public string RECOVERY_PROCESS_CX { get; set; }
        public string PRESCRIPTION_CX { get; set; }
        public string DRUGS_CX { get; set; }
        public string ENVIRONMENTAL_CX { get; set; }
        public string PEOPLE_CX { get; set; }
        public string OTHER_ERROR_REASON_CX { get; set; }
        public string PHYSICIAN_CX { get; set; }
        public string PHARMACIST_CX { get; set; }
        public string NURSE_CX { get; set; }
        public string PATIENTS_CX { get; set; }
        public string OTHER_PEOPLE_CX { get; set; }
        public string PAT_IDENTITY_CX { get; set; }
        public string QUAITY_CX { get; set; }
        public string ERROR_LEVEL { get; set; }
        /// <summary>
        /// These drug fields describe one drug directly on the card, while GET_ERROR_DRUGS_LIST can
        /// carry several; the two are independent and nothing here keeps them in step.
        /// </summary>
        public string DRUG_COMMON_NAME { get; set; }
        public string DRUG_COMMODITY_NAME { get; set; }
        public string DRUG_DOSAGEFORM { get; set; }
        public string DRUG_SPECIFICATIONS { get; set; }
        public string DRUG_MANUFACTURER { get; set; }
        public string IS_USER_ERROR_DRUG { get; set; }
        public string ERROR_INVOLVE_PAT { get; set; }
        public string FIND_WRONG_PEO { get; set; }
        public string OTHER_FIND_WRONG_PEO { get; set; }
        public string OTHER_WRONG_PEO { get; set; }
        public string OTHER_WRONG_PEOPLE { get; set; }
        public string HAVE_DRUG_LABEL { get; set; }
        /// <summary>
        /// 错误暴露者
        /// </summary>
        public string ERRORFINDING_NAME { get; set; }
        /// <summary>
        /// 错误触发者
        /// </summary>
        public string TRIGGERERROR_NAME { get; set; }
        public string OTHER_NAME { get; set; }

        //报告人
        public DateTime? REPORT_DATE { get; set; }
        /// <summary>
        /// REPORT_DATE above is separate from CREAT_DATE and LAST_UPDATE_DATE; this class sets none
        /// of the three automatically.
        /// </summary>
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_ID { get; set; }
        /// <summary>
        /// REPORT_POSITION and REPORT_TITLE_PARENT_ID are nullable decimals, while their child and
        /// other values are strings; REPORT_TITLE_OTHRT keeps its spelling as written.
        /// </summary>
        public decimal? REPORT_POSITION { get; set; }
        public string REPORT_POSITION_OTHER { get; set; }
        public decimal? REPORT_TITLE_PARENT_ID { get; set; }
        public string REPORT_TITLE_CHILD { get; set; }
        public string REPORT_TITLE_OTHRT { get; set; }
        /// <summary>
        /// The reporter's system user ID and the REPORTER name are independent strings, so one can
        /// change without the other.
        /// </summary>
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORTER { get; set; }
        public string REPORT_PHONE { get; set; }
        public string EMAIL { get; set; }
        public string POSITION { get; set; }

        //护理部意见
        public string NURSING_DEPARTMENT_OPINION { get; set; }
        /// <summary>
        /// 护理部签名
        /// </summary>
        public string NURSING_DEPARTMENTSIG_NATURE { get; set; }
        public DateTime? NURSING_DEPARTMENTSIG_TIME { get; set; }

        //事件处理
        public string TRACE_DEPT { get; set; }
        /// <summary>
        /// TRACE_DEPT, TRACE_MAN and TRACE_DATE hold a single follow-up entry on the card itself,
        /// alongside the TRACK_RECORD list; nothing merges the two.
        /// </summary>
        public string TRACE_MAN { get; set; }
        public DateTime? TRACE_DATE { get; set; }
        public string IS_DEAL { get; set; }
        public string DEAL_CONTENT { get; set; }
        public string IS_SUCCESS_ASSESS { get; set; }
        public string CONTINU_IMPRO { get; set; }

        //案例讨论
        public string DISCUSS_DEPT { get; set; }
        public DateTime? DISCUSS_DATE { get; set; }
        public string DISCUSS_HOST { get; set; }
        public string DISCUSS_TAKER { get; set; }
        public string DISCUSS_PARTICIPANTS { get; set; }
        public string DISCUSS_EVENT_COURSE { get; set; }
        public string DISCUSS_SCIENTIFIC_COMMITTEE { get; set; }
        public string DISCUSS_DEPT_OPINIONS { get; set; }
        public string DISCUSS_MEASURES { get; set; }

        //子数据（不是列）
        /// <summary>
        /// 患者状态
        /// </summary>
        public IList<MEDICAL_EVENT_PAT_STATE> EVENT_PAT_STATES { get; set; }
        /// <summary>
        /// 事件情况
        /// </summary>
        public IList<MEDICAL_EVENT_CASE> EVENT_CASES { get; set; }
        /// <summary>
        /// 当事人
        /// </summary>
        public IList<MEDICAL_ADVERSE_EVENT_PERSON> EVENT_PERSONS { get; set; }
        /// <summary>
        /// 追踪记录
        /// </summary>
        public IList<NURSE_TRACK_REMARK> TRACK_RECORD { get; set; }
        /// <summary>
        /// 用药错误的相关药品
        /// </summary>
        public IList<ERROR_RELATED_DRUGS> GET_ERROR_DRUGS_LIST { get; set; }
    }
}
