/*
 * Looks up a patient's basic record or inpatient record in the HIS schema for interconnection
 * queries. Each call then writes one audit row to HLHT_QUERY_LOG, stamped with the current user
 * taken from HisDataObj.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.PublicComm
{
    public interface IPublicComm
    {
        DataSet HLHTQuery(string outPatId, string patInHosId, string type);
    }

    public class PublicCommDAL : AbstractDAL, IPublicComm
    {
        /// <summary>
        /// 互联互通查询：type 为1查病人基本信息（门诊ID），否则查住院就诊信息（住院ID）；每次查询记入 HLHT_QUERY_LOG
        /// </summary>
        public DataSet HLHTQuery(string outPatId, string patInHosId, string type)
        {
            // Only the exact string "1" selects the patient table. Any other type, null included,
            // falls through to PAT_IN_HOSPITAL.
            DataSet ds = type == "1"
                ? Query("SELECT * FROM HIS.PATIENT WHERE OUT_PAT_ID = :id", P("id", outPatId))
                : Query("SELECT * FROM HIS.PAT_IN_HOSPITAL WHERE PAT_IN_HOS_ID = :id", P("id", patInHosId));
            // The log row is written after the lookup and stores both ids whatever the type is. If
            // the lookup throws, nothing is logged.
            ExecuteSql("INSERT INTO HLHT_QUERY_LOG (LOG_ID, QUERY_TYPE, OUT_PAT_ID, PAT_IN_HOS_ID, USER_SYS_ID, QUERY_TIME) VALUES (nextval('SEQ_HLHT_QUERY_LOG'), :type, :outPatId, :patInHosId, :userSysId, now())",
                P("type", type), P("outPatId", outPatId), P("patInHosId", patInHosId), P("userSysId", HisDataObj.UserSysId));
            return ds;
        }
    }
}
