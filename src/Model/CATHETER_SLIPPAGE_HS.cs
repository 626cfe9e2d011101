/*
 * Holds the HS variant of the catheter-slippage report as string-heavy flat properties with no
 * behavior. AUTO_ID, HAPPEN_TIME and REPORT_DATE are the only nullable value types. Fields follow
 * the sections for patient, event course, cause analysis, impact and handling, and reporter.
 * Unlike CATHETER_SLIPPAGE, the object carries no child collection.
 */
using System;

namespace Model
{
    /// <summary>
    /// 导管滑脱病情上报（HS版），表 CATHETER_SLIPPAGE_HS
    /// </summary>
    public class CATHETER_SLIPPAGE_HS
    {
        public decimal? AUTO_ID { get; set; }
        public string CARD_NO { get; set; }

        //患者信息
        public string PAT_IN_HOS_CODE { get; set; }
        public string PAT_SEX { get; set; }
        public string PAT_AGE { get; set; }
        public string PAT_NAME { get; set; }
        public string PAT_DEPT_NAME { get; set; }
        public string PAT_DEPT_ID { get; set; }
        public string DIAGNOSE_NAME { get; set; }
        public string PAT_SENSE { get; set; }
        public string IS_CALM { get; set; }
        public string IS_BOUND { get; set; }
        /// <summary>
        /// Both scores are strings, so any sign or blank is kept as entered; numeric comparison
        /// needs parsing first.
        /// </summary>
        public string SLIPPAGE_SCORE { get; set; }
        public string RASS_SCORE { get; set; }

        //事件经过
        public DateTime? HAPPEN_TIME { get; set; }
        public string BG_NUM { get; set; }
        public string HAVE_ACCOMPANY { get; set; }
        public string IS_IN_SCENE { get; set; }
        public string SCENE_PERSON { get; set; }
        public string OT_SCENE_PERSON { get; set; }
        public string ACTIVITY { get; set; }
        public string OT_ACTIVITY { get; set; }
        public string ERROR_TYPE { get; set; }
        public string SLIPPAGE { get; set; }
        public string PIPING_TYPE { get; set; }
        public string OT_PIPING_TYPE { get; set; }
        public string MATERIAL { get; set; }
        public string RE_INTUBATE { get; set; }
        /// <summary>
        /// Elapsed times are split into hour and minute strings. Total minutes are
        /// hours*60+minutes: "1" and "30" give 90. Nothing here checks that minutes stay below 60.
        /// </summary>
        public string TELL_HOUR { get; set; }
        public string TELL_MINUTE { get; set; }
        public string VISIT_HOUR { get; set; }
        public string VISIT_MINUTE { get; set; }

        //原因分析
        public string HAVE_PROCESS { get; set; }
        public string STANDARD_PROCESS { get; set; }
        public string OT_PROCESS { get; set; }
        public string EVENT_REASON { get; set; }
        public string OT_EVENTREASON { get; set; }
        /// <summary>
        /// The numbered OT_EVENTREASON fields are separate strings with no collection behind them,
        /// so each must be read and written by name.
        /// </summary>
        public string OT_EVENTREASON1 { get; set; }
        public string OT_EVENTREASON2 { get; set; }
        public string OT_EVENTREASON3 { get; set; }
        public string OT_EVENTREASON4 { get; set; }
        public string HHB { get; set; }
        public string POSSIBLE_REASONS { get; set; }
        public string ANALYSIS { get; set; }

        //影响及处理
        public string INFLUENCE { get; set; }
        public string OT_INFLUENCE { get; set; }
        public string HURT { get; set; }
        public string BAD_PERSONS { get; set; }
        public string OT_BAD_PERSONS { get; set; }
        public string TREAT_MEASURES { get; set; }
        public string OT_TREAT_MEASURES1 { get; set; }
        public string OT_TREAT_MEASURES2 { get; set; }
        public string OT_TREAT_MEASURES3 { get; set; }
        public string IMPROVE_MEASURES { get; set; }
        public string EVENT_APPRAISE { get; set; }

        //上报人
        public DateTime? REPORT_DATE { get; set; }
        public string REPORT_DEPT_NAME { get; set; }
        public string REPORT_DEPT_CODE { get; set; }
        public string REPORT_USER_SYS_ID { get; set; }
        public string REPORT_USER_NAME { get; set; }
    }
}
