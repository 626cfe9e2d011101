using System;

namespace Model
{
    /// <summary>
    /// 医护不良事件卡片连同其患者状态、事件情况、当事人子数据（按卡号取出的整张卡片）
    /// </summary>
    public class MEDICAL_NURSE_EVENT_ADAPTER : MEDICAL_ADVERSE_EVENT
    {
    }
}
