/*
 * Holds one drug adverse-reaction card as settable properties covering both older and newer form
 * layouts, plus two lists of used-drug rows, with no behavior. The card key CARD_ID is a string.
 * State sits in the nullable decimal EXAMINE_VERIFY_RESULT, so state checks must handle null.
 * Suspected and concomitant drugs share the element type DRUG_BAD_ACTION_USED_DRUG; within this
 * class, the list that holds a row is what tells them apart. Both lists are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 药物不良反应/事件报告卡（旧版、新版），表 DRUG_BAD_ACTION；卡号为 CARD_ID，卡片状态为 EXAMINE_VERIFY_RESULT
    /// </summary>
    public class DRUG_BAD_ACTION
    {
        public string CARD_ID { get; set; }
        /// <summary>
        /// With a null state, EXAMINE_VERIFY_RESULT == 1 is false and != 1 is true, so filters
        /// written as inequalities also pick up cards without state.
        /// </summary>
        public decimal? EXAMINE_VERIFY_RESULT { get; set; }
        public string HOSPITAL_ID { get; set; }
        /// <summary>
        /// 报告卡类型
        /// </summary>
        public string CARD_TYPE { get; set; }
        public string ENCODE { get; set; }
        public string NEW_REPORT { get; set; }
        public string REPORT_TYPE { get; set; }
        public string SERIOUS_ADVERSE_REACTE { get; set; }
        public string REPORT_UNIT_TYPE { get; set; }
        public string OTHER_REPORT_UNIT_TYPE { get; set; }

        //患者信息
        public string INOROUT_PAT { get; set; }
        /// <summary>
        /// Two patient identifiers are kept side by side; nothing here requires both or keeps them
        /// consistent.
        /// </summary>
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_IN_HOS_ID { get; set; }
        public string PATOUT_OR_INHOS_RADIO { get; set; }
        public string PAT_NAME { get; set; }
        public string SEX_NAME { get; set; }
        /// <summary>
        /// PAT_AGE and AGE are separate strings, and neither is derived from BIRTH_TIME here, so
        /// the three can disagree.
        /// </summary>
        public string PAT_AGE { get; set; }
        public string AGE { get; set; }
        public string NATION { get; set; }
        /// <summary>
        /// Weight is the only numeric patient measure; null means not entered, which is distinct
        /// from 0.
        /// </summary>
        public decimal? PAT_WEIGHT { get; set; }
        public string CONTACT_PHONE { get; set; }
        public string HEAD_NAME { get; set; }
        public string SPECIAL_PATIENT { get; set; }
        public string SPECIAL_PATIENT_TYPE { get; set; }
        public string OTHER_SPECIAL_PATIENT { get; set; }
        public string PAST_DIAGNOSE_NAME { get; set; }
        public string HOSPITAL_NAME { get; set; }
        public string OUT_OR_IN_CODE { get; set; }
        /// <summary>
        /// Past and family reaction answers each pair a choice string with a _DES string stored
        /// independently of it.
        /// </summary>
        public string PAST_DRUG_BAD_ACTION { get; set; }
        public string PAST_DRUG_BAD_ACTION_DES { get; set; }
        public string FAMILY_DRUG_BAD_ACTION { get; set; }
        public string FAMILY_DRUG_BAD_ACTION_DES { get; set; }
        public string RELATED_IMPORT_INFO { get; set; }
        public string ALLERGIC_HISTORY { get; set; }
        public string OTHER_RELATED_IMPORT_INFO { get; set; }

        //不良反应过程及结果
        public string DRUG_BAD_ACTION_NAME { get; set; }
        public DateTime? DRUG_BAD_ACTION_TIME { get; set; }
        public string DRUG_BAD_ACTION_PROCESS { get; set; }
        /// <summary>
        /// Grade, child and child-node values are independent nullable decimals, so later slots may
        /// be null while the grade is set.
        /// </summary>
        public decimal? EVENT_GRATE { get; set; }
        public decimal? EVENT_GRATE_CHILD { get; set; }
        public decimal? EVENT_GRATE_CHILD_NODES { get; set; }
        public string DRUG_BAD_ACTION_RESULT { get; set; }
        public string DRUG_BAD_ACTION_SEQUELA { get; set; }
        public string DEATH_REASON { get; set; }
        /// <summary>
        /// DEATH_TIME and DEATH_REASON are independent of DRUG_BAD_ACTION_RESULT; nothing here
        /// clears them when the result changes.
        /// </summary>
        public DateTime? DEATH_TIME { get; set; }
        public string SYMPTOM_ALLEVIATE { get; set; }
        public string AGAIN_USE_DRUG_SHOW_BAD { get; set; }
        public string AFFECT_PAST_DIAGNOSE { get; set; }
        public string REPORTER_APPRAISE { get; set; }
        public string REPORTER_AUTOGRAPH { get; set; }
        public string REPORT_UNIT_APPRAISE { get; set; }
        public string REPORT_UNIT_AUTOGRAPH { get; set; }

        //报告人、报告单位
        public string USER_SYS_ID { get; set; }
        public string DEPT_ID { get; set; }
        public string DEPT_NAME { get; set; }
        public string REPORTER_NAME { get; set; }
        public string REPORTER_CONTACT_PHONE { get; set; }
        public string REPORTER_PROFESSION { get; set; }
        public string OTHER_REPORTER_PROFESSION { get; set; }
        public string MAIL_BOX { get; set; }
        public string REPORTER_INFO_AUTOGRAPH { get; set; }
        /// <summary>
        /// The position is a nullable decimal with free text in REPORT_POSITION_OTHER beside it;
        /// the two are set independently.
        /// </summary>
        public decimal? REPORT_POSITION { get; set; }
        public string REPORT_POSITION_OTHER { get; set; }
        public string REPORT_UNIT_NAME { get; set; }
        public string REPORT_UNIT_CONTACTER { get; set; }
        public string REPORT_UNIT_PHONE { get; set; }
        public DateTime? REPORT_DATE { get; set; }
        public string MANUFACTURE_MESSAGE_SOURCE { get; set; }
        public string OTHER_MESSAGE_SOURCE { get; set; }
        public string REMARK { get; set; }
        public string REMARKT { get; set; }
        public string BAN_CI { get; set; }
        /// <summary>
        /// A nullable decimal, not a bool, so null and any number can appear.
        /// </summary>
        public decimal? ISQUALIFIED { get; set; }

        //新版卡片：用药史、病程记录注记、附件、出生日期、剂型
        public string ONLINE_REPORT { get; set; }
        public string IS_IN_COURSE_RECORD { get; set; }
        public string DRUG_BAD { get; set; }
        public string DRUG_BAD1 { get; set; }
        public string DRUG_EVENT { get; set; }
        public string DRUG_EVENT1 { get; set; }
        public string JZ_BAD { get; set; }
        public string JZ_BAD1 { get; set; }
        public string JZ_DRUG { get; set; }
        public string JZ_DRUG1 { get; set; }
        /// <summary>
        /// 是否有附件：1有 0无
        /// </summary>
        public string IS_HAVE_OTHER { get; set; }
        /// <summary>
        /// A nullable birth date; no age field is computed from it in this class.
        /// </summary>
        public DateTime? BIRTH_TIME { get; set; }
        public string DOSAGE_TYPE { get; set; }

        //事件讨论记录
        public string DISCUSS_DEPT { get; set; }
        /// <summary>
        /// DISCUSS_DATE is the only non-string in the discussion block, matching the same block in
        /// ADMIN_ADVERSE_EVENT and ADVERSE_TRANSFUSION_REACTER.
        /// </summary>
        public DateTime? DISCUSS_DATE { get; set; }
        public string DISCUSS_HOST { get; set; }
        public string DISCUSS_TAKER { get; set; }
        public string DISCUSS_PARTICIPANTS { get; set; }
        public string DISCUSS_EVENT_COURSE { get; set; }
        public string DISCUSS_SCIENTIFIC_COMMITTEE { get; set; }
        public string DISCUSS_DEPT_OPINIONS { get; set; }
        public string DISCUSS_MEASURES { get; set; }

        /// <summary>
        /// 怀疑药品
        /// </summary>
        public IList<DRUG_BAD_ACTION_USED_DRUG> SUSPECTED_DRUG_LIST { get; set; }
        /// <summary>
        /// 并用药品
        /// </summary>
        public IList<DRUG_BAD_ACTION_USED_DRUG> COMBINED_DRUG_LIST { get; set; }
    }
}
