/*
 * Maps hospital records between the Hospitals model and the HOSPITALS table with parameterised
 * SQL, run through the AbstractDAL helpers ExecuteSql, Query, GetSingle and GetModel. The write
 * methods return true only when ExecuteSql returns more than zero, so a statement that touches no
 * row gives false instead of an exception. Reads return DataSets, except SelectHospital, which
 * passes its single-id result to GetModel.
 */
using System;
using System.Data;
using ZYHISModel;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 医院：HOSPITALS 表
    /// </summary>
    public interface IHospitalsDAL
    {
        bool InsertHospital(Hospitals model);
        bool UpdateHospital(Hospitals model);
        bool DeleteHospital(string hospitalId);
        DataSet SelectHospitalList(string inputCode);
        Hospitals SelectHospital(string hospitalId);
        DataSet SelectHospitalByPYInput(string input);

        /// <summary>
        /// 编码在最小、最大值之间的医院数（不含原编码 befHospitalId）
        /// </summary>
        int SelectHospitalCountBetweenMinMax(string befHospitalId, string minHospitalId, string maxHospitalId);

        /// <summary>
        /// 分页查询，pageIndex 从0开始
        /// </summary>
        DataSet GetHospitalsDataSetByPage(string strCondition, int pageSize, int pageIndex);
    }

    public class HospitalsDAL : AbstractDAL, IHospitalsDAL
    {
        public bool InsertHospital(Hospitals model)
        {
            // HOSPITALID is taken from the model as given; nothing here generates it.
            return ExecuteSql("INSERT INTO HOSPITALS (HOSPITALID, HOSPITALNAME, HOSPITALCODE) VALUES (:id, :name, :code)",
                P("id", model.HospitalId), P("name", model.HospitalName), P("code", model.HospitalCode)) > 0;
        }

        public bool UpdateHospital(Hospitals model)
        {
            // Only name and code change. The model's id picks the row, so an id with no row
            // returns false.
            return ExecuteSql("UPDATE HOSPITALS SET HOSPITALNAME = :name, HOSPITALCODE = :code WHERE HOSPITALID = :id",
                P("id", model.HospitalId), P("name", model.HospitalName), P("code", model.HospitalCode)) > 0;
        }

        public bool DeleteHospital(string hospitalId)
        {
            return ExecuteSql("DELETE FROM HOSPITALS WHERE HOSPITALID = :id", P("id", hospitalId)) > 0;
        }

        public DataSet SelectHospitalList(string inputCode)
        {
            // This is a case-insensitive prefix match: input "ab" matches INPUT_CODE "ABC" but not
            // "XAB".
            return Query("SELECT * FROM HOSPITALS WHERE upper(INPUT_CODE) LIKE upper(:code) || '%' ORDER BY HOSPITALID", P("code", inputCode));
        }

        public Hospitals SelectHospital(string hospitalId)
        {
            return GetModel<Hospitals>(Query("SELECT * FROM HOSPITALS WHERE HOSPITALID = :id", P("id", hospitalId)));
        }

        public DataSet SelectHospitalByPYInput(string input)
        {
            // Unlike SelectHospitalList, this matches anywhere in INPUT_CODE, so "ab" matches
            // "XABY". An empty input becomes '%%' and matches every row whose INPUT_CODE is not
            // null.
            return Query("SELECT * FROM HOSPITALS WHERE upper(INPUT_CODE) LIKE '%' || upper(:input) || '%' ORDER BY HOSPITALID", P("input", input));
        }

        public int SelectHospitalCountBetweenMinMax(string befHospitalId, string minHospitalId, string maxHospitalId)
        {
            // BETWEEN includes both ends, and the row equal to befHospitalId is left out so the
            // record being edited does not count itself. With min "100" and max "199", every id
            // from 100 to 199 except bef is counted.
            return Convert.ToInt32(GetSingle("SELECT COUNT(*) FROM HOSPITALS WHERE HOSPITALID BETWEEN :min AND :max AND HOSPITALID <> :bef",
                P("min", minHospitalId), P("max", maxHospitalId), P("bef", befHospitalId)));
        }

        public DataSet GetHospitalsDataSetByPage(string strCondition, int pageSize, int pageIndex)
        {
            string sql = "SELECT * FROM HOSPITALS";
            if (!string.IsNullOrEmpty(strCondition))
            {
                // The condition text is appended after WHERE unchanged. A null or empty condition
                // pages over the whole table.
                sql += " WHERE " + strCondition;
            }
            // pageIndex starts at 0. With pageSize 20 and pageIndex 2, the query skips 40 rows and
            // returns rows 41 to 60 in HOSPITALID order. The ORDER BY keeps page contents stable
            // between calls.
            return Query(sql + " ORDER BY HOSPITALID OFFSET :skip ROWS FETCH NEXT :size ROWS ONLY", P("skip", pageSize * pageIndex), P("size", pageSize));
        }
    }
}
