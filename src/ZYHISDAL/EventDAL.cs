/*
 * Appends one EVENT_DICT row per call with the values given; EVENT_ID comes from SEQ_EVENT_DICT
 * and EVENT_TIME from the database clock.
 */
namespace ZYHISDAL
{
    /// <summary>
    /// 字典维护事件记录：EVENT_DICT 表
    /// </summary>
    public interface IEventDAL
    {
        void InsertEventDict(decimal eventTypeId, decimal operateTypeId, string operatorId, string ip, string oldValue, string dataValue, string describe);
    }

    public class EventDAL : AbstractDAL, IEventDAL
    {
        public void InsertEventDict(decimal eventTypeId, decimal operateTypeId, string operatorId, string ip, string oldValue, string dataValue, string describe)
        {
            // The row count ExecuteSql returns is discarded, so callers get nothing back from this
            // method.
            ExecuteSql("INSERT INTO EVENT_DICT (EVENT_ID, EVENT_TYPE_ID, OPERATE_TYPE_ID, OPERATOR_ID, IP, OLD_VALUE, DATA_VALUE, DESCRIBE, EVENT_TIME) VALUES (nextval('SEQ_EVENT_DICT'), :eventTypeId, :operateTypeId, :operatorId, :ip, :oldValue, :dataValue, :describe, now())",
                P("eventTypeId", eventTypeId), P("operateTypeId", operateTypeId), P("operatorId", operatorId), P("ip", ip),
                P("oldValue", oldValue), P("dataValue", dataValue), P("describe", describe));
        }
    }
}
