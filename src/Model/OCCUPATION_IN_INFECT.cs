/*
 * Holds one staff occupational-exposure card as a flat object that covers several layouts at once.
 * These cover the exposed person with their infection and vaccination history, the exposure
 * itself, the source patient and the reporter. From NAME onward a sharps-injury registration
 * follows, and its fields partly repeat earlier ones under other names. Every member is an
 * independent auto-property, so no field is derived from or checked against another. Only AUTO_ID,
 * EXAMINE_VERIFY_RESULT, six DateTime? fields and the SUSPECTED_CONTINUOUS_LIST child list are not
 * strings; that list is not a column and stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 医务人员职业暴露（感染性）事件报告卡，表 OCCUPATION_IN_INFECT；卡号 OIE+日期+序号
    /// </summary>
    public class OCCUPATION_IN_INFECT
    {
        /// <summary>
        /// 卡片ID（序列 SEQ_OCCUPATION_IN_INFECT）
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        /// <summary>
        /// 卡片状态（ReportCardState），即本卡的 REPORT_CARD_STATE
        /// </summary>
        public decimal? EXAMINE_VERIFY_RESULT { get; set; }
        /// <summary>
        /// 暴露者科室
        /// </summary>
        public string USER_DEPT_NAME { get; set; }
        /// <summary>
        /// 暴露者
        /// </summary>
        public string USER_NAME { get; set; }
        public string SEX_NAME { get; set; }
        public string PAT_AGE { get; set; }
        public string TELPHONE { get; set; }
        /// <summary>
        /// 职业类别
        /// </summary>
        public string JOB_CATEGORY { get; set; }
        public string VACCINATION_BEFORE { get; set; }
        /// <summary>
        /// INOCULATION_TIME is a string, not a DateTime like OPENASSEMBLY_TIME, so it holds
        /// whatever text was entered and cannot be compared as a date without parsing.
        /// </summary>
        public string INOCULATION_TIME { get; set; }
        public string HIV_INFECT { get; set; }
        public string HEPATITIS_B_VIRUS { get; set; }
        public string HEPATITIS_C_VIRUS { get; set; }
        public string SYPHILIS { get; set; }
        public string OTHER_INFECT_HISTORY { get; set; }
        /// <summary>
        /// 暴露时间
        /// </summary>
        public DateTime? OPENASSEMBLY_TIME { get; set; }
        public string OPENASSEMBLY_PLACE { get; set; }
        public string OPENASSEMBLY_PART { get; set; }
        /// <summary>
        /// OPENASSEMBLY_TYPE has several free-text companions: OPENASSEMBLYTYPE_JCBL,
        /// OPENASSEMBLYTYPE_OTHER, its _CX variant and OTHER_OPENASSEMBLY_TYPE further down. They
        /// are separate columns, and nothing chooses among them.
        /// </summary>
        public string OPENASSEMBLY_TYPE { get; set; }
        public string OPENASSEMBLYTYPE_JCBL { get; set; }
        public string OPENASSEMBLYTYPE_OTHER { get; set; }
        public string OPENASSEMBLYTYPE_OTHER_CX { get; set; }
        public string EXPOSURE_DEGREE { get; set; }
        public string SHARP_EXPOSURE_TYPES { get; set; }
        public string OTHER_SHARP_EXPOSURE_TYPES { get; set; }
        public string BLOOD_BODY_FLUID_POLLUTION { get; set; }
        public string WHAT_OPERATION_PERFORMED { get; set; }
        public string OTHER_WHAT_OPERATION_PERFORMED { get; set; }
        public string BLOOD_BORNE_DISEASES { get; set; }
        public string LOCAL_TREATMENT_AFTER_EXPOSURE { get; set; }
        public string WHETHER_RECEIVE_PREVENTIVE { get; set; }
        /// <summary>
        /// 暴露源患者
        /// </summary>
        public string PAT_NAME { get; set; }
        /// <summary>
        /// PAT_IN_HOS_CODE is text; the sharps section keeps its own PAT_IN_HOS_NUM_SC, and the two
        /// are not kept in step.
        /// </summary>
        public string PAT_IN_HOS_CODE { get; set; }
        public string SOURCE_BLOOD_BORNE { get; set; }
        public string HOSPITAL_ID { get; set; }
        public string OTHER_SOURCE_BLOOD_BORNE { get; set; }
        /// <summary>
        /// 填报时间
        /// </summary>
        public DateTime? REPORT_TIME { get; set; }
        /// <summary>
        /// 填报人
        /// </summary>
        public string REPORTR_NAME { get; set; }
        /// <summary>
        /// The REPORTR_ spelling is kept as written on these three reporter fields; REPORTER and
        /// REPORT_DEPT further down are different columns.
        /// </summary>
        public string REPORTR_DEPT_NAME { get; set; }
        /// <summary>
        /// 填报人系统用户ID
        /// </summary>
        public string REPORTER_USER_ID { get; set; }
        public string REPORTR_DEPT_ID { get; set; }
        /// <summary>
        /// EVENT_GRATE and EVENT_GRATE_CHILD are strings here but nullable decimals on
        /// MEDICAL_ADVERSE_EVENT, so values moved between the two cards need converting.
        /// </summary>
        public string EVENT_GRATE { get; set; }
        public string EVENT_GRATE_CHILD { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string BAN_CI { get; set; }
        public string OTHER_OPENASSEMBLY_TYPE { get; set; }
        public string NM { get; set; }
        public string OTHER_NM { get; set; }
        public string PREVENTION { get; set; }
        public string OTHER_PREVENTION { get; set; }
        public string TREATMENT_MEASURES { get; set; }
        public string OTHER_TREATMENT_MEASURES { get; set; }
        public string HEAD_NAME { get; set; }
        public string EXPOSURE_PROCESS { get; set; }
        /// <summary>
        /// 锐器伤登记（_SC 为另一版式）
        /// </summary>
        public string NAME { get; set; }
        /// <summary>
        /// Several sharps fields repeat earlier ones under other names: TDSEXNAME and SEX_NAME,
        /// TELEPHONE and TELPHONE, PAT_NAME_SC and PAT_NAME. Each is its own column, and they are
        /// not synchronised.
        /// </summary>
        public string TDSEXNAME { get; set; }
        /// <summary>
        /// Work age is split into year and month strings; nothing here normalises a value such as
        /// 14 months into 1 year and 2 months.
        /// </summary>
        public string WORK_AGE_YEAR { get; set; }
        public string WORK_AGE_MONTH { get; set; }
        public string DEPT_NAME { get; set; }
        public DateTime? INJURY_TIME { get; set; }
        /// <summary>
        /// INJURY_WEEK is stored, not computed from INJURY_TIME, so the two can disagree if only
        /// one is updated.
        /// </summary>
        public string INJURY_WEEK { get; set; }
        public string EDUCATION_SC { get; set; }
        public string TITLE_SC { get; set; }
        public string TELEPHONE { get; set; }
        public string RESULT { get; set; }
        public string RELATED_TRAIN { get; set; }
        public string PAT_NAME_SC { get; set; }
        public string PAT_TEL_SC { get; set; }
        public string PAT_IN_HOS_NUM_SC { get; set; }
        public string USER_IN_HOS_CODE { get; set; }
        public string WHETHER_HEPATITIS_BVACCINE { get; set; }
        public string INJECTION_TIME { get; set; }
        public string HEPATITIS_BVACCINE { get; set; }
        public string WORK_CATEGORY { get; set; }
        public string INJURY_PLACE { get; set; }
        public string SHARP_SPECIES { get; set; }
        public string INJURY_REASON { get; set; }
        public string WHETHER_USER { get; set; }
        public string SHARP_PURPOSE { get; set; }
        public string WHETHER_RIGHT_OPERATION { get; set; }
        public string WHETHER_SHARP_BLOOD_POLLUTION { get; set; }
        public string WHETHER_BLOOD_DISEASE { get; set; }
        public string WHETHER_WITH_PAT { get; set; }
        public string WHETHER_HEPATITISB { get; set; }
        /// <summary>
        /// The WHETHER_ test results are strings, one per marker, and the _SC one keeps its suffix
        /// as written; the type does not restrict their values.
        /// </summary>
        public string WHETHER_HEPATITIS_BSURFACE_SC { get; set; }
        public string WHETHER_HEPATITISC { get; set; }
        public string WHETHER_AIDS { get; set; }
        public string WHETHER_SYPHILIS { get; set; }
        public string WHETHER_SYPHILIS_RPR { get; set; }
        public string WHETHER_SYPHILIS_TPPOSITIVE { get; set; }
        public string BLOODTESTRESULT { get; set; }
        public string EXPOSURE_SOURCE_INSPECTION { get; set; }
        public string EXPOSED_PERSON_INSPECTION { get; set; }
        public string BEFORE_OPERATION { get; set; }
        public string WOUND_TREATMENT_CHECK { get; set; }
        public string SHARP_SITE { get; set; }
        public string HAND_SHARP { get; set; }
        public string INJURY_EXTENT { get; set; }
        public string SHARP_USER { get; set; }
        /// <summary>
        /// The cost fields are strings, and TOTAL_COST is its own column rather than a sum. With
        /// parts of 100, 50 and 30 it holds whatever was entered, not necessarily 180, and any
        /// arithmetic needs parsing first.
        /// </summary>
        public string USER_CHECK_COST { get; set; }
        public string PAT_CHECK_COST { get; set; }
        public string USER_PREVENT_TREAT_COST { get; set; }
        public string PAT_PREVENT_TREAT_COST { get; set; }
        public string OTHER_COST { get; set; }
        public string TOTAL_COST { get; set; }
        public string OFF_JOB_DAYS { get; set; }
        public string INJURY_PROCESS { get; set; }
        /// <summary>
        /// 报告人（院感科/医务科填写）
        /// </summary>
        public string REPORTER { get; set; }
        /// <summary>
        /// REPORTER and REPORT_DEPT differ from the REPORTR_ fields above, and REPORT_DATE differs
        /// from REPORT_TIME; both pairs are kept side by side.
        /// </summary>
        public string REPORT_DEPT { get; set; }
        /// <summary>
        /// 报告日期
        /// </summary>
        public DateTime? REPORT_DATE { get; set; }
        public string MANGER_NAME { get; set; }
        public string REMARK { get; set; }
        public string TREATMENT_MEASURES_SC { get; set; }
        /// <summary>
        /// BADTHING_NAME to REPORT_DATEWY form another group with its own READ_DATE and
        /// REPORT_DATEWY, separate from REPORT_TIME and REPORT_DATE; all four dates are nullable
        /// and set independently.
        /// </summary>
        public string BADTHING_NAME { get; set; }
        public string EVENT_PROCESS_PASS { get; set; }
        public string REPORT_POSTIONWY { get; set; }
        public string BADEVENT_CLASS { get; set; }
        public string GIVE_DEAL_METHOD { get; set; }
        public string REASON_AND_DEAL { get; set; }
        public DateTime? READ_DATE { get; set; }
        public string READ_MAN { get; set; }
        public string HEADER { get; set; }
        public DateTime? REPORT_DATEWY { get; set; }
        /// <summary>
        /// PAT_DEPT, PAT_SEX and PAT_AGE_PAT are separate from PAT_AGE near the top, which sits
        /// among the exposed person's fields.
        /// </summary>
        public string PAT_DEPT { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE_PAT { get; set; }
        public string CONTACT_VOLUME { get; set; }
        public string CONTACT_TIME { get; set; }
        public string EXPOSED_BODY_FLUIDS { get; set; }
        public string EXPOSED_OCCUR_ACTIONS { get; set; }
        public string OTHER_EXPOSED_OCCUR_ACTIONS { get; set; }

        /// <summary>
        /// 持续改进（不是列）
        /// </summary>
        public IList<OCCUPATION_CONTINUOUS_IMPROVEMENT> SUSPECTED_CONTINUOUS_LIST { get; set; }
    }
}
