/*
 * Holds one drug-abuse monitoring survey as flat properties with no behavior. It covers patient
 * identity and residence, up to three abused drugs, testing and treatment, the reporter, and
 * several numbered free-text fields. AUTO_ID, FILL_FORM_DATE and BIRTH_DATE are the only nullable
 * value types; everything else is a string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 药物滥用监测调查登记表，表 DRUG_ABUSE_SURVEY_LIST
    /// </summary>
    public class DRUG_ABUSE_SURVEY_LIST
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }
        public DateTime? FILL_FORM_DATE { get; set; }

        //患者信息
        public string UNAME { get; set; }
        /// <summary>
        /// As strings, identity and record numbers keep leading zeros and non-digit characters that
        /// a numeric type would lose.
        /// </summary>
        public string ID_CARD_NUM { get; set; }
        public string MADICAL_RECORD_NUM { get; set; }
        /// <summary>
        /// Each address is split into province, city and county strings, so comparing two addresses
        /// takes all three.
        /// </summary>
        public string HOUSEHOLE_REGISTER_PROVINCE { get; set; }
        public string HOUSEHOLE_REGISTER_CITY { get; set; }
        public string HOUSEHOLE_REGISTER_COUNTY { get; set; }
        public string CURRENT_RESIDENCE_PROVINCE { get; set; }
        public string CURRENT_RESIDENCE_CITY { get; set; }
        public string CURRENT_RESIDENCE_COUNTY { get; set; }
        public string SEX { get; set; }
        public string NATION { get; set; }
        /// <summary>
        /// BIRTH_DATE is a date while the FIRST_ABUSE_AGE fields are strings, so age at first use
        /// is stored as entered and not derived from BIRTH_DATE here.
        /// </summary>
        public DateTime? BIRTH_DATE { get; set; }
        public string MARRY_STATUS { get; set; }
        public string EMPLOYMENT_STATUS { get; set; }
        public string EDUCTION_DEGREE { get; set; }

        //滥用情况
        public string FIRST_ABUSE_DRUG_TIME { get; set; }
        public string PAST_DRUG_ABUSE { get; set; }
        /// <summary>
        /// Drugs occupy fixed ONE, TWO and THREE slots of seven fields each, so a record holds at
        /// most three drugs. A fourth has no place, and unused slots stay null.
        /// </summary>
        public string MAIN_ABUSE_DRUG_ONE { get; set; }
        public string FIRST_ABUSE_AGE_ONE { get; set; }
        public string GET_WAY_ONE { get; set; }
        public string USE_WAY_ONE { get; set; }
        public string ABUSE_NUM_ONE { get; set; }
        /// <summary>
        /// Amounts are strings, so totals across the three slots need parsing, and a blank slot
        /// must be skipped rather than parsed.
        /// </summary>
        public string EACH_COUNT_ONE { get; set; }
        public string EACH_PAY_ONE { get; set; }
        public string MAIN_ABUSE_DRUG_TWO { get; set; }
        public string FIRST_ABUSE_AGE_TWO { get; set; }
        public string GET_WAY_TWO { get; set; }
        public string USE_WAY_TWO { get; set; }
        public string ABUSE_NUM_TWO { get; set; }
        public string EACH_COUNT_TWO { get; set; }
        public string EACH_PAY_TWO { get; set; }
        public string MAIN_ABUSE_DRUG_THREE { get; set; }
        public string FIRST_ABUSE_AGE_THREE { get; set; }
        public string GET_WAY_THREE { get; set; }
        public string USE_WAY_THREE { get; set; }
        public string ABUSE_NUM_THREE { get; set; }
        public string EACH_COUNT_THREE { get; set; }
        public string EACH_PAY_THREE { get; set; }
        public string IS_SHARED_SYRINGES { get; set; }
        public string ABUSE_DRUG_MAIN_REASON { get; set; }
        public string ABUSE_DRUG_MAIN_PLACE { get; set; }

        //检测与治疗
        public string BODY_FLUID_TEST { get; set; }
        public string DETECTION_DRUG { get; set; }
        public string HIV_INSPECT { get; set; }
        public string IS_TREATMENT_ACCEPT { get; set; }
        public string IS_FIRST_TREATMENT { get; set; }
        public string DRUG_ABUSE_HISTORY { get; set; }
        public string DIAGNOSTIC_BASIS { get; set; }
        public string DRUG_DEPENDENCE { get; set; }
        public string DRUG_ABUSE { get; set; }

        //报告人
        public string REPORTER { get; set; }
        public string REPORT_UNIT { get; set; }
        public string REPORT_DEPT_CODE { get; set; }

        //“其他”选项的文字
        public string TEXT { get; set; }
        public string TEXT2 { get; set; }
        public string TEXT3 { get; set; }
        public string TEXT6 { get; set; }
        public string TEXT7 { get; set; }
        public string TEXT8 { get; set; }
        public string TEXT19 { get; set; }
        public string TEXT20 { get; set; }
    }
}
