/*
 * Lists message categories: each member pairs a fixed numeric class id with a Description
 * attribute holding its default Chinese prompt text, which reflection can read from the member's
 * field. The ids are explicit and have gaps, from 1 to 7000.
 */
using System.ComponentModel;
namespace TelbeTo.Message
{
    /// <summary>
    /// Members must keep their exact numbers, since the value carries the id rather than the order.
    /// Casting an int with no member, such as 2, still gives a MessageClassEnum value, but it has
    /// no name and no Description.
    /// </summary>
    public enum MessageClassEnum
    {
        //复制医嘱
        [Description("请核查患者医嘱，已经开始执行医嘱的患者，此医嘱请另外进行开具")]
        ORDER_COPY = 1,
        //拒绝医嘱
        [Description("该医嘱被开具医嘱医师拒绝执行，请联系")]
        ORDER_BACK = 3,
        //拒绝药品校对
        [Description("药品校对不通过，请核对医嘱开具情况")]
        DRUG_BACK = 4,
        //重症病人提示
        [Description("病人登记为病危，请通知医师及时抢救治疗。")]
        ICU_WARNING = 5,
        //新病人提示
        [Description("收到一条新病人入科提示")]
        NURSE_NEW_IN = 6,
        //转科病人提示
        [Description("已经通知新接收科室接收病人，请关注新科室状态")]
        NURSE_CHANGE_DEPT = 9,
        //护士站提示
        [Description("请和患者或者家属核实患者一般信息，如电话，如联系人，如年龄，如地址")]
        NURSE_WARNING = 11,
        //检验
        [Description("病人的临床检验结果已出，请认真进行审核，必要时进行通知。。")]
        LIS_WARNING = 21,
        //护士站提示
        [Description("请继续完善患者的护理措施计划单 。")]
        NURSE_PLAN_MSG = 31,
        //病例质控
        [Description("您好，系统中存在病历质控通知单。")]
        EMRQUALITY_RESULT = 41,
        //转诊提示
        [Description("请及时开具医嘱或联系其他医师。")]
        CONSULTATION = 51,
        //病例质控
        [Description("您好，系统中存在护理病历质控通知单。")]
        NURSER_EMRQUALITY = 101,
        //病例质控
        [Description("您好，系统中存在门诊病例质控通知单。")]
        OUT_EMRQUALITY = 102,
        //患者评估
        [Description("请按时进行患者评估。")]
        PAT_IN_ESTIMATE = 103,
        //危险值继续
        [Description("危急值继续提醒。")]
        CRITICAL_PLANING = 104,
        //手术请求
        [Description("发送了一个手术申请，请立刻查看或处理")]
        SURGERY_REQ = 201,
        //PACS
        [Description("PACS有检查状态需要确认。")]
        PACS_STATION = 6999,
        // 影像退费提醒
        [Description("请及时关注")]
        PACS_BACK_COST = 7000
    }
}
