namespace Model
{
    /// <summary>
    /// 行政后勤、治安、其他不良事件卡片连同其当事人（按卡号取出的整张卡片）
    /// </summary>
    public class ADMIN_ADVERSE_EVENT_ADAPTER : ADMIN_ADVERSE_EVENT
    {
    }
}
