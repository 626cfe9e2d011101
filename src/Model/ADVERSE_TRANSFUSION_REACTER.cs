/*
 * Models one transfusion-reaction card as a flat set of properties without logic, grouped by the
 * form's sections: patient, transfusion and reaction, clinical report, transfusion-department
 * feedback, sign-offs, reporter details and expert discussion. Card state and the three grading
 * values are nullable decimals, so any check on them must allow null. Times are split between
 * DateTime? columns and string columns, so moving a value between the two kinds needs parsing or
 * formatting.
 */
using System;

namespace Model
{
    /// <summary>
    /// 输血（不良）反应报告卡，表 ADVERSE_TRANSFUSION_REACTER
    /// </summary>
    public class ADVERSE_TRANSFUSION_REACTER
    {
        public decimal? CARD_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? CREAT_DATE { get; set; }
        /// <summary>
        /// A new instance holds null here until state is set, and a lifted comparison against null
        /// never matches any state number.
        /// </summary>
        public decimal? REPORT_CARD_STATE { get; set; }
        public string HOSPITAL_ID { get; set; }

        //患者信息
        public string INOROUT_PAT { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string PAT_SEXNAME { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_NATION { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string PAT_BED_CODE { get; set; }
        public string PAT_MARRY { get; set; }
        public string PAT_PREGNANCY { get; set; }
        public string PAT_PRODUCE { get; set; }

        //输血及反应情况
        public string BLOOD_TYPE_ABO { get; set; }
        public string BLOOD_TYPE_RHD { get; set; }
        public string IRREGULAR_ANTIBODY_SIEVE { get; set; }
        public string CLINICAL_DIAGNOSE { get; set; }
        public string FORMERLY_TRANSFUSION { get; set; }
        public string TRANSFUSION_FREQUENCY { get; set; }
        /// <summary>
        /// The begin and end are independent DateTime? values with no ordering enforced. ETIME -
        /// BTIME yields a TimeSpan? that is null if either side is missing. With begin 09:00 and
        /// end 10:30, it is 1.5 hours. An end before the begin gives a negative span.
        /// </summary>
        public DateTime? TRANSFUSION_BTIME { get; set; }
        public DateTime? TRANSFUSION_ETIME { get; set; }
        public string BLOOD_INFO { get; set; }
        public string TRANSFUSION_REACTER_CONTENT { get; set; }
        public string TRANSFUSION_REACTER_REST { get; set; }
        public DateTime? REACTER_TIME { get; set; }
        public string REACTER_SYMPTOM { get; set; }
        public string REACTER_CURE_MEASURE { get; set; }
        /// <summary>
        /// T_BTRANSFUSION and T_ETRANSFUSION are strings, unlike the DateTime? pair above, so their
        /// text is not checked as a time by this class.
        /// </summary>
        public string T_BTRANSFUSION { get; set; }
        public string T_ETRANSFUSION { get; set; }
        /// <summary>
        /// Grade, child and child-node values are separate nullable decimals, so a partly filled
        /// grade keeps null in the later slots.
        /// </summary>
        public decimal? EVENT_GRATE { get; set; }
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string REST { get; set; }

        //临床上报
        public DateTime? CLINICAL_REPORT_TIME { get; set; }
        public string CLINICAL_REPORTER { get; set; }
        public string CLINICAL_REPORT_USER_SYS_ID { get; set; }
        public string CLINICAL_REPORT_DEPT_ID { get; set; }
        public string CLINICAL_REPORT_DEPT_NAME { get; set; }

        //输血科反馈结果
        public string BLOOD_TYPE_ABO_OFFER { get; set; }
        public string BLOOD_TYPE_ABO_ACCEPT { get; set; }
        public string BLOOD_TYPE_RHD_OFFER { get; set; }
        public string BLOOD_TYPE_RHD_ACCEPT { get; set; }
        public string IRREGULAR_ANTIBODY_OFFER { get; set; }
        public string IRREGULAR_ANTIBODY_ACCEPT { get; set; }
        public string MATCH_BLOOD_WAY { get; set; }
        public string MATCH_BLOOD_RESULT { get; set; }
        public string EYE_WATCH_RESULT { get; set; }
        public string OTHER_EYE_WATCH_RESULT { get; set; }
        public string OTHER_OPTIONS { get; set; }
        public string DAGT_OFFER { get; set; }
        public string DAGT_ACCEPT { get; set; }
        public string TRANSFUSION_OPTIONS { get; set; }
        public string RE_RESULT { get; set; }
        public string ZK_OPTIONS { get; set; }
        public string CHECK_EXPERIMENT_RECORD { get; set; }
        public string CHECK_BLOOD_TYPE { get; set; }
        public string HEAD_DEPT_CHECK { get; set; }

        //输血科、血液管理办公室
        public DateTime? TRANSFUSION_DEPT_REPORT_TIME { get; set; }
        public string TRANSFUSION_DEPT_REPORTER { get; set; }
        public string TRANSFUSION_USER_SYS_ID { get; set; }
        public string BLOOD_STATION_OPTIONS { get; set; }
        public DateTime? BLOOD_STATION_REPORT_TIME { get; set; }
        public string BLOOD_STATION_REPORTER { get; set; }
        public string BLOOD_STATION_USER_SYS_ID { get; set; }
        public string BLOOD_STATION_LY { get; set; }

        //上报人职务、班次、是否合格
        public decimal? REPORT_POSITION { get; set; }
        public string REPORT_POSITION_OTHER { get; set; }
        public string BAN_CI { get; set; }
        /// <summary>
        /// A nullable decimal, so null and any number are possible, not just a yes/no value.
        /// </summary>
        public decimal? ISQUALIFIED { get; set; }

        //专家讨论
        public string DISCUSS_DEPT { get; set; }
        public DateTime? DISCUSS_DATE { get; set; }
        public string DISCUSS_HOST { get; set; }
        public string DISCUSS_TAKER { get; set; }
        public string DISCUSS_PARTICIPANTS { get; set; }
        public string DISCUSS_EVENT_COURSE { get; set; }
        public string DISCUSS_SCIENTIFIC_COMMITTEE { get; set; }
        public string DISCUSS_DEPT_OPINIONS { get; set; }
        public string DISCUSS_MEASURES { get; set; }
    }
}
