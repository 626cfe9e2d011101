/*
 * Holds one drug abuse survey as a parent object with a list of drugs used. The parent groups
 * patient details, use circumstances, free text for other options, and the reporter. Single-choice
 * answers are strings, and several have an OTHER_ string beside them that is stored independently.
 * The drug list starts null, and no code here fills it or copies CARD_NO into the child rows.
 */
using System;
using System.Collections.Generic;

namespace ZYModel.ZYAERS
{
    /// <summary>
    /// 吸毒报表新修订（母），表 DRUG_ABUSE_SURVEY_NEW；所用药物为子表 DRUG_ABUSE_SURVEY_NEW_CHILD
    /// </summary>
    public class DRUG_ABUSE_SURVEY_NEW
    {
        /// <summary>
        /// Nullable, so a survey can be built and filled before an id exists.
        /// </summary>
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? FILL_FORM_DATE { get; set; }
        public string CONSULTATION_TYPE { get; set; }
        public string OUTPATIENT_NUM { get; set; }

        //患者信息
        public string P_NAME { get; set; }
        public string P_SEX { get; set; }
        /// <summary>
        /// Only the birth date is kept; there is no separate age property.
        /// </summary>
        public DateTime? BIRTH_DATE { get; set; }
        public string NATION { get; set; }
        public string HOUSE_REGIST_PROVINCE { get; set; }
        public string HOUSE_REGIST_CITY { get; set; }
        public string HOUSE_REGIST_COUNTY { get; set; }
        public string CURRENT_RESIDENCE_PROVINCE { get; set; }
        public string CURRENT_RESIDENCE_CITY { get; set; }
        public string CURRENT_RESIDENCE_COUNTY { get; set; }
        public string MARRY_STATUS { get; set; }
        public string EMPLOYMENT_STATUS { get; set; }
        public string EDUCTION_DEGREE { get; set; }
        public string PRIMARY_ILL { get; set; }
        public string THIS_CLINICAL_DIAGNOSIS { get; set; }

        //用药情况
        public string IS_SHARED_SYRINGES { get; set; }
        public string USE_DRUG_PLACE { get; set; }
        public string USE_DRUG_DESCRIPTION { get; set; }
        public string DRUG_LEAD_REASULT { get; set; }
        public string PROCESSING_RESULT { get; set; }
        public string MEDICAL_DRUG { get; set; }
        public string NON_MEDICAL_PSY_SUBSTANCES { get; set; }
        /// <summary>
        /// These parent-level selections sit beside per-drug route, reason and source fields in the
        /// child rows; nothing keeps the two levels in step.
        /// </summary>
        public string GIVE_DRUG_ROUTE_SELECT { get; set; }
        public string USE_DRUG_REASON_SELECT { get; set; }
        public string GET_WAY_SELECT { get; set; }

        //“其他”选项的文字
        public string OTHER_MARRY { get; set; }
        public string OTHER_WORK { get; set; }
        public string OTHER_PLACE { get; set; }
        public string OTHER_MEDICAL { get; set; }
        public string OTHER_NO_MEDICAL { get; set; }
        public string OTHER_ROUTE { get; set; }
        public string OTHER_REASON { get; set; }
        public string OTHER_GET { get; set; }
        public string OTHER_NATION { get; set; }
        /// <summary>
        /// Hospital, clinic and drugstore names are separate strings with no link to GET_WAY_SELECT
        /// in this class.
        /// </summary>
        public string HOSPITAL_NAME { get; set; }
        public string INDIVIDUAL_CLINIC { get; set; }
        public string RETAIL_DRUGSTORE { get; set; }

        //报告人
        public string REPORTER { get; set; }
        public string REPORT_DEPT { get; set; }
        public string REPORT_COMPANY { get; set; }
        public string CONTACTS { get; set; }

        /// <summary>
        /// The property has the same name as its element type; it starts null, so assign a list
        /// before adding drug rows.
        /// </summary>
        public IList<DRUG_ABUSE_SURVEY_NEW_CHILD> DRUG_ABUSE_SURVEY_NEW_CHILD { get; set; }
    }
}
