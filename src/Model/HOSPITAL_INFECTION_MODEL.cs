/*
 * Holds one hospital infection report: the patient and their stay, infection details, predisposing
 * factors, surgery, pathogen testing, the reporter and event grading, and review opinions.
 * Infection sites and their times are held as a list of HOS_INFECT_AREA_DATE objects, alongside
 * the INFECT_AREA_TIME text field. Apart from that list, the class is a set of flat
 * auto-properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 医院感染报告卡，表 HOSPITAL_INFECTION_MODEL（卡号为 INFECT_NO）；感染部位及时间为子表 HOS_INFECT_AREA_DATE
    /// </summary>
    public class HOSPITAL_INFECTION_MODEL
    {
        public decimal? AUTO_ID { get; set; }
        public string INFECT_NO { get; set; }
        public string HOSPITAL_ID { get; set; }

        //患者信息
        public string PAT_NAME { get; set; }
        public DateTime? PAT_IN_HOS_TIME { get; set; }
        public string PAT_IN_HOS_CODE { get; set; }
        public DateTime? PAT_OUT_HOS_TIME { get; set; }
        public string SEX_NAME { get; set; }
        /// <summary>
        /// PAT_IN_HOS_DAYS is text and is not derived from PAT_IN_HOS_TIME and PAT_OUT_HOS_TIME; a
        /// stay from the 1st to the 11th shows 10 days only if that value is computed and stored.
        /// </summary>
        public string PAT_IN_HOS_DAYS { get; set; }
        public string PAT_AGE { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string HOSPITAL_EXPENSES { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }

        //感染情况
        public DateTime? INFECT_DATE { get; set; }
        public string INFECT_DEPT { get; set; }
        public string PROGNOSIS { get; set; }
        /// <summary>
        /// INFECT_AREA_TIME is a single string, separate from the HOSPITAL_INFECT_AREA_DATE list,
        /// and nothing here keeps the two in step.
        /// </summary>
        public string INFECT_AREA_TIME { get; set; }
        public string INFECT_DISEASE_PROGNOSIS { get; set; }

        //易感因素
        public string URINARY_CATHE { get; set; }
        public string ARTERIOVENOUS_INTUBATE { get; set; }
        public string BREATH_MACHINE { get; set; }
        public string IMMUNO_SUPPRE_SU { get; set; }
        public string CHEMOTHERAPY_RADIOTHER { get; set; }

        //手术情况
        public string OPERATOR_NAME { get; set; }
        public string ACT_OPERATOR { get; set; }
        public DateTime? DATE_OF_SURGERY { get; set; }
        public string OPERATOR_TIME { get; set; }
        public string ANAESTHESIA_TYPE { get; set; }
        public string AOUNDS_TYPE { get; set; }
        public string EMERGENCY_OPERATOR { get; set; }

        //病原学检查
        public string ETIOLOG_EXAMINATE { get; set; }
        public DateTime? SEND_TIME { get; set; }
        public string SAMPLE_NAME { get; set; }
        public string CHECK_METHOD { get; set; }
        public string DRUG_SENSITE_TEST { get; set; }
        public string DRUG_SENSITE_TEST_SPECIFIC { get; set; }

        //上报信息
        public DateTime? REPORT_DATA { get; set; }
        public string REPORT_NAME { get; set; }
        public string USER_SYS_ID { get; set; }
        public string DEPT_ID { get; set; }
        public string DEPT_NAME { get; set; }
        /// <summary>
        /// EVENT_GRATE and its two child levels are nullable decimals, so a grade can be set at one
        /// level while the deeper levels stay null.
        /// </summary>
        public decimal? EVENT_GRATE { get; set; }
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string BAN_CI { get; set; }

        //不良描述、原因分析、改进措施及意见
        public string BLMS { get; set; }
        public string BLYYFX { get; set; }
        public string GJCS { get; set; }
        public string HEADNAME { get; set; }
        public string YGOPTION { get; set; }
        /// <summary>
        /// Nothing here requires the members with and without the O suffix, such as OPTIONTIME and
        /// OPTIONTIMEO, to be set together.
        /// </summary>
        public DateTime? OPTIONTIME { get; set; }
        public DateTime? OPTIONTIMEO { get; set; }
        public string OPTIONN { get; set; }
        public string OPTIONO { get; set; }
        public string OPTIONERNAME { get; set; }
        public string OPTIONERNAMEO { get; set; }

        /// <summary>
        /// 感染部位及感染时间（子表）
        /// </summary>
        public IList<HOS_INFECT_AREA_DATE> HOSPITAL_INFECT_AREA_DATE { get; set; }
    }
}
