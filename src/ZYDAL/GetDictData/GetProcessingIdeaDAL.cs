/*
 * GetProcessingIdeaDAL implements IGetProcessingIdea over the PROCESSING_IDEA table, using one
 * parameterised SQL statement per method. The two reads return a DataSet. The insert, update and
 * delete return true when ExecuteSql's result is above zero.
 */
using System.Data;
using ZYHISDAL;

namespace ZYDAL.GetDictData
{
    /// <summary>
    /// 处理意见模板
    /// </summary>
    public interface IGetProcessingIdea
    {
        DataSet GetProcessingIdeaByDept(string deptname);
        DataSet GetProcessingIdea();
        bool AddProcessIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate);
        bool UpdateProcessingIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate);
        bool DeleteProcessingIdea(string ideaid);
    }

    public class GetProcessingIdeaDAL : AbstractDAL, IGetProcessingIdea
    {
        /// <summary>
        /// 启用的、属于该科室或不限科室的处理意见
        /// </summary>
        public DataSet GetProcessingIdeaByDept(string deptname)
        {
            // COALESCE turns a null DEPT_NAME into '', so rows with a null or empty department
            // count as shared. For deptname "A" the result holds the enabled rows of A plus the
            // enabled shared rows, and leaves out rows of other departments.
            return Query("SELECT * FROM PROCESSING_IDEA WHERE USE_STATE = '1' AND (DEPT_NAME = :dept OR COALESCE(DEPT_NAME, '') = '') ORDER BY IDEA_ID", P("dept", deptname));
        }

        public DataSet GetProcessingIdea()
        {
            return Query("SELECT * FROM PROCESSING_IDEA ORDER BY IDEA_ID");
        }

        public bool AddProcessIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate)
        {
            // NULLIF maps an empty ideaid to NULL, so COALESCE falls back to nextval('SEQ_DICT').
            // An ideaid of "12" is stored as 12. Text that is not numeric makes the cast, and so
            // the insert, fail.
            return ExecuteSql("INSERT INTO PROCESSING_IDEA (IDEA_ID, IDEA_NAME, PROCESS_IDEA_TEXT, DEPT_NAME, DEPT_ID, USE_STATE) VALUES (COALESCE(CAST(NULLIF(:id, '') AS numeric), nextval('SEQ_DICT')), :name, :text, :dept_name, :dept_id, :state)",
                P("id", ideaid), P("name", ideaname), P("text", processideatext), P("dept_name", deptname), P("dept_id", deptid), P("state", usestate)) > 0;
        }

        public bool UpdateProcessingIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate)
        {
            // IDEA_ID is compared as text, so ideaid must be its exact decimal form. "12" matches
            // but "012" does not, and then nothing is updated and the result is false.
            return ExecuteSql("UPDATE PROCESSING_IDEA SET IDEA_NAME = :name, PROCESS_IDEA_TEXT = :text, DEPT_NAME = :dept_name, DEPT_ID = :dept_id, USE_STATE = :state WHERE CAST(IDEA_ID AS varchar) = :id",
                P("name", ideaname), P("text", processideatext), P("dept_name", deptname), P("dept_id", deptid), P("state", usestate), P("id", ideaid)) > 0;
        }

        public bool DeleteProcessingIdea(string ideaid)
        {
            return ExecuteSql("DELETE FROM PROCESSING_IDEA WHERE CAST(IDEA_ID AS varchar) = :id", P("id", ideaid)) > 0;
        }
    }
}
