/*
 * Counts nursing report cards by reporting department for one option of one form field. Each
 * public method passes DeptItemCount one of four card sources, a field name, the option text and a
 * count column name. The sources are drug error, fall and catheter slippage cards, plus nurse
 * event detail rows joined to their parent cards. DeptItemCount runs the query and renames the
 * count column. strWhere and selectType pass unchanged to StatisticCards.Where. Count column names
 * repeat across fields, for example ISCOUNT, so a table alone does not show which field was
 * counted.
 */
using System.Data;

namespace ZYDAL.SummaryStatistics
{
    /// <summary>
    /// 护理部科室统计：护理报告卡某一项选了某个选项的卡片按上报科室计数，REPORT_DEPT_ID、REPORT_DEPT_NAME 及该选项的计数列；
    /// 给药类错误为 DRUG_ERROR，跌倒坠床为 FALL_EVENT_NEW，导管滑脱为 CATHETER_SLIPPAGE，压力性损伤及标本、沟通、输血输液、意外、手术、其他类为
    /// 护理不良事件的分类明细卡 NURSE_EVENT_ARR（按指向它的护理卡片的卡号、上报日期、上报科室）；多选项以逗号分隔，选中其一即计入；
    /// strWhere 中的 REPLACE_REPORT_DATE_NAME、REPLACE_REPORT_DEPT_NAME 同汇总统计
    /// </summary>
    public partial interface ISummaryStatistics
    {
        /// <summary>
        /// 给药类错误上报表：错误药品是否发给患者（SENT_TO_PAT）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorIS(string strWhere, string selectType);
        /// <summary>
        /// Pairs with GetDeptStatisticForDrugErrorIS on the same field. A card listing both 是 and 否
        /// appears in both results.
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorNO(string strWhere, string selectType);

        /// <summary>
        /// 给药类错误上报表：是否使用（IS_USE）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorISUSE(string strWhere, string selectType);
        /// <summary>
        /// Reads IS_USE but returns NOCOUNT, the same column name as the SENT_TO_PAT count.
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorNOUSE(string strWhere, string selectType);

        /// <summary>
        /// 给药类错误上报表：发生错误人员（ERROR_PERSON）：SXSCOUNT 实习生、LZSCOUNT 轮转生、HSCOUNT 护士、hsCOUNT 护师、ZGCOUNT 主管护师、JXHSCOUNT 进修护士、HZJSCOUNT 患者家属
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorSXS(string strWhere, string selectType);
        /// <summary>
        /// Each ERROR_PERSON option has its own method. A card naming several persons is counted
        /// once under each of them.
        /// </summary>
        DataTable GetDeptStatisticForDrugErrorLZS(string strWhere, string selectType);
        DataTable GetDeptStatisticForDrugErrorHS(string strWhere, string selectType);
        DataTable GetDeptStatisticForDrugErrorhs(string strWhere, string selectType);
        DataTable GetDeptStatisticForDrugErrorZG(string strWhere, string selectType);
        DataTable GetDeptStatisticForDrugErrorJXHS(string strWhere, string selectType);
        DataTable GetDeptStatisticForDrugErrorHZJS(string strWhere, string selectType);

        /// <summary>
        /// 给药类错误上报表：给药类错误类型（DRUGE_RROR_TYPE）：LGYCOUNT 漏给药、GYPZCWCOUNT 给药品种错误、GYJLCWCOUNT 给药剂量错误、GYSJCWCOUNT 给药时间错误、GYDXCWCOUNT 给药对象错误、GYTJCWCOUNT 给药途径错误、HLYWWSCOUNT 化疗药物外渗、FHLYWWSCOUNT 非化疗药物外渗、CFGYCOUNT 重复给药、GYSXCWCOUNT 给药顺序错误、CZPWJJCOUNT 存在配伍禁忌、JJZSCOUNT 禁忌证使用、GYPCCWCOUNT 给药频次错误、RMCWCOUNT 溶媒错误、GYJSCWCOUNT 给药计算错误、JMBFZCOUNT 静脉并发症
        /// </summary>
        DataTable GetDeptStatisticForLGYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYPZCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYJLCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYSJCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYDXCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYTJCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHLYWWSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFHLYWWSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCFGYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYSXCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCZPWJJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJJZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYPCCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForRMCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYJSCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJMBFZCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 给药类错误上报表：引发错误原因（ERROR_REASON）：YMXSCOUNT 药名相似、WGXSCOUNT 外观相似、CFBRBQCOUNT 处方辨认不清、SXCOUNT 书写、HWXLCOUNT 货位相邻、KTYZCOUNT 口头医嘱、FZCWCOUNT 复制错误、XSBCDCOUNT 巡视不彻底、BQMHCOUNT 标签模糊、ZCCWCOUNT 转抄错误、DKSJZCOUNT 多科室间转科、HJCOUNT 环境、HSPLCOUNT 护士疲劳、ZSQQCOUNT 知识欠缺、PXBZCOUNT 培训不足、JSBSLCOUNT 技术不熟练、SBGZCOUNT 设备故障、CDZDZXBYGCOUNT 查对制度执行不严格、SFSBZDZXBYGCOUNT 身份识别制度执行不严格、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForYMXSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWGXSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCFBRBQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHWXLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForKTYZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFZCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXSBCDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticBQMHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticZCCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDKSJZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHSPLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZSQQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForPXBZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJSBSLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSBGZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCDZDZXBYGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSFSBZDZXBYGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 标本类护理不良事件（SPECIMEN_TYPE）：DXCWCOUNT 对象错误、CJSJCWCOUNT 采集时间错误、TMTCCOUNT 条码贴错、BBYSHDSCOUNT 标本运送后丢失、JCXMLJCOUNT 检查项目漏检、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForDXCWCOUNT(string strWhere, string selectType);
        /// <summary>
        /// Returns its count as CJSJCWCOUNT, not under the spelling used in the method name.
        /// </summary>
        DataTable GetDeptStatisticForCJSHCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForTMTCCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBBYSHDSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJCXMLJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT1(string strWhere, string selectType);

        /// <summary>
        /// 沟通类护理不良事件（COMMUNICATE_TYPE）：YYHSTGJCOUNT 与医护人员沟通不及时、HZTSCOUNT 患者投诉、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForYYHSTGJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHZTSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT2(string strWhere, string selectType);

        /// <summary>
        /// 输血输液类护理不良事件（TRANSFUSION_TYPE）：DXCWCOUNT 对象错误、JXHJLCWCOUNT 剂型或剂量错误、BZDPSCOUNT 包装袋破损、YTHXYZPBWRCOUNT 液体或血液制品被污染、YYWSHYCCOUNT 药液外渗或溢出、JMYCOUNT 静脉炎、GLDSPSYWCOUNT 管路堵塞破损移位、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForDXCWCOUNT1(string strWhere, string selectType);
        DataTable GetDeptStatisticForJXHJLCWCOUNT(string strWhere, string selectType);
        /// <summary>
        /// The returned column is BZDPSCOUNT, without the doubled COUNT of the method name.
        /// </summary>
        DataTable GetDeptStatisticForBZDPSCOUNTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYTHXYZPBWRCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYYWSHYCCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJMYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGLDSPSYWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT3(string strWhere, string selectType);

        /// <summary>
        /// 意外事件类护理不良事件（ACCIDENT_TYPE）：SHTSCOUNT 烧伤烫伤、YSYWCOUNT 噎食异物、ZCHZSCOUNT 自残或自杀、ZSCOUNT 走失、YPTWBCOUNT 咬破体温表、WXHZXCOUNT 误吸或窒息、ZYBLCOUNT 职业暴露、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForSHTSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYSYWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZCHZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYPTWBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWXHZXCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZYBLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT4(string strWhere, string selectType);

        /// <summary>
        /// 手术类护理不良事件（OPERATION_TYPE）：TNYLSSWPQXCOUNT 体内遗留手术物品器械、SSWPQXQDCWCOUNT 手术物品器械清点错误、DDZSCOUNT 电刀灼伤、SQZBBCFZYCSSCOUNT 术前准备不充分致延迟手术、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForTNYLSSWPQXCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSSWPQXQDCWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDDZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSQZBBCFZYCSSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT5(string strWhere, string selectType);

        /// <summary>
        /// 其他类护理不良事件（OTHER_CLASSES_TYPE）：XDWPQXDDWJBZCOUNT 消毒物品器械未达到无菌标准、YLQXYQGZCOUNT 医疗器械仪器故障、SYBWLBCZBDCOUNT 输液泵微量泵操作不当、HLWJDSCOUNT 护理文件丢失、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForXDWPQXDDWJBZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYLQXYQGZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSYBWLBCZBDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHLWJDSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT6(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：健康宣教（HEALTH_EDUCATION）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：跌倒地点（FALL_PLACE）：CBCOUNT 床边、BFNCOUNT 病房内、XSJCOUNT 洗手间、ZLCOUNT 走廊、DTCOUNT 电梯、SFDTCOUNT 手扶电梯、LTCOUNT 楼梯、KSJCOUNT 开水间、JDQCOUNT 接待区、BQBGSCOUNT 病区办公室、BQWYNTDCOUNT 病区外院内通道、JYKCOUNT 检验科、STCOUNT 食堂、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForCBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBFNCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXSJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSFDTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForKSJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJDQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBQBGSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBQWYNTDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJYKCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT7(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：从事何活动中（ACTIVITY）：SXCYWSCOUNT 上下床移位时、JCXSJSCOUNT 进出洗手间时、SXJCSCOUNT 上下检查床时、SXLYSCOUNT 上下轮椅时、XZSCOUNT 行走时、GYSCOUNT 更衣时、WCXXSCOUNT 卧床休息时、XJSCOUNT 洗脚时、JCDTSCOUNT 进出电梯时、SXFTSCOUNT 上下扶梯时、SXLTSCOUNT 上下楼梯时、JZSCOUNT 就诊时、CSKFHDSCOUNT 从事康复活动时、BZDCOUNT 不知道、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForSXCYWSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJCXSJSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXJCSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXLYSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGYSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWCXXSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXJSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJCDTSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXFTSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXLTSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJZSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCSKFHDSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBZDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT8(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：体能虚弱（WEAKNESS）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForTNXRIS(string strWhere, string selectType);
        DataTable GetDeptStatisticForTNXRNO(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：视觉障碍（SEE_OBSTACLE）：HAVECOUNT 有、NOHAVECOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForHAVECOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOHAVECOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：睡眠障碍（SLEEP_OBSTACLE）：HAVECOUNT 有、NOHAVECOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForHAVECOUNT1(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOHAVECOUNT1(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：意识障碍（SENSE_OBSTACLE）：HAVECOUNT 有、NOHAVECOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForHAVECOUNT2(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOHAVECOUNT2(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：肢体活动障碍或偏瘫（ACTIVITY_OBSTACLE）：HAVECOUNT 有、NOHAVECOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForHAVECOUNT3(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOHAVECOUNT3(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：家人或其他人员陪伴（ACCOMPANY）：HAVECOUNT 有、NOHAVECOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForHAVECOUNT4(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOHAVECOUNT4(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：24小时内有手术镇静史（IS_OPERATION）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT1(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT1(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：近一年曾有不明原因的跌倒经验（IS_FALL）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT2(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT2(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：步态不稳（UNSTEADY_GAIT）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT3(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT3(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：血糖异常（PATHOGLYCEMIA）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT4(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT4(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：跌倒史（FALL_HISTORY）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT5(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT5(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：超过一个医学诊断（MORE_DIAGNOSIS）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT6(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT6(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：使用降压药镇静药物等特殊药物或麻醉反应（HYPOTENSOR）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT7(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT7(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：静脉输液中使用静脉留置针（VENOUS_TRANSFUSION）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT8(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT8(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：活动能力（ACTIVITY_ABILITY）：HDZRCOUNT 活动自如、XFZQCOUNT 需辅助器、WCBQCOUNT 卧床不起
        /// </summary>
        DataTable GetDeptStatisticForHDZRCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXFZQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWCBQCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：患者携带导管（HAVE_CATHETER）：YGCOUNT 一根、LGCOUNT 两根、SGCOUNT 三根、WUCOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForYGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：排泄改变（EXCRETION_CHANGE）：SHIJINCOUNT 失禁、JPHPFDPXCOUNT 急迫或频繁的排泄、SJQJPHPFDPXCOUNT 失禁且急迫或频繁的排泄、ZHENGCCOUNT 正常
        /// </summary>
        DataTable GetDeptStatisticForSHIJINCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJPHPFDPXCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSJQJPHPFDPXCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZHENGCCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：服用影响意识或活动的药物（USE_DRUGS1）：STJCOUNT 散瞳剂、ZJAMJCOUNT 镇静安眠剂、JYLNJCOUNT 降压利尿剂、ZJKFJCOUNT 镇挛抗癫剂、MZZTJCOUNT 麻醉止痛剂、WUCOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForSTJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZJAMJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJYLNJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZJKFJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForMZZTJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUCOUNT1(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：头晕眩晕体位性低血压（IS_DIZZY）：TOUYCOUNT 头晕、XUANYCOUNT 眩晕、TWXDXYCOUNT 体位性低血压、WUCOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForTOUYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXUANYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForTWXDXYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUCOUNT2(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：既往史（PAST_HISTORY）：GXYSCOUNT 高血压史、TNBSCOUNT 糖尿病史、XZBSCOUNT 心脏病史、NXGYWSCOUNT 脑血管意外史、WUCOUNT 无
        /// </summary>
        DataTable GetDeptStatisticForGXYSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForTNBSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXZBSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForNXGYWSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUCOUNT3(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：行走辅助（WALK_ASSISTANCE、GAIT）：WCXHSZGCOUNT 卧床休息护士照顾、SYSZGZCOUNT 使用手杖拐杖、FKJJXZCOUNT 扶靠家具行走、ZCWCBNHDCOUNT 正常或卧床不能活动、SXZXRWLCOUNT 双下肢虚弱无力、CJHGNZACOUNT 残疾或功能障碍
        /// </summary>
        DataTable GetDeptStatisticForWCXHSZGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSYSZGZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFKJJXZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZCWCBNHDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSXZXRWLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForCJHGNZACOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：认知状态（COGNITIVE_STATE）：ZHENGCHCOUNT 正常、GGZJHDNLHWJZJSXZCOUNT 高估自己活动能力或忘记自己受限制
        /// </summary>
        DataTable GetDeptStatisticForZHENGCHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGGZJHDNLHWJZJSXZCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 跌倒坠床上报表：跌倒原因（FALL_REASON）：YHZJKZKCOUNT 与患者健康状况有关、YZLYWHMZFYCOUNT 与治疗药物或麻醉反应有关、YHJZDWXYZCOUNT 与环境中的危险因素有关、YQTYSCOUNT 与其他因素有关
        /// </summary>
        DataTable GetDeptStatisticForYHZJKZKCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYZLYWHMZFYCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYHJZDWXYZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYQTYSCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：群体类型（GROUP_TYPE）：FPHZCOUNT 肥胖患者、ZZHZCOUNT 重症患者、SSHZCOUNT 手术患者、GXZLHZCOUNT 姑息治疗患者、EKHZCOUNT 儿科患者、DDBXZCOUNT 低蛋白血症、GPGZCOUNT 骨盆骨折、LNSSHZCOUNT 颅脑损伤患者
        /// </summary>
        DataTable GetDeptStatisticForFPHZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZZHZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSSHZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGXZLHZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForEKHZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDDBXZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGPGZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLNSSHZCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：压力损伤来源（PRESSURE_SOURCE）：YWDRCOUNT 院外带入、YNFSCOUNT 院内发生
        /// </summary>
        DataTable GetDeptStatisticForYWDRCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYNFSCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：压力损伤部位（PRESSURE_PLACE）：ZHENBCOUNT 枕部、JIANJBCOUNT 肩胛部、SHOUZCOUNT 手肘、DIWBCOUNT 骶尾部、ZUGCOUNT 足跟、ERDCOUNT 耳朵、JIANFCOUNT 肩峰、LEIBCOUNT 肋部、KUANBCOUNT 髋部、NEIHCOUNT 内踝、WAIHCOUNT 外踝、ERTCOUNT 额头、MIANJCOUNT 面颊、RUFCOUNT 乳房、YINNCOUNT 阴囊、XIGCOUNT 膝盖、ZUZCOUNT 足趾、QITBWCOUNT 其他部位
        /// </summary>
        DataTable GetDeptStatisticForZHENBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJIANJBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHOUZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDIWBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZUGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForERDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJIANFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLEIBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForKUANBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForNEIHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWAIHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForERTCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForMIANJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForRUFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYINNCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXIGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZUZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQITBWCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：压力性损伤分期（STRESS_RANK）：YIQCOUNT 1期、ERQCOUNT 2期、SANQCOUNT 3期、SIQCOUNT 4期、BUKFQCOUNT 不可分期、SHENBZZSSQCOUNT 深部组织损伤期、YILQXXGYLSSCOUNT 医疗器械相关压力损伤
        /// </summary>
        DataTable GetDeptStatisticForYIQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForERQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSANQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSIQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBUKFQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHENBZZSSQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYILQXXGYLSSCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：面积（INJURY_AREA）：YIFCOUNT 1分、ERFCOUNT 2分、SANFCOUNT 3分、SIFCOUNT 4分、WUFCOUNT 5分、LIUFCOUNT 6分、QIFCOUNT 7分、BAFCOUNT 8分、JIUFCOUNT 9分、SHIFCOUNT 10分
        /// </summary>
        DataTable GetDeptStatisticForYIFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForERFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSANFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSIFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLIUFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQIFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForBAFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJIUFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHIFCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：创面组织类型（INJURY_TYPE）：BIHCOUNT 闭合、SHANGPZZCOUNT 上皮组织、ROUYZZCOUNT 肉芽组织、FURCOUNT 腐肉、HUAISZZCOUNT 坏死组织
        /// </summary>
        DataTable GetDeptStatisticForBIHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHANGPZZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForROUYZZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFURCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHUAISZZCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 压力性损伤上报表：渗液量（SEEPAGE_VOLUME）：WUCOUNT 无、SHAOLCOUNT 少量、ZHONGLCOUNT 中量、DALCOUNT 大量
        /// </summary>
        DataTable GetDeptStatisticForWUCOUNT4(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHAOLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZHONGLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDALCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：I类导管（ICATHETER_SCORE）：KOUBQGCGCOUNT 口鼻气管插管、QIGQKDGCOUNT 气管切开导管、DONGJMDGCOUNT 动静脉导管、NAOSYLDGCOUNT 脑室引流导管、XIONGQYLGCOUNT 胸腔引流管、TIXGCOUNT T型管、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForKOUBQGCGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQIGQKDGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDONGJMDGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForNAOSYLDGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXIONGQYLGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForTIXGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT9(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：II类导管（IICATHETER_SCORE）：SHENJMDGCOUNT 深静脉导管、SANQGCOUNT 三腔管、SHUANGTGCOUNT 双套管、FUYYLCOUNT 负压引流、GELZLGCOUNT 各类造瘘管、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForSHENJMDGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSANQGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHUANGTGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFUYYLCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGELZLGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT10(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：III类导管（IIICATHETER_SCORE）：XIYGCOUNT 吸氧管、SHUYGCOUNT 输液管、DAONGCOUNT 导尿管、WEIGCOUNT 胃管、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForXIYGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHUYGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDAONGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWEIGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT11(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：意识（SENSE_SCORE）：ZHONGDFZCOUNT 中度烦躁、ZHONGDUFZCOUNT 重度烦躁、QINGDFZCOUNT 轻度烦躁、YISBQCOUNT 意识不清、WUYSZACOUNT 无意识障碍
        /// </summary>
        DataTable GetDeptStatisticForZHONGDFZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZHONGDUFZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQINGDFZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYISBQCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUYSZACOUNT(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：其他（OTHER_SCORE）：YOUECOUNT 幼儿、ENHQKCOUNT 儿难护情况、FEIPCOUNT 肥胖、WUTSQKCOUNT 无特殊情况
        /// </summary>
        DataTable GetDeptStatisticForYOUECOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForENHQKCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForFEIPCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWUTSQKCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：非计划拔管方式（UNPLANNED_METHOD）：ZIBCOUNT 自拔、HUATCOUNT 滑脱、QTCOUNT 其他、ZUSZTQBGCOUNT 阻塞致提前拔管、GANRZTQBGCOUNT 感染致提前拔管、DGCZYYZTQBGCOUNT 导管材质原因致提前拔管
        /// </summary>
        DataTable GetDeptStatisticForZIBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForHUATCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT12(string strWhere, string selectType);
        DataTable GetDeptStatisticForZUSZTQBGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGANRZTQBGCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDGCZYYZTQBGCOUNT(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：是否重新置管（RESET_TUBE）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT9(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT9(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：是否镇静（IS_CALM）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT10(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT10(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：护士(家属)在旁（NURSE_NEARBY）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT11(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT11(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：是否约束（IS_BOUND）：ISCOUNT 是、NOCOUNT 否
        /// </summary>
        DataTable GetDeptStatisticForISCOUNT12(string strWhere, string selectType);
        DataTable GetDeptStatisticForNOCOUNT12(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：患者活动状态（ACTIVITY_STATUS）：FANSSCOUNT 翻身时、GUOCSCOUNT 过床时、ZHUANYSCOUNT 转运时、WOCSCOUNT 卧床时、JIANCSCOUNT 检查时、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForFANSSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForGUOCSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForZHUANYSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForWOCSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForJIANCSCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT13(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：患者因素（PATIENT_FACTORS）：ZAODCOUNT 躁动、YUESZBCOUNT 约束自拔、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForZAODCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYUESZBCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT14(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：医护因素（HEALTH_FACTORS）：YUESBDWCOUNT 约束不到位、DAOGGDBDCOUNT 导管固定不当、SHUHCOUNT 疏忽、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForYUESBDWCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForDAOGGDBDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForSHUHCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT15(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：管理因素（MANAGE_FACTORS）：YUESQFGFCOUNT 约束缺乏规范、QUEFGDGDGFHLCCOUNT 缺乏管道固定规范和流程、LINCPXBZCOUNT 临床培训不足、QUEFGDPGHBGGFCOUNT 缺乏管道评估和报告规范、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForYUESQFGFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQUEFGDGDGFHLCCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForLINCPXBZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQUEFGDPGHBGGFCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT16(string strWhere, string selectType);

        /// <summary>
        /// 导管滑脱上报表：沟通因素（COMMUNICATE_FACTORS）：YIHRYWJXCPXJCOUNT 医护人员未进行床旁宣教、XUANJFSBDCOUNT 宣教方式不当、YIHZJGTBZCOUNT 医患之间沟通不足、QTCOUNT 其他
        /// </summary>
        DataTable GetDeptStatisticForYIHRYWJXCPXJCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForXUANJFSBDCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForYIHZJGTBZCOUNT(string strWhere, string selectType);
        DataTable GetDeptStatisticForQTCOUNT17(string strWhere, string selectType);
    }

    public partial class SummaryStatisticsDAL
    {
        /// <summary>
        /// Repeats REPORT_DEPT_CODE as REPORT_DEPT_ID so that DeptItemCount can group and order on
        /// A.REPORT_DEPT_ID the same way for every source.
        /// </summary>
        private const string DrugErrorCard = "SELECT T.*, T.REPORT_DEPT_CODE AS REPORT_DEPT_ID FROM DRUG_ERROR T";
        /// <summary>
        /// Fall cards get the same department alias. T.* keeps every option column, such as
        /// FALL_PLACE, visible to DeptItemCount.
        /// </summary>
        private const string FallCard = "SELECT T.*, T.REPORT_DEPT_CODE AS REPORT_DEPT_ID FROM FALL_EVENT_NEW T";
        /// <summary>
        /// Catheter slippage cards get the same alias. T.* exposes the score and factor columns,
        /// such as ICATHETER_SCORE, that the catheter methods read.
        /// </summary>
        private const string CatheterCard = "SELECT T.*, T.REPORT_DEPT_CODE AS REPORT_DEPT_ID FROM CATHETER_SLIPPAGE T";
        /// <summary>
        /// Here the option columns sit on NURSE_EVENT_ARR, while state, cancel flag, date and
        /// department come from the MEDICAL_ADVERSE_EVENT card whose NURSE_EVENT_CHILD_CARD_NO
        /// points at the detail row. Only the columns listed here reach DeptItemCount, so a new
        /// detail field must be added to this list. The detail row must have CANCEL_DATA 0 here,
        /// and the parent's CANCEL_DATA is tested later. A detail row linked from two parent cards
        /// yields two rows.
        /// </summary>
        private const string NurseArrCard = "SELECT M.CARD_NO, M.REPORT_CARD_STATE, M.CANCEL_DATA, M.REPORT_DATE, M.REPORT_DEPT_ID, M.REPORT_DEPT_NAME, N.GROUP_TYPE, N.PRESSURE_SOURCE,"
            + " N.PRESSURE_PLACE, N.STRESS_RANK, N.INJURY_AREA, N.INJURY_TYPE, N.SEEPAGE_VOLUME, N.COMMUNICATE_TYPE, N.TRANSFUSION_TYPE, N.OPERATION_TYPE, N.ACCIDENT_TYPE,"
            + " N.OTHER_CLASSES_TYPE, N.SPECIMEN_TYPE FROM NURSE_EVENT_ARR N JOIN MEDICAL_ADVERSE_EVENT M ON M.NURSE_EVENT_CHILD_CARD_NO = N.CARD_NO WHERE N.CANCEL_DATA = 0";

        /// <summary>
        /// 卡片 cards 的 column 选了 value 的按上报科室计数，计数列名为 countColumn（区分大小写，如 hsCOUNT）
        /// </summary>
        private DataTable DeptItemCount(string cards, string column, string value, string countColumn, string strWhere, string selectType)
        {
            // The source becomes subquery A, joined through ProcessLogJoin.L on A.CARD_NO. A card
            // counts when CANCEL_DATA is 0 and REPORT_CARD_STATE is not 10 or 30; a null state
            // reads as 0 and is kept. value must also equal one whole item of the comma-separated
            // column. With value 护师, "护士,护师" counts but "主管护师" alone does not. column is pasted
            // into the SQL, while value is bound. A department without a matching card gets no row
            // rather than a zero.
            DataTable dt = Query("SELECT A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME, COUNT(*) AS ITEM_COUNT FROM (" + cards + ") A" + ProcessLogJoin.L("A.CARD_NO")
                + " WHERE A.CANCEL_DATA = 0 AND COALESCE(A.REPORT_CARD_STATE, 0) NOT IN (10, 30) AND :value = ANY(string_to_array(A." + column + ", ','))"
                + " " + StatisticCards.Where(strWhere, selectType) + " GROUP BY A.REPORT_DEPT_ID, A.REPORT_DEPT_NAME ORDER BY A.REPORT_DEPT_ID", P("value", value)).Tables[0];
            // The SQL alias is fixed as ITEM_COUNT and renamed here, so the caller gets the exact
            // name asked for, such as hsCOUNT. An unquoted alias would not keep that case, because
            // PostgreSQL folds it to lower case. An empty result still carries the renamed column.
            dt.Columns["ITEM_COUNT"].ColumnName = countColumn;
            return dt;
        }
        public DataTable GetDeptStatisticForDrugErrorIS(string strWhere, string selectType)
        {
            // Only the exact item 是 counts. A field left empty matches neither this nor the 否
            // method, so the two counts can sum to less than a department's cards.
            return DeptItemCount(DrugErrorCard, "SENT_TO_PAT", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorNO(string strWhere, string selectType)
        {
            // Counts the 否 item of SENT_TO_PAT. A department whose cards all say 是 is absent from
            // this table.
            return DeptItemCount(DrugErrorCard, "SENT_TO_PAT", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorISUSE(string strWhere, string selectType)
        {
            // Reads IS_USE instead of SENT_TO_PAT but returns the same column name, ISCOUNT, so
            // the two results cannot be told apart by column.
            return DeptItemCount(DrugErrorCard, "IS_USE", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorNOUSE(string strWhere, string selectType)
        {
            // Counts 否 in IS_USE. An empty or null IS_USE never matches, because it splits into no
            // item equal to 否.
            return DeptItemCount(DrugErrorCard, "IS_USE", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorSXS(string strWhere, string selectType)
        {
            // A card naming "实习生,护士" adds one to SXSCOUNT and one to HSCOUNT, so the person counts
            // can exceed the card count.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "实习生", "SXSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorLZS(string strWhere, string selectType)
        {
            // 轮转生 must be a whole item of ERROR_PERSON, so a spelling with extra characters around
            // it is not counted.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "轮转生", "LZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorHS(string strWhere, string selectType)
        {
            // Matches 护士 only as a whole item, so 进修护士 on a card does not add to HSCOUNT.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "护士", "HSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorhs(string strWhere, string selectType)
        {
            // The column is lower-case hsCOUNT to keep it apart from HSCOUNT. A card listing only
            // 主管护师 is not counted here, even though 护师 is part of that text.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "护师", "hsCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorZG(string strWhere, string selectType)
        {
            // Counts a whole 主管护师 item. It shares no count with the 护师 method, although one text
            // contains the other.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "主管护师", "ZGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorJXHS(string strWhere, string selectType)
        {
            // A card listing 进修护士 counts here and not under HSCOUNT, since items are compared
            // whole.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "进修护士", "JXHSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDrugErrorHZJS(string strWhere, string selectType)
        {
            // Family members are one more ERROR_PERSON item. Summing the seven person methods can
            // exceed a department's card total when several persons are listed.
            return DeptItemCount(DrugErrorCard, "ERROR_PERSON", "患者家属", "HZJSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLGYCOUNT(string strWhere, string selectType)
        {
            // The field name goes into the SQL text verbatim, so DRUGE_RROR_TYPE must match the
            // DRUG_ERROR column name exactly.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "漏给药", "LGYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYPZCWCOUNT(string strWhere, string selectType)
        {
            // Error types are multi-select, so a card listing 给药品种错误 and 给药剂量错误 adds to both
            // GYPZCWCOUNT and GYJLCWCOUNT.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药品种错误", "GYPZCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYJLCWCOUNT(string strWhere, string selectType)
        {
            // A department with no card listing 给药剂量错误 is absent from this table instead of
            // appearing with 0.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药剂量错误", "GYJLCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYSJCWCOUNT(string strWhere, string selectType)
        {
            // The list is split on bare commas, so a stray space as in "漏给药, 给药时间错误" keeps the
            // second item from matching.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药时间错误", "GYSJCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYDXCWCOUNT(string strWhere, string selectType)
        {
            // 给药对象错误 here is a drug error type. The 对象错误 options of the specimen and transfusion
            // fields are counted by other methods on NURSE_EVENT_ARR.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药对象错误", "GYDXCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYTJCWCOUNT(string strWhere, string selectType)
        {
            // Like every drug error count, this one reads only cards with CANCEL_DATA 0 whose
            // state is not 10 or 30.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药途径错误", "GYTJCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHLYWWSCOUNT(string strWhere, string selectType)
        {
            // Only the exact item 化疗药物外渗 matches, so a card listing 非化疗药物外渗 does not add to
            // HLYWWSCOUNT.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "化疗药物外渗", "HLYWWSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFHLYWWSCOUNT(string strWhere, string selectType)
        {
            // Counted apart from HLYWWSCOUNT even though its text ends with 化疗药物外渗, because items
            // are compared whole.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "非化疗药物外渗", "FHLYWWSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCFGYCOUNT(string strWhere, string selectType)
        {
            // The count is per card: listing 重复给药 twice in one field still adds only one.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "重复给药", "CFGYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYSXCWCOUNT(string strWhere, string selectType)
        {
            // Rows come back ordered by REPORT_DEPT_ID, and only departments with at least one
            // 给药顺序错误 card appear.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药顺序错误", "GYSXCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCZPWJJCOUNT(string strWhere, string selectType)
        {
            // The item must include its leading 存在; the shorter text 配伍禁忌 alone would not match.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "存在配伍禁忌", "CZPWJJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJJZSCOUNT(string strWhere, string selectType)
        {
            // 禁忌证使用 is compared character for character, so an item written with 症 instead of 证 is
            // not counted.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "禁忌证使用", "JJZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYPCCWCOUNT(string strWhere, string selectType)
        {
            // Any date or department limit comes only from strWhere, which StatisticCards.Where
            // receives together with selectType.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药频次错误", "GYPCCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForRMCWCOUNT(string strWhere, string selectType)
        {
            // An empty or null DRUGE_RROR_TYPE never matches 溶媒错误, so such cards add to no type
            // count.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "溶媒错误", "RMCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYJSCWCOUNT(string strWhere, string selectType)
        {
            // A department appears only if at least one of its valid cards lists 给药计算错误.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "给药计算错误", "GYJSCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJMBFZCOUNT(string strWhere, string selectType)
        {
            // JMBFZCOUNT is the last of the sixteen drug error type counts. Each count is a
            // separate query over the same cards.
            return DeptItemCount(DrugErrorCard, "DRUGE_RROR_TYPE", "静脉并发症", "JMBFZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYMXSCOUNT(string strWhere, string selectType)
        {
            // Reasons are multi-select, so a card naming 药名相似 and 外观相似 counts once in YMXSCOUNT
            // and once in WGXSCOUNT.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "药名相似", "YMXSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWGXSCOUNT(string strWhere, string selectType)
        {
            // 外观相似 must stand as its own item of ERROR_REASON. A reason text that merely contains
            // it does not count.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "外观相似", "WGXSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCFBRBQCOUNT(string strWhere, string selectType)
        {
            // A department missing from the result had no valid card listing 处方辨认不清 under the
            // given conditions.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "处方辨认不清", "CFBRBQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXCOUNT(string strWhere, string selectType)
        {
            // 书写 must be the entire item, so a longer entry such as 书写错误 is not counted here.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "书写", "SXCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHWXLCOUNT(string strWhere, string selectType)
        {
            // Counts whole 货位相邻 items, one per card, grouped by the reporting department id and
            // name.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "货位相邻", "HWXLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForKTYZCOUNT(string strWhere, string selectType)
        {
            // The value 口头医嘱 is bound as a parameter, while the field name ERROR_REASON is pasted
            // into the SQL.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "口头医嘱", "KTYZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFZCWCOUNT(string strWhere, string selectType)
        {
            // A card whose ERROR_REASON lists 复制错误 and 转抄错误 adds one to FZCWCOUNT and one to
            // ZCCWCOUNT.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "复制错误", "FZCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXSBCDCOUNT(string strWhere, string selectType)
        {
            // Cancelled cards, and cards in state 10 or 30, are left out of this reason count as
            // of all others.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "巡视不彻底", "XSBCDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticBQMHCOUNT(string strWhere, string selectType)
        {
            // Follows the same ERROR_REASON pattern with the whole item 标签模糊 and returns
            // BQMHCOUNT.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "标签模糊", "BQMHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticZCCWCOUNT(string strWhere, string selectType)
        {
            // Counts 转抄错误 only as a whole item. Its text does not overlap 复制错误, which has its own
            // count.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "转抄错误", "ZCCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDKSJZCOUNT(string strWhere, string selectType)
        {
            // 多科室间转科 is matched as the full phrase, so an item reading only 转科 is not counted.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "多科室间转科", "DKSJZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHJCOUNT(string strWhere, string selectType)
        {
            // 环境 is matched whole, so a reason written as 环境因素 is not counted.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "环境", "HJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHSPLCOUNT(string strWhere, string selectType)
        {
            // Departments are grouped by both REPORT_DEPT_ID and REPORT_DEPT_NAME. One id stored
            // with two names yields two rows.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "护士疲劳", "HSPLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZSQQCOUNT(string strWhere, string selectType)
        {
            // Counts cards listing 知识欠缺. Since a card may list several reasons, the reason columns
            // do not add up to the card total.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "知识欠缺", "ZSQQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForPXBZCOUNT(string strWhere, string selectType)
        {
            // Whole-item match on 培训不足; the result is empty when no valid card lists it.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "培训不足", "PXBZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJSBSLCOUNT(string strWhere, string selectType)
        {
            // 技术不熟练 counts once per card, however many other reasons the card lists.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "技术不熟练", "JSBSLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSBGZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 设备故障 items in ERROR_REASON. Device faults in other forms are counted by
            // their own fields.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "设备故障", "SBGZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCDZDZXBYGCOUNT(string strWhere, string selectType)
        {
            // The long phrase 查对制度执行不严格 must match exactly, and a stray space after a comma breaks
            // the match.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "查对制度执行不严格", "CDZDZXBYGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSFSBZDZXBYGCOUNT(string strWhere, string selectType)
        {
            // Kept apart from the 查对制度 count because the two phrases differ, although both end in
            // 制度执行不严格.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "身份识别制度执行不严格", "SFSBZDZXBYGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT(string strWhere, string selectType)
        {
            // QTCOUNT with 其他 is reused by many fields; this one counts 其他 only in ERROR_REASON of
            // drug error cards.
            return DeptItemCount(DrugErrorCard, "ERROR_REASON", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDXCWCOUNT(string strWhere, string selectType)
        {
            // Reads detail rows through NurseArrCard, so department and state come from the parent
            // nursing card. The transfusion method DXCWCOUNT1 returns the same column name for the
            // same text read from TRANSFUSION_TYPE.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "对象错误", "DXCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCJSHCWCOUNT(string strWhere, string selectType)
        {
            // Counts 采集时间错误 in SPECIMEN_TYPE of detail rows whose parent card is valid.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "采集时间错误", "CJSJCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTMTCCOUNT(string strWhere, string selectType)
        {
            // A detail row linked from two parent cards adds to this count twice, once per joined
            // parent.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "条码贴错", "TMTCCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBBYSHDSCOUNT(string strWhere, string selectType)
        {
            // The item must read 标本运送后丢失 in full; the shorter 丢失 alone is not matched.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "标本运送后丢失", "BBYSHDSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJCXMLJCOUNT(string strWhere, string selectType)
        {
            // Counts whole 检查项目漏检 items. A department appears only when at least one such detail
            // row matches.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "检查项目漏检", "JCXMLJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT1(string strWhere, string selectType)
        {
            // Counts 其他 only in SPECIMEN_TYPE. The numbered QTCOUNT methods each read a different
            // field but return the same column name QTCOUNT.
            return DeptItemCount(NurseArrCard, "SPECIMEN_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYYHSTGJCOUNT(string strWhere, string selectType)
        {
            // Reads COMMUNICATE_TYPE, one of the detail columns that NurseArrCard lists
            // explicitly.
            return DeptItemCount(NurseArrCard, "COMMUNICATE_TYPE", "与医护人员沟通不及时", "YYHSTGJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHZTSCOUNT(string strWhere, string selectType)
        {
            // A detail row listing 患者投诉 and 其他 adds to both HZTSCOUNT and the QTCOUNT of
            // COMMUNICATE_TYPE.
            return DeptItemCount(NurseArrCard, "COMMUNICATE_TYPE", "患者投诉", "HZTSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT2(string strWhere, string selectType)
        {
            // Counts 其他 only within COMMUNICATE_TYPE, under the shared column name QTCOUNT.
            return DeptItemCount(NurseArrCard, "COMMUNICATE_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDXCWCOUNT1(string strWhere, string selectType)
        {
            // Returns the same text and column name as the specimen DXCWCOUNT count, but reads
            // TRANSFUSION_TYPE.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "对象错误", "DXCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJXHJLCWCOUNT(string strWhere, string selectType)
        {
            // The item is the whole phrase 剂型或剂量错误, so entries naming only 剂型 or only 剂量 do not
            // match.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "剂型或剂量错误", "JXHJLCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBZDPSCOUNTCOUNT(string strWhere, string selectType)
        {
            // Counts 包装袋破损 in TRANSFUSION_TYPE of detail rows that are not cancelled.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "包装袋破损", "BZDPSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYTHXYZPBWRCOUNT(string strWhere, string selectType)
        {
            // 液体或血液制品被污染 is compared as one item, including its 或.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "液体或血液制品被污染", "YTHXYZPBWRCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYYWSHYCCOUNT(string strWhere, string selectType)
        {
            // An empty or null TRANSFUSION_TYPE yields no items, so such detail rows never add
            // here.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "药液外渗或溢出", "YYWSHYCCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJMYCOUNT(string strWhere, string selectType)
        {
            // Counts 静脉炎 in transfusion detail rows. The fall form's venous items are separate
            // fields on other cards.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "静脉炎", "JMYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGLDSPSYWCOUNT(string strWhere, string selectType)
        {
            // 管路堵塞破损移位 must match in full; a row listing only 管路堵塞 is not counted.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "管路堵塞破损移位", "GLDSPSYWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT3(string strWhere, string selectType)
        {
            // QTCOUNT for TRANSFUSION_TYPE. The same column name comes back from the other 其他
            // methods.
            return DeptItemCount(NurseArrCard, "TRANSFUSION_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHTSCOUNT(string strWhere, string selectType)
        {
            // Accident types come from ACCIDENT_TYPE on NURSE_EVENT_ARR, with department and date
            // taken from the parent card.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "烧伤烫伤", "SHTSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYSYWCOUNT(string strWhere, string selectType)
        {
            // Counts whole 噎食异物 items, once per joined parent card.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "噎食异物", "YSYWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZCHZSCOUNT(string strWhere, string selectType)
        {
            // 自残或自杀 is one option, so self-harm and suicide are not counted separately.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "自残或自杀", "ZCHZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZSCOUNT(string strWhere, string selectType)
        {
            // 走失 must be the entire item; a longer text that contains it does not match.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "走失", "ZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYPTWBCOUNT(string strWhere, string selectType)
        {
            // Counts 咬破体温表 in ACCIDENT_TYPE. Departments without such a row are missing from the
            // table.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "咬破体温表", "YPTWBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWXHZXCOUNT(string strWhere, string selectType)
        {
            // 误吸或窒息 is matched as a single item, including its 或.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "误吸或窒息", "WXHZXCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZYBLCOUNT(string strWhere, string selectType)
        {
            // Reads NURSE_EVENT_ARR only and does not include cards of kind OIE, which other
            // statistics count as 职业暴露事件.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "职业暴露", "ZYBLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT4(string strWhere, string selectType)
        {
            // QTCOUNT for ACCIDENT_TYPE, counted apart from the other fields' 其他 options.
            return DeptItemCount(NurseArrCard, "ACCIDENT_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTNYLSSWPQXCOUNT(string strWhere, string selectType)
        {
            // Operation types are read from OPERATION_TYPE, one of the detail columns that
            // NurseArrCard must list.
            return DeptItemCount(NurseArrCard, "OPERATION_TYPE", "体内遗留手术物品器械", "TNYLSSWPQXCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSSWPQXQDCWCOUNT(string strWhere, string selectType)
        {
            // 手术物品器械清点错误 is compared whole, so it is not confused with the 体内遗留 option.
            return DeptItemCount(NurseArrCard, "OPERATION_TYPE", "手术物品器械清点错误", "SSWPQXQDCWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDDZSCOUNT(string strWhere, string selectType)
        {
            // Counts 电刀灼伤 once per detail row and parent pair that passes the state and cancel
            // tests.
            return DeptItemCount(NurseArrCard, "OPERATION_TYPE", "电刀灼伤", "DDZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSQZBBCFZYCSSCOUNT(string strWhere, string selectType)
        {
            // The long phrase 术前准备不充分致延迟手术 must match exactly, including every character.
            return DeptItemCount(NurseArrCard, "OPERATION_TYPE", "术前准备不充分致延迟手术", "SQZBBCFZYCSSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT5(string strWhere, string selectType)
        {
            // QTCOUNT for OPERATION_TYPE. A row listing a named option and 其他 adds to both counts.
            return DeptItemCount(NurseArrCard, "OPERATION_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXDWPQXDDWJBZCOUNT(string strWhere, string selectType)
        {
            // OTHER_CLASSES_TYPE is read from the detail row, while the department comes from the
            // linked parent card.
            return DeptItemCount(NurseArrCard, "OTHER_CLASSES_TYPE", "消毒物品器械未达到无菌标准", "XDWPQXDDWJBZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYLQXYQGZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 医疗器械仪器故障 items, kept apart from the drug error reason 设备故障.
            return DeptItemCount(NurseArrCard, "OTHER_CLASSES_TYPE", "医疗器械仪器故障", "YLQXYQGZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSYBWLBCZBDCOUNT(string strWhere, string selectType)
        {
            // 输液泵微量泵操作不当 is one option covering both pumps.
            return DeptItemCount(NurseArrCard, "OTHER_CLASSES_TYPE", "输液泵微量泵操作不当", "SYBWLBCZBDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHLWJDSCOUNT(string strWhere, string selectType)
        {
            // Counts 护理文件丢失. An empty OTHER_CLASSES_TYPE never matches.
            return DeptItemCount(NurseArrCard, "OTHER_CLASSES_TYPE", "护理文件丢失", "HLWJDSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT6(string strWhere, string selectType)
        {
            // QTCOUNT for OTHER_CLASSES_TYPE, the last detail field that shares that column name.
            return DeptItemCount(NurseArrCard, "OTHER_CLASSES_TYPE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT(string strWhere, string selectType)
        {
            // Fall cards with 是 in HEALTH_EDUCATION count here. The other fall yes/no fields
            // return ISCOUNT too, under numbered method names.
            return DeptItemCount(FallCard, "HEALTH_EDUCATION", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT(string strWhere, string selectType)
        {
            // Counts 否 in HEALTH_EDUCATION. A card with the field empty is in neither this count
            // nor ISCOUNT.
            return DeptItemCount(FallCard, "HEALTH_EDUCATION", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCBCOUNT(string strWhere, string selectType)
        {
            // Fall places are multi-select, so a card listing 床边 and 病房内 adds to both CBCOUNT and
            // BFNCOUNT.
            return DeptItemCount(FallCard, "FALL_PLACE", "床边", "CBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBFNCOUNT(string strWhere, string selectType)
        {
            // 病房内 must be a whole item of FALL_PLACE, so 病房 alone is not counted.
            return DeptItemCount(FallCard, "FALL_PLACE", "病房内", "BFNCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXSJCOUNT(string strWhere, string selectType)
        {
            // Counts cards that list 洗手间 as a fall place, grouped by reporting department id and
            // name.
            return DeptItemCount(FallCard, "FALL_PLACE", "洗手间", "XSJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZLCOUNT(string strWhere, string selectType)
        {
            // Whole-item match on 走廊; a place text that merely contains it is not counted.
            return DeptItemCount(FallCard, "FALL_PLACE", "走廊", "ZLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDTCOUNT(string strWhere, string selectType)
        {
            // Only the exact item 电梯 counts, so a card listing 手扶电梯 does not add to DTCOUNT.
            return DeptItemCount(FallCard, "FALL_PLACE", "电梯", "DTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSFDTCOUNT(string strWhere, string selectType)
        {
            // 手扶电梯 is its own option and is counted apart from 电梯.
            return DeptItemCount(FallCard, "FALL_PLACE", "手扶电梯", "SFDTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLTCOUNT(string strWhere, string selectType)
        {
            // Counts 楼梯 as a fall place. Stair activity is counted separately under ACTIVITY.
            return DeptItemCount(FallCard, "FALL_PLACE", "楼梯", "LTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForKSJCOUNT(string strWhere, string selectType)
        {
            // A department with no valid fall card listing 开水间 does not appear in this table.
            return DeptItemCount(FallCard, "FALL_PLACE", "开水间", "KSJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJDQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 接待区 items in FALL_PLACE.
            return DeptItemCount(FallCard, "FALL_PLACE", "接待区", "JDQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBQBGSCOUNT(string strWhere, string selectType)
        {
            // 病区办公室 must match in full, including the 病区 prefix.
            return DeptItemCount(FallCard, "FALL_PLACE", "病区办公室", "BQBGSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBQWYNTDCOUNT(string strWhere, string selectType)
        {
            // 病区外院内通道 is one option, compared character for character.
            return DeptItemCount(FallCard, "FALL_PLACE", "病区外院内通道", "BQWYNTDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJYKCOUNT(string strWhere, string selectType)
        {
            // Counts falls placed at 检验科. The department grouping still uses the reporting
            // department, not the place.
            return DeptItemCount(FallCard, "FALL_PLACE", "检验科", "JYKCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSTCOUNT(string strWhere, string selectType)
        {
            // Whole-item match on 食堂 in FALL_PLACE.
            return DeptItemCount(FallCard, "FALL_PLACE", "食堂", "STCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT7(string strWhere, string selectType)
        {
            // QTCOUNT for FALL_PLACE. The ACTIVITY field's 其他 count comes from
            // GetDeptStatisticForQTCOUNT8.
            return DeptItemCount(FallCard, "FALL_PLACE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXCYWSCOUNT(string strWhere, string selectType)
        {
            // Activities are multi-select, so a card listing 上下床移位时 and 行走时 adds to both counts.
            return DeptItemCount(FallCard, "ACTIVITY", "上下床移位时", "SXCYWSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJCXSJSCOUNT(string strWhere, string selectType)
        {
            // 进出洗手间时 is a separate field value from the place 洗手间; each is counted by its own
            // method.
            return DeptItemCount(FallCard, "ACTIVITY", "进出洗手间时", "JCXSJSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXJCSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 上下检查床时 items in ACTIVITY.
            return DeptItemCount(FallCard, "ACTIVITY", "上下检查床时", "SXJCSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXLYSCOUNT(string strWhere, string selectType)
        {
            // 上下轮椅时 must match exactly, including the trailing 时.
            return DeptItemCount(FallCard, "ACTIVITY", "上下轮椅时", "SXLYSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXZSCOUNT(string strWhere, string selectType)
        {
            // Counts 行走时. The walking-aid options are in WALK_ASSISTANCE and GAIT and are counted
            // elsewhere.
            return DeptItemCount(FallCard, "ACTIVITY", "行走时", "XZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGYSCOUNT(string strWhere, string selectType)
        {
            // Whole-item match on 更衣时 in ACTIVITY.
            return DeptItemCount(FallCard, "ACTIVITY", "更衣时", "GYSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWCXXSCOUNT(string strWhere, string selectType)
        {
            // 卧床休息时 differs from the WALK_ASSISTANCE option 卧床休息护士照顾, which is a different field
            // and count.
            return DeptItemCount(FallCard, "ACTIVITY", "卧床休息时", "WCXXSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXJSCOUNT(string strWhere, string selectType)
        {
            // Counts cards listing 洗脚时. The result is empty when none do.
            return DeptItemCount(FallCard, "ACTIVITY", "洗脚时", "XJSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJCDTSCOUNT(string strWhere, string selectType)
        {
            // 进出电梯时 is an activity and is counted apart from the 电梯 place option.
            return DeptItemCount(FallCard, "ACTIVITY", "进出电梯时", "JCDTSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXFTSCOUNT(string strWhere, string selectType)
        {
            // 上下扶梯时 and 上下楼梯时 differ in one character, and each counts only its own exact item.
            return DeptItemCount(FallCard, "ACTIVITY", "上下扶梯时", "SXFTSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXLTSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 上下楼梯时 items; 上下扶梯时 does not match.
            return DeptItemCount(FallCard, "ACTIVITY", "上下楼梯时", "SXLTSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJZSCOUNT(string strWhere, string selectType)
        {
            // Whole-item match on 就诊时 in ACTIVITY.
            return DeptItemCount(FallCard, "ACTIVITY", "就诊时", "JZSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCSKFHDSCOUNT(string strWhere, string selectType)
        {
            // 从事康复活动时 must match in full, so 康复 alone is not counted.
            return DeptItemCount(FallCard, "ACTIVITY", "从事康复活动时", "CSKFHDSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBZDCOUNT(string strWhere, string selectType)
        {
            // 不知道 is an explicit option, and a card with ACTIVITY left empty does not count here.
            return DeptItemCount(FallCard, "ACTIVITY", "不知道", "BZDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT8(string strWhere, string selectType)
        {
            // QTCOUNT for ACTIVITY, under the same column name as the other 其他 counts.
            return DeptItemCount(FallCard, "ACTIVITY", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTNXRIS(string strWhere, string selectType)
        {
            // Reads WEAKNESS but returns ISCOUNT, the same column name as the HEALTH_EDUCATION
            // count.
            return DeptItemCount(FallCard, "WEAKNESS", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTNXRNO(string strWhere, string selectType)
        {
            // Counts 否 in WEAKNESS and returns the NOCOUNT column.
            return DeptItemCount(FallCard, "WEAKNESS", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHAVECOUNT(string strWhere, string selectType)
        {
            // Visual impairment uses 有 and 无 instead of 是 and 否, and returns HAVECOUNT.
            return DeptItemCount(FallCard, "SEE_OBSTACLE", "有", "HAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOHAVECOUNT(string strWhere, string selectType)
        {
            // Counts 无 in SEE_OBSTACLE. The same text in other fields is counted by their own
            // methods.
            return DeptItemCount(FallCard, "SEE_OBSTACLE", "无", "NOHAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHAVECOUNT1(string strWhere, string selectType)
        {
            // Reads SLEEP_OBSTACLE with the same HAVECOUNT column name as the visual count.
            return DeptItemCount(FallCard, "SLEEP_OBSTACLE", "有", "HAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOHAVECOUNT1(string strWhere, string selectType)
        {
            // Counts 无 for sleep disturbance; an empty field matches neither 有 nor 无.
            return DeptItemCount(FallCard, "SLEEP_OBSTACLE", "无", "NOHAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHAVECOUNT2(string strWhere, string selectType)
        {
            // Reads SENSE_OBSTACLE and returns HAVECOUNT for 有.
            return DeptItemCount(FallCard, "SENSE_OBSTACLE", "有", "HAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOHAVECOUNT2(string strWhere, string selectType)
        {
            // Counts 无 in SENSE_OBSTACLE under NOHAVECOUNT.
            return DeptItemCount(FallCard, "SENSE_OBSTACLE", "无", "NOHAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHAVECOUNT3(string strWhere, string selectType)
        {
            // Reads ACTIVITY_OBSTACLE, the limb or hemiplegia field, and returns HAVECOUNT for 有.
            return DeptItemCount(FallCard, "ACTIVITY_OBSTACLE", "有", "HAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOHAVECOUNT3(string strWhere, string selectType)
        {
            // Counts 无 in ACTIVITY_OBSTACLE.
            return DeptItemCount(FallCard, "ACTIVITY_OBSTACLE", "无", "NOHAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHAVECOUNT4(string strWhere, string selectType)
        {
            // Reads ACCOMPANY and returns HAVECOUNT when someone accompanied the patient.
            return DeptItemCount(FallCard, "ACCOMPANY", "有", "HAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOHAVECOUNT4(string strWhere, string selectType)
        {
            // Counts 无 in ACCOMPANY. Departments with none are absent from the result.
            return DeptItemCount(FallCard, "ACCOMPANY", "无", "NOHAVECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT1(string strWhere, string selectType)
        {
            // Reads IS_OPERATION and returns ISCOUNT for 是.
            return DeptItemCount(FallCard, "IS_OPERATION", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT1(string strWhere, string selectType)
        {
            // Counts 否 in IS_OPERATION.
            return DeptItemCount(FallCard, "IS_OPERATION", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT2(string strWhere, string selectType)
        {
            // Reads IS_FALL, the unexplained-fall field, and returns ISCOUNT for 是.
            return DeptItemCount(FallCard, "IS_FALL", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT2(string strWhere, string selectType)
        {
            // Counts 否 in IS_FALL under NOCOUNT.
            return DeptItemCount(FallCard, "IS_FALL", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT3(string strWhere, string selectType)
        {
            // Reads UNSTEADY_GAIT and returns ISCOUNT for 是.
            return DeptItemCount(FallCard, "UNSTEADY_GAIT", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT3(string strWhere, string selectType)
        {
            // Counts 否 in UNSTEADY_GAIT.
            return DeptItemCount(FallCard, "UNSTEADY_GAIT", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT4(string strWhere, string selectType)
        {
            // Reads PATHOGLYCEMIA and returns ISCOUNT for 是.
            return DeptItemCount(FallCard, "PATHOGLYCEMIA", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT4(string strWhere, string selectType)
        {
            // Counts 否 in PATHOGLYCEMIA.
            return DeptItemCount(FallCard, "PATHOGLYCEMIA", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT5(string strWhere, string selectType)
        {
            // Reads FALL_HISTORY and returns ISCOUNT for 是. It is a different field from IS_FALL.
            return DeptItemCount(FallCard, "FALL_HISTORY", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT5(string strWhere, string selectType)
        {
            // Counts 否 in FALL_HISTORY.
            return DeptItemCount(FallCard, "FALL_HISTORY", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT6(string strWhere, string selectType)
        {
            // Reads MORE_DIAGNOSIS and returns ISCOUNT for 是.
            return DeptItemCount(FallCard, "MORE_DIAGNOSIS", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT6(string strWhere, string selectType)
        {
            // Counts 否 in MORE_DIAGNOSIS.
            return DeptItemCount(FallCard, "MORE_DIAGNOSIS", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT7(string strWhere, string selectType)
        {
            // Reads HYPOTENSOR and returns ISCOUNT for 是. The drug list itself is counted through
            // USE_DRUGS1.
            return DeptItemCount(FallCard, "HYPOTENSOR", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT7(string strWhere, string selectType)
        {
            // Counts 否 in HYPOTENSOR.
            return DeptItemCount(FallCard, "HYPOTENSOR", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT8(string strWhere, string selectType)
        {
            // Reads VENOUS_TRANSFUSION and returns ISCOUNT for 是, the last numbered ISCOUNT on
            // fall cards.
            return DeptItemCount(FallCard, "VENOUS_TRANSFUSION", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT8(string strWhere, string selectType)
        {
            // Counts 否 in VENOUS_TRANSFUSION.
            return DeptItemCount(FallCard, "VENOUS_TRANSFUSION", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHDZRCOUNT(string strWhere, string selectType)
        {
            // Activity ability options are matched whole, so 活动自如 must appear exactly.
            return DeptItemCount(FallCard, "ACTIVITY_ABILITY", "活动自如", "HDZRCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXFZQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 需辅助器 items in ACTIVITY_ABILITY.
            return DeptItemCount(FallCard, "ACTIVITY_ABILITY", "需辅助器", "XFZQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWCBQCOUNT(string strWhere, string selectType)
        {
            // 卧床不起 is counted apart from the GAIT option 正常或卧床不能活动, which is another field.
            return DeptItemCount(FallCard, "ACTIVITY_ABILITY", "卧床不起", "WCBQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYGCOUNT(string strWhere, string selectType)
        {
            // Catheter numbers are text options, so 一根 matches only that written form and a digit
            // would not.
            return DeptItemCount(FallCard, "HAVE_CATHETER", "一根", "YGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 两根 items in HAVE_CATHETER.
            return DeptItemCount(FallCard, "HAVE_CATHETER", "两根", "LGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 三根 items in HAVE_CATHETER.
            return DeptItemCount(FallCard, "HAVE_CATHETER", "三根", "SGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUCOUNT(string strWhere, string selectType)
        {
            // Returns WUCOUNT for 无 in HAVE_CATHETER. USE_DRUGS1, IS_DIZZY and PAST_HISTORY return
            // the same column name.
            return DeptItemCount(FallCard, "HAVE_CATHETER", "无", "WUCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHIJINCOUNT(string strWhere, string selectType)
        {
            // Only the exact item 失禁 counts, so a card with 失禁且急迫或频繁的排泄 does not add here.
            return DeptItemCount(FallCard, "EXCRETION_CHANGE", "失禁", "SHIJINCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJPHPFDPXCOUNT(string strWhere, string selectType)
        {
            // 急迫或频繁的排泄 is matched whole and kept apart from the combined option.
            return DeptItemCount(FallCard, "EXCRETION_CHANGE", "急迫或频繁的排泄", "JPHPFDPXCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSJQJPHPFDPXCOUNT(string strWhere, string selectType)
        {
            // The combined option is its own item. A card choosing it adds neither to SHIJINCOUNT
            // nor to JPHPFDPXCOUNT.
            return DeptItemCount(FallCard, "EXCRETION_CHANGE", "失禁且急迫或频繁的排泄", "SJQJPHPFDPXCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHENGCCOUNT(string strWhere, string selectType)
        {
            // Returns ZHENGCCOUNT for 正常 in EXCRETION_CHANGE. The cognitive 正常 returns
            // ZHENGCHCOUNT instead.
            return DeptItemCount(FallCard, "EXCRETION_CHANGE", "正常", "ZHENGCCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSTJCOUNT(string strWhere, string selectType)
        {
            // Drugs are multi-select in USE_DRUGS1, so a card listing two drugs adds to both
            // counts.
            return DeptItemCount(FallCard, "USE_DRUGS1", "散瞳剂", "STJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZJAMJCOUNT(string strWhere, string selectType)
        {
            // Counts whole 镇静安眠剂 items.
            return DeptItemCount(FallCard, "USE_DRUGS1", "镇静安眠剂", "ZJAMJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJYLNJCOUNT(string strWhere, string selectType)
        {
            // 降压利尿剂 is one option, so an entry listing only 利尿剂 does not match.
            return DeptItemCount(FallCard, "USE_DRUGS1", "降压利尿剂", "JYLNJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZJKFJCOUNT(string strWhere, string selectType)
        {
            // Counts whole 镇挛抗癫剂 items in USE_DRUGS1.
            return DeptItemCount(FallCard, "USE_DRUGS1", "镇挛抗癫剂", "ZJKFJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForMZZTJCOUNT(string strWhere, string selectType)
        {
            // Counts whole 麻醉止痛剂 items in USE_DRUGS1.
            return DeptItemCount(FallCard, "USE_DRUGS1", "麻醉止痛剂", "MZZTJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUCOUNT1(string strWhere, string selectType)
        {
            // Counts 无 in USE_DRUGS1 under WUCOUNT, shared by name with HAVE_CATHETER.
            return DeptItemCount(FallCard, "USE_DRUGS1", "无", "WUCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTOUYCOUNT(string strWhere, string selectType)
        {
            // IS_DIZZY is multi-select, so 头晕 and 眩晕 on one card are each counted.
            return DeptItemCount(FallCard, "IS_DIZZY", "头晕", "TOUYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXUANYCOUNT(string strWhere, string selectType)
        {
            // Counts whole 眩晕 items in IS_DIZZY.
            return DeptItemCount(FallCard, "IS_DIZZY", "眩晕", "XUANYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTWXDXYCOUNT(string strWhere, string selectType)
        {
            // 体位性低血压 must be written in full to match.
            return DeptItemCount(FallCard, "IS_DIZZY", "体位性低血压", "TWXDXYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUCOUNT2(string strWhere, string selectType)
        {
            // Counts 无 in IS_DIZZY under the shared WUCOUNT name.
            return DeptItemCount(FallCard, "IS_DIZZY", "无", "WUCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGXYSCOUNT(string strWhere, string selectType)
        {
            // Past history is multi-select, so a card with 高血压史 and 糖尿病史 adds to both counts.
            return DeptItemCount(FallCard, "PAST_HISTORY", "高血压史", "GXYSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTNBSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 糖尿病史 items in PAST_HISTORY.
            return DeptItemCount(FallCard, "PAST_HISTORY", "糖尿病史", "TNBSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXZBSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 心脏病史 items in PAST_HISTORY.
            return DeptItemCount(FallCard, "PAST_HISTORY", "心脏病史", "XZBSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNXGYWSCOUNT(string strWhere, string selectType)
        {
            // 脑血管意外史 must match in full, including the trailing 史.
            return DeptItemCount(FallCard, "PAST_HISTORY", "脑血管意外史", "NXGYWSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUCOUNT3(string strWhere, string selectType)
        {
            // Counts 无 in PAST_HISTORY; an empty field is not treated as 无.
            return DeptItemCount(FallCard, "PAST_HISTORY", "无", "WUCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWCXHSZGCOUNT(string strWhere, string selectType)
        {
            // Reads WALK_ASSISTANCE. The interface groups these options with GAIT, but each method
            // reads only one field.
            return DeptItemCount(FallCard, "WALK_ASSISTANCE", "卧床休息护士照顾", "WCXHSZGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSYSZGZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 使用手杖拐杖 items in WALK_ASSISTANCE.
            return DeptItemCount(FallCard, "WALK_ASSISTANCE", "使用手杖拐杖", "SYSZGZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFKJJXZCOUNT(string strWhere, string selectType)
        {
            // Counts 扶靠家具行走 in WALK_ASSISTANCE.
            return DeptItemCount(FallCard, "WALK_ASSISTANCE", "扶靠家具行走", "FKJJXZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZCWCBNHDCOUNT(string strWhere, string selectType)
        {
            // Reads GAIT, not WALK_ASSISTANCE, and matches the whole phrase 正常或卧床不能活动.
            return DeptItemCount(FallCard, "GAIT", "正常或卧床不能活动", "ZCWCBNHDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSXZXRWLCOUNT(string strWhere, string selectType)
        {
            // Counts whole 双下肢虚弱无力 items in GAIT.
            return DeptItemCount(FallCard, "GAIT", "双下肢虚弱无力", "SXZXRWLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForCJHGNZACOUNT(string strWhere, string selectType)
        {
            // Counts 残疾或功能障碍 in GAIT as one item.
            return DeptItemCount(FallCard, "GAIT", "残疾或功能障碍", "CJHGNZACOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHENGCHCOUNT(string strWhere, string selectType)
        {
            // Reads COGNITIVE_STATE and returns ZHENGCHCOUNT, not the ZHENGCCOUNT used for
            // excretion.
            return DeptItemCount(FallCard, "COGNITIVE_STATE", "正常", "ZHENGCHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGGZJHDNLHWJZJSXZCOUNT(string strWhere, string selectType)
        {
            // The long cognitive option must match exactly. Only cards carrying that full text
            // count.
            return DeptItemCount(FallCard, "COGNITIVE_STATE", "高估自己活动能力或忘记自己受限制", "GGZJHDNLHWJZJSXZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYHZJKZKCOUNT(string strWhere, string selectType)
        {
            // Fall reasons are multi-select, so one card can add to several of the four reason
            // counts.
            return DeptItemCount(FallCard, "FALL_REASON", "与患者健康状况有关", "YHZJKZKCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYZLYWHMZFYCOUNT(string strWhere, string selectType)
        {
            // Counts whole 与治疗药物或麻醉反应有关 items in FALL_REASON.
            return DeptItemCount(FallCard, "FALL_REASON", "与治疗药物或麻醉反应有关", "YZLYWHMZFYCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYHJZDWXYZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 与环境中的危险因素有关 items in FALL_REASON.
            return DeptItemCount(FallCard, "FALL_REASON", "与环境中的危险因素有关", "YHJZDWXYZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYQTYSCOUNT(string strWhere, string selectType)
        {
            // Counts 与其他因素有关. It returns YQTYSCOUNT, not QTCOUNT.
            return DeptItemCount(FallCard, "FALL_REASON", "与其他因素有关", "YQTYSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFPHZCOUNT(string strWhere, string selectType)
        {
            // Pressure injury fields come from NURSE_EVENT_ARR through NurseArrCard, so GROUP_TYPE
            // must stay in its column list.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "肥胖患者", "FPHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZZHZCOUNT(string strWhere, string selectType)
        {
            // Group types are multi-select, so a row listing 重症患者 and 手术患者 adds to both counts.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "重症患者", "ZZHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSSHZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 手术患者 items in GROUP_TYPE.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "手术患者", "SSHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGXZLHZCOUNT(string strWhere, string selectType)
        {
            // Counts 姑息治疗患者 in GROUP_TYPE.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "姑息治疗患者", "GXZLHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForEKHZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 儿科患者 items in GROUP_TYPE.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "儿科患者", "EKHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDDBXZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 低蛋白血症 items in GROUP_TYPE.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "低蛋白血症", "DDBXZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGPGZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 骨盆骨折 items in GROUP_TYPE.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "骨盆骨折", "GPGZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLNSSHZCOUNT(string strWhere, string selectType)
        {
            // 颅脑损伤患者 is the last group type. A row with GROUP_TYPE empty adds to none of the
            // eight.
            return DeptItemCount(NurseArrCard, "GROUP_TYPE", "颅脑损伤患者", "LNSSHZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYWDRCOUNT(string strWhere, string selectType)
        {
            // PRESSURE_SOURCE separates injuries brought in from outside from those arising in
            // hospital; this counts 院外带入.
            return DeptItemCount(NurseArrCard, "PRESSURE_SOURCE", "院外带入", "YWDRCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYNFSCOUNT(string strWhere, string selectType)
        {
            // Counts 院内发生. A row listing both sources adds to both counts.
            return DeptItemCount(NurseArrCard, "PRESSURE_SOURCE", "院内发生", "YNFSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHENBCOUNT(string strWhere, string selectType)
        {
            // Injury sites are multi-select, so one detail row listing several sites adds to each
            // site's count.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "枕部", "ZHENBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJIANJBCOUNT(string strWhere, string selectType)
        {
            // Counts whole 肩胛部 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "肩胛部", "JIANJBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHOUZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 手肘 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "手肘", "SHOUZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDIWBCOUNT(string strWhere, string selectType)
        {
            // 骶尾部 must match in full, so 骶部 alone is not counted.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "骶尾部", "DIWBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZUGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 足跟 items, kept apart from 足趾.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "足跟", "ZUGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForERDCOUNT(string strWhere, string selectType)
        {
            // Counts whole 耳朵 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "耳朵", "ERDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJIANFCOUNT(string strWhere, string selectType)
        {
            // 肩峰 and 肩胛部 are separate options, each matched whole.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "肩峰", "JIANFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLEIBCOUNT(string strWhere, string selectType)
        {
            // Counts whole 肋部 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "肋部", "LEIBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForKUANBCOUNT(string strWhere, string selectType)
        {
            // Counts whole 髋部 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "髋部", "KUANBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNEIHCOUNT(string strWhere, string selectType)
        {
            // 内踝 and 外踝 are separate options with separate counts.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "内踝", "NEIHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWAIHCOUNT(string strWhere, string selectType)
        {
            // Counts whole 外踝 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "外踝", "WAIHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForERTCOUNT(string strWhere, string selectType)
        {
            // Counts whole 额头 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "额头", "ERTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForMIANJCOUNT(string strWhere, string selectType)
        {
            // Counts whole 面颊 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "面颊", "MIANJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForRUFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 乳房 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "乳房", "RUFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYINNCOUNT(string strWhere, string selectType)
        {
            // Counts whole 阴囊 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "阴囊", "YINNCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXIGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 膝盖 items in PRESSURE_PLACE.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "膝盖", "XIGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZUZCOUNT(string strWhere, string selectType)
        {
            // Counts 足趾, which does not match rows listing only 足跟.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "足趾", "ZUZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQITBWCOUNT(string strWhere, string selectType)
        {
            // Uses 其他部位 instead of 其他 and returns QITBWCOUNT rather than QTCOUNT.
            return DeptItemCount(NurseArrCard, "PRESSURE_PLACE", "其他部位", "QITBWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYIQCOUNT(string strWhere, string selectType)
        {
            // Stages are text items: 1期 matches only that exact item, not 10 or other stage names.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "1期", "YIQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForERQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 2期 items in STRESS_RANK.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "2期", "ERQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSANQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 3期 items in STRESS_RANK.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "3期", "SANQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSIQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 4期 items in STRESS_RANK.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "4期", "SIQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBUKFQCOUNT(string strWhere, string selectType)
        {
            // Counts 不可分期 as one option of STRESS_RANK.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "不可分期", "BUKFQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHENBZZSSQCOUNT(string strWhere, string selectType)
        {
            // 深部组织损伤期 must match in full.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "深部组织损伤期", "SHENBZZSSQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYILQXXGYLSSCOUNT(string strWhere, string selectType)
        {
            // The device-related option lives in STRESS_RANK alongside the stages, so one row may
            // count in both this and a stage count.
            return DeptItemCount(NurseArrCard, "STRESS_RANK", "医疗器械相关压力损伤", "YILQXXGYLSSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYIFCOUNT(string strWhere, string selectType)
        {
            // Whole-item matching keeps 1分 apart from 10分, so a row holding 10分 adds only to
            // SHIFCOUNT.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "1分", "YIFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForERFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 2分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "2分", "ERFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSANFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 3分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "3分", "SANFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSIFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 4分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "4分", "SIFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 5分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "5分", "WUFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLIUFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 6分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "6分", "LIUFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQIFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 7分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "7分", "QIFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBAFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 8分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "8分", "BAFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJIUFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 9分 items in INJURY_AREA.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "9分", "JIUFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHIFCOUNT(string strWhere, string selectType)
        {
            // Counts 10分 only, and it never matches rows holding 1分.
            return DeptItemCount(NurseArrCard, "INJURY_AREA", "10分", "SHIFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForBIHCOUNT(string strWhere, string selectType)
        {
            // Wound tissue types are multi-select in INJURY_TYPE; this counts 闭合.
            return DeptItemCount(NurseArrCard, "INJURY_TYPE", "闭合", "BIHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHANGPZZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 上皮组织 items in INJURY_TYPE.
            return DeptItemCount(NurseArrCard, "INJURY_TYPE", "上皮组织", "SHANGPZZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForROUYZZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 肉芽组织 items in INJURY_TYPE.
            return DeptItemCount(NurseArrCard, "INJURY_TYPE", "肉芽组织", "ROUYZZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFURCOUNT(string strWhere, string selectType)
        {
            // Counts whole 腐肉 items in INJURY_TYPE.
            return DeptItemCount(NurseArrCard, "INJURY_TYPE", "腐肉", "FURCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHUAISZZCOUNT(string strWhere, string selectType)
        {
            // 坏死组织 must match in full, so 坏死 alone is not counted.
            return DeptItemCount(NurseArrCard, "INJURY_TYPE", "坏死组织", "HUAISZZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUCOUNT4(string strWhere, string selectType)
        {
            // Counts 无 in SEEPAGE_VOLUME under WUCOUNT, the same name the fall-card 无 counts use.
            return DeptItemCount(NurseArrCard, "SEEPAGE_VOLUME", "无", "WUCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHAOLCOUNT(string strWhere, string selectType)
        {
            // Counts whole 少量 items in SEEPAGE_VOLUME.
            return DeptItemCount(NurseArrCard, "SEEPAGE_VOLUME", "少量", "SHAOLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHONGLCOUNT(string strWhere, string selectType)
        {
            // Counts whole 中量 items in SEEPAGE_VOLUME.
            return DeptItemCount(NurseArrCard, "SEEPAGE_VOLUME", "中量", "ZHONGLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDALCOUNT(string strWhere, string selectType)
        {
            // Counts whole 大量 items in SEEPAGE_VOLUME.
            return DeptItemCount(NurseArrCard, "SEEPAGE_VOLUME", "大量", "DALCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForKOUBQGCGCOUNT(string strWhere, string selectType)
        {
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "口鼻气管插管", "KOUBQGCGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQIGQKDGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 气管切开导管 items in ICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "气管切开导管", "QIGQKDGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDONGJMDGCOUNT(string strWhere, string selectType)
        {
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "动静脉导管", "DONGJMDGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNAOSYLDGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 脑室引流导管 items in ICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "脑室引流导管", "NAOSYLDGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXIONGQYLGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 胸腔引流管 items in ICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "胸腔引流管", "XIONGQYLGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForTIXGCOUNT(string strWhere, string selectType)
        {
            // T型管 matches with the Latin letter T exactly as written.
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "T型管", "TIXGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT9(string strWhere, string selectType)
        {
            // QTCOUNT for ICATHETER_SCORE. Classes II and III each have their own 其他 count.
            return DeptItemCount(CatheterCard, "ICATHETER_SCORE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHENJMDGCOUNT(string strWhere, string selectType)
        {
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "深静脉导管", "SHENJMDGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSANQGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 三腔管 items in IICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "三腔管", "SANQGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHUANGTGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 双套管 items in IICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "双套管", "SHUANGTGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFUYYLCOUNT(string strWhere, string selectType)
        {
            // Counts whole 负压引流 items in IICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "负压引流", "FUYYLCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGELZLGCOUNT(string strWhere, string selectType)
        {
            // 各类造瘘管 is one option covering all fistula tubes.
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "各类造瘘管", "GELZLGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT10(string strWhere, string selectType)
        {
            // QTCOUNT for IICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IICATHETER_SCORE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXIYGCOUNT(string strWhere, string selectType)
        {
            // Reads IIICATHETER_SCORE; this counts 吸氧管.
            return DeptItemCount(CatheterCard, "IIICATHETER_SCORE", "吸氧管", "XIYGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHUYGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 输液管 items in IIICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IIICATHETER_SCORE", "输液管", "SHUYGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDAONGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 导尿管 items in IIICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IIICATHETER_SCORE", "导尿管", "DAONGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWEIGCOUNT(string strWhere, string selectType)
        {
            // 胃管 is matched whole. 三腔管 in class II is a different field.
            return DeptItemCount(CatheterCard, "IIICATHETER_SCORE", "胃管", "WEIGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT11(string strWhere, string selectType)
        {
            // QTCOUNT for IIICATHETER_SCORE.
            return DeptItemCount(CatheterCard, "IIICATHETER_SCORE", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHONGDFZCOUNT(string strWhere, string selectType)
        {
            // 中度烦躁 and 重度烦躁 differ in one character, and each counts only its exact item.
            return DeptItemCount(CatheterCard, "SENSE_SCORE", "中度烦躁", "ZHONGDFZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHONGDUFZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 重度烦躁 items in SENSE_SCORE.
            return DeptItemCount(CatheterCard, "SENSE_SCORE", "重度烦躁", "ZHONGDUFZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQINGDFZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 轻度烦躁 items in SENSE_SCORE.
            return DeptItemCount(CatheterCard, "SENSE_SCORE", "轻度烦躁", "QINGDFZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYISBQCOUNT(string strWhere, string selectType)
        {
            // Counts whole 意识不清 items in SENSE_SCORE.
            return DeptItemCount(CatheterCard, "SENSE_SCORE", "意识不清", "YISBQCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUYSZACOUNT(string strWhere, string selectType)
        {
            // 无意识障碍 is one item and does not add to any 无 count.
            return DeptItemCount(CatheterCard, "SENSE_SCORE", "无意识障碍", "WUYSZACOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYOUECOUNT(string strWhere, string selectType)
        {
            // Reads OTHER_SCORE; this counts 幼儿.
            return DeptItemCount(CatheterCard, "OTHER_SCORE", "幼儿", "YOUECOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForENHQKCOUNT(string strWhere, string selectType)
        {
            // Counts whole 儿难护情况 items in OTHER_SCORE.
            return DeptItemCount(CatheterCard, "OTHER_SCORE", "儿难护情况", "ENHQKCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFEIPCOUNT(string strWhere, string selectType)
        {
            // Counts 肥胖 on catheter cards. The pressure injury 肥胖患者 is a different field and
            // count.
            return DeptItemCount(CatheterCard, "OTHER_SCORE", "肥胖", "FEIPCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWUTSQKCOUNT(string strWhere, string selectType)
        {
            // Counts whole 无特殊情况 items in OTHER_SCORE.
            return DeptItemCount(CatheterCard, "OTHER_SCORE", "无特殊情况", "WUTSQKCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZIBCOUNT(string strWhere, string selectType)
        {
            // Removal methods are counted per option in UNPLANNED_METHOD; this one is 自拔.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "自拔", "ZIBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForHUATCOUNT(string strWhere, string selectType)
        {
            // Counts whole 滑脱 items in UNPLANNED_METHOD.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "滑脱", "HUATCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT12(string strWhere, string selectType)
        {
            // QTCOUNT for UNPLANNED_METHOD.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZUSZTQBGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 阻塞致提前拔管 items in UNPLANNED_METHOD.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "阻塞致提前拔管", "ZUSZTQBGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGANRZTQBGCOUNT(string strWhere, string selectType)
        {
            // Counts whole 感染致提前拔管 items in UNPLANNED_METHOD.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "感染致提前拔管", "GANRZTQBGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDGCZYYZTQBGCOUNT(string strWhere, string selectType)
        {
            // The longest removal option must match in full, including 原因.
            return DeptItemCount(CatheterCard, "UNPLANNED_METHOD", "导管材质原因致提前拔管", "DGCZYYZTQBGCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT9(string strWhere, string selectType)
        {
            // Reads RESET_TUBE and returns ISCOUNT for 是.
            return DeptItemCount(CatheterCard, "RESET_TUBE", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT9(string strWhere, string selectType)
        {
            // Counts 否 in RESET_TUBE.
            return DeptItemCount(CatheterCard, "RESET_TUBE", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT10(string strWhere, string selectType)
        {
            // Reads IS_CALM and returns ISCOUNT for 是.
            return DeptItemCount(CatheterCard, "IS_CALM", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT10(string strWhere, string selectType)
        {
            // Counts 否 in IS_CALM.
            return DeptItemCount(CatheterCard, "IS_CALM", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT11(string strWhere, string selectType)
        {
            // Reads NURSE_NEARBY and returns ISCOUNT for 是.
            return DeptItemCount(CatheterCard, "NURSE_NEARBY", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT11(string strWhere, string selectType)
        {
            // Counts 否 in NURSE_NEARBY.
            return DeptItemCount(CatheterCard, "NURSE_NEARBY", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForISCOUNT12(string strWhere, string selectType)
        {
            // Reads IS_BOUND and returns ISCOUNT for 是.
            return DeptItemCount(CatheterCard, "IS_BOUND", "是", "ISCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForNOCOUNT12(string strWhere, string selectType)
        {
            // Counts 否 in IS_BOUND.
            return DeptItemCount(CatheterCard, "IS_BOUND", "否", "NOCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForFANSSCOUNT(string strWhere, string selectType)
        {
            // Activity states are multi-select in ACTIVITY_STATUS; this counts 翻身时.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "翻身时", "FANSSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForGUOCSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 过床时 items in ACTIVITY_STATUS.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "过床时", "GUOCSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZHUANYSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 转运时 items in ACTIVITY_STATUS.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "转运时", "ZHUANYSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForWOCSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 卧床时 items in ACTIVITY_STATUS.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "卧床时", "WOCSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForJIANCSCOUNT(string strWhere, string selectType)
        {
            // Counts whole 检查时 items in ACTIVITY_STATUS.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "检查时", "JIANCSCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT13(string strWhere, string selectType)
        {
            // QTCOUNT for ACTIVITY_STATUS.
            return DeptItemCount(CatheterCard, "ACTIVITY_STATUS", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForZAODCOUNT(string strWhere, string selectType)
        {
            // Patient factors are multi-select; this counts 躁动.
            return DeptItemCount(CatheterCard, "PATIENT_FACTORS", "躁动", "ZAODCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYUESZBCOUNT(string strWhere, string selectType)
        {
            // 约束自拔 is a patient factor and is counted apart from the removal method 自拔.
            return DeptItemCount(CatheterCard, "PATIENT_FACTORS", "约束自拔", "YUESZBCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT14(string strWhere, string selectType)
        {
            // QTCOUNT for PATIENT_FACTORS.
            return DeptItemCount(CatheterCard, "PATIENT_FACTORS", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYUESBDWCOUNT(string strWhere, string selectType)
        {
            // Reads HEALTH_FACTORS; this counts 约束不到位.
            return DeptItemCount(CatheterCard, "HEALTH_FACTORS", "约束不到位", "YUESBDWCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForDAOGGDBDCOUNT(string strWhere, string selectType)
        {
            // Counts whole 导管固定不当 items in HEALTH_FACTORS.
            return DeptItemCount(CatheterCard, "HEALTH_FACTORS", "导管固定不当", "DAOGGDBDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForSHUHCOUNT(string strWhere, string selectType)
        {
            // Counts whole 疏忽 items in HEALTH_FACTORS.
            return DeptItemCount(CatheterCard, "HEALTH_FACTORS", "疏忽", "SHUHCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT15(string strWhere, string selectType)
        {
            // QTCOUNT for HEALTH_FACTORS.
            return DeptItemCount(CatheterCard, "HEALTH_FACTORS", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYUESQFGFCOUNT(string strWhere, string selectType)
        {
            // Reads MANAGE_FACTORS; this counts 约束缺乏规范.
            return DeptItemCount(CatheterCard, "MANAGE_FACTORS", "约束缺乏规范", "YUESQFGFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQUEFGDGDGFHLCCOUNT(string strWhere, string selectType)
        {
            // Counts whole 缺乏管道固定规范和流程 items in MANAGE_FACTORS.
            return DeptItemCount(CatheterCard, "MANAGE_FACTORS", "缺乏管道固定规范和流程", "QUEFGDGDGFHLCCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForLINCPXBZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 临床培训不足 items; the drug error reason 培训不足 is another field.
            return DeptItemCount(CatheterCard, "MANAGE_FACTORS", "临床培训不足", "LINCPXBZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQUEFGDPGHBGGFCOUNT(string strWhere, string selectType)
        {
            // Counts whole 缺乏管道评估和报告规范 items in MANAGE_FACTORS.
            return DeptItemCount(CatheterCard, "MANAGE_FACTORS", "缺乏管道评估和报告规范", "QUEFGDPGHBGGFCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT16(string strWhere, string selectType)
        {
            // QTCOUNT for MANAGE_FACTORS.
            return DeptItemCount(CatheterCard, "MANAGE_FACTORS", "其他", "QTCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYIHRYWJXCPXJCOUNT(string strWhere, string selectType)
        {
            // Reads COMMUNICATE_FACTORS on catheter cards, a field separate from COMMUNICATE_TYPE
            // on the detail rows.
            return DeptItemCount(CatheterCard, "COMMUNICATE_FACTORS", "医护人员未进行床旁宣教", "YIHRYWJXCPXJCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForXUANJFSBDCOUNT(string strWhere, string selectType)
        {
            // Counts whole 宣教方式不当 items in COMMUNICATE_FACTORS.
            return DeptItemCount(CatheterCard, "COMMUNICATE_FACTORS", "宣教方式不当", "XUANJFSBDCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForYIHZJGTBZCOUNT(string strWhere, string selectType)
        {
            // Counts whole 医患之间沟通不足 items in COMMUNICATE_FACTORS.
            return DeptItemCount(CatheterCard, "COMMUNICATE_FACTORS", "医患之间沟通不足", "YIHZJGTBZCOUNT", strWhere, selectType);
        }

        public DataTable GetDeptStatisticForQTCOUNT17(string strWhere, string selectType)
        {
            // QTCOUNT for COMMUNICATE_FACTORS, the last of the fields that share that column name.
            return DeptItemCount(CatheterCard, "COMMUNICATE_FACTORS", "其他", "QTCOUNT", strWhere, selectType);
        }
    }
}
