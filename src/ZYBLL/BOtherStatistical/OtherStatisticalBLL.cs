/*
 * Builds statistics tables of event counts, grouped by place, profession, category, time slot,
 * shift and other breakdowns. Every DAL query goes through base.GetDALInstance with this.transfer,
 * and each query returns a DataTable. Some methods take cells from the first row of one or more
 * query results and lay them out as labelled rows, one per event category. Other methods pass each
 * result through SetDataTable, which merges rows into a target table by key and can add an
 * OUTPATCOUNT taken from OtherSystemDataBLL. The only state the instance keeps is i_out_pat_num,
 * which SetDataTable bumps.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using TelbeTo;
using ZYUtilTools;
using System.Data.SqlClient;
using ZYBLL.GetOtherSystemData;

namespace ZYBLL.BOtherStatistical
{
    /// <summary>
    /// Inherits transfer, hisDataObj and GetDALInstance from AbstractBLL. No method here depends on
    /// another having been called first.
    /// </summary>
    public class OtherStatisticalBLL : AbstractBLL
    {
        /// <summary>
        /// Incremented once for every source row that SetDataTable walks, whether that row fills an
        /// existing row or adds a new one. It accumulates across calls on the same instance, and
        /// nothing in this class resets it.
        /// </summary>
        int i_out_pat_num = 0; 
        /// <summary>
        /// The hisDataObj given here is what SetDataTable later hands to OtherSystemDataBLL.
        /// transfer keeps whatever value the base constructor gives it.
        /// </summary>
        public OtherStatisticalBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {

        }
        /// <summary>
        /// Every GetDALInstance call in this class passes this.transfer, so the transfer given here
        /// decides which DAL instance answers the queries.
        /// </summary>
        public OtherStatisticalBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {

        }

        /// <summary>
        /// 获取不良事件案例发生地点数量
        /// </summary>
        /// <returns></returns>
        public DataTable GetEventPlaceStatistical(string strWhere, string selectType,string eventTypeId,string CardState)
        {
            // The DAL result is not returned as is; it is merged into the four-column table built
            // below.
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            // Columns.Add with only a name creates string columns. Ids and counts are therefore
            // held as text, and that changes how the sort below orders them.
            DataTable dt = new DataTable();
            dt.Columns.Add("PLACE_ID");
            dt.Columns.Add("PARANT_ID");
            dt.Columns.Add("PLACE_NAME");
            dt.Columns.Add("COUNT");
            // Merges the DAL rows keyed on PLACE_NAME. A DAL row whose PLACE_NAME already exists
            // only fills that row's empty cells; any other DAL row becomes a new row. The null
            // filter skips the OUTPATCOUNT lookup. Every column of the DAL result must also exist
            // here, because SetDataTable copies columns by name.
            dt = SetDataTable(dt, dalOtherStatistical.GetEventPlaceStatistical(strWhere, selectType, eventTypeId, CardState), "PLACE_NAME", null);
            DataView dv = dt.DefaultView;
            // PLACE_ID is a string column, so the sort is textual, not numeric. For example, ids
            // 2, 10 and 1 come out as 1, 10, 2.
            dv.Sort = "PLACE_ID Asc";
            // ToTable copies the sorted view into a new table and that copy is returned. The
            // merged dt keeps its insertion order.
            DataTable dt1 = dv.ToTable();
            return dt1;
        }

        /// <summary>
        /// 获取医院分类统计数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="selectType"></param>
        /// <returns></returns>
        public DataTable GetHospitalProfessionStatistical(string strWhere, string selectType, string CardState)
        {
            // Same shape as the place statistics: build the columns, merge the DAL rows, then
            // sort.
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            DataTable dt = new DataTable();
            dt.Columns.Add("HOSPITAL_PROFESSION_ID");
            dt.Columns.Add("PARENT_ID");
            dt.Columns.Add("HOSPITAL_PROFESSION_NAME");
            dt.Columns.Add("COUNT");
            // Rows are merged on HOSPITAL_PROFESSION_NAME. The DAL result must not carry columns
            // beyond these four, and no OUTPATCOUNT is looked up because the filter is null.
            dt = SetDataTable(dt, dalOtherStatistical.GetHospitalProfessionStatistical(strWhere, selectType, CardState), "HOSPITAL_PROFESSION_NAME", null);
            DataView dv = dt.DefaultView;
            // The sort is textual because the column is a string column, so an id like 10 sorts
            // before 2.
            dv.Sort = "HOSPITAL_PROFESSION_ID Asc";
            DataTable dt1 = dv.ToTable();
            return dt1;
        }

        /// <summary>
        /// Turns several single-row query results into one row per event category. The first four
        /// rows always come from one combined query; seven more rows are optional and each depends
        /// on its own query. With every query answering, the table has eleven rows in a fixed
        /// order.
        /// </summary>
        public DataTable GetEventTimeStatistic(string sqlWhere, ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder createStr = new StringBuilder();
            DataTable dt = new DataTable();
            // The same CardState value is passed unchanged to all seven DAL queries this method
            // makes.
            string CardState = ajaxGet.GetTextValue("CardState");
            // These are string columns. Each cell below copies the raw DAL value, so counts arrive
            // as text and DBNull stays DBNull.
            dt.Columns.Add("CARD_NAME");
            dt.Columns.Add("COUNT");
            dt.Columns.Add("CARD_TYPE_NAME");
            dt.Columns.Add("ZAO_COUNT");
            dt.Columns.Add("ZHONG_COUNT");
            dt.Columns.Add("WAN_COUNT");
            // There is no null check here. This query must return a table with at least one row,
            // and that first row must carry the COUNT, ZAO, ZHONG and WAN columns for ME, NE, MDE
            // and CEE (MECOUNT, NEZAO and so on). A null table, or one with no rows, throws on
            // Rows[0].
            DataTable dt1 = GetEventTimeStatisticForMedicalAndNurse(sqlWhere, CardState);
            DataRow dr = dt.NewRow();
            // Each category row copies four cells from the first result row, chosen by the
            // category's prefix; CARD_TYPE_NAME stores that prefix as the row's code.
            dr["CARD_NAME"] = "医疗医技事件";
            dr["COUNT"] = dt1.Rows[0]["MECOUNT"];
            dr["CARD_TYPE_NAME"] = "ME";
            dr["ZAO_COUNT"] = dt1.Rows[0]["MEZAO"];
            dr["ZHONG_COUNT"] = dt1.Rows[0]["MEZHONG"];
            dr["WAN_COUNT"] = dt1.Rows[0]["MEWAN"];
            dt.Rows.Add(dr);
            DataRow dr1 = dt.NewRow();
            dr1["CARD_NAME"] = "护理不良事件";
            dr1["COUNT"] = dt1.Rows[0]["NECOUNT"];
            dr1["CARD_TYPE_NAME"] = "NE";
            dr1["ZAO_COUNT"] = dt1.Rows[0]["NEZAO"];
            dr1["ZHONG_COUNT"] = dt1.Rows[0]["NEZHONG"];
            dr1["WAN_COUNT"] = dt1.Rows[0]["NEWAN"];
            dt.Rows.Add(dr1);
            DataRow dr2 = dt.NewRow();
            dr2["CARD_NAME"] = "用药差错";
            dr2["COUNT"] = dt1.Rows[0]["MDECOUNT"];
            dr2["CARD_TYPE_NAME"] = "MDE";
            dr2["ZAO_COUNT"] = dt1.Rows[0]["MDEZAO"];
            dr2["ZHONG_COUNT"] = dt1.Rows[0]["MDEZHONG"];
            dr2["WAN_COUNT"] = dt1.Rows[0]["MDEWAN"];
            dt.Rows.Add(dr2);
            DataRow dr3 = dt.NewRow();
            dr3["CARD_NAME"] = "用药临界差错";
            dr3["COUNT"] = dt1.Rows[0]["CEECOUNT"];
            dr3["CARD_TYPE_NAME"] = "CEE";
            dr3["ZAO_COUNT"] = dt1.Rows[0]["CEEZAO"];
            dr3["ZHONG_COUNT"] = dt1.Rows[0]["CEEZHONG"];
            dr3["WAN_COUNT"] = dt1.Rows[0]["CEEWAN"];
            dt.Rows.Add(dr3);
            // One result feeds two rows, AL and PS. A null table drops both rows, but a table with
            // no rows still throws on Rows[0].
            DataTable dt2 = GetEventTimeStatisticForAdminAdverse(sqlWhere, CardState);
            if (dt2 != null)
            {
                DataRow dr4 = dt.NewRow();
                dr4["CARD_NAME"] = "行政后勤事件";
                dr4["COUNT"] = dt2.Rows[0]["ALCOUNT"];
                dr4["CARD_TYPE_NAME"] = "AL";
                dr4["ZAO_COUNT"] = dt2.Rows[0]["ALZAO"];
                dr4["ZHONG_COUNT"] = dt2.Rows[0]["ALZHONG"];
                dr4["WAN_COUNT"] = dt2.Rows[0]["ALWAN"];
                dt.Rows.Add(dr4);
                DataRow dr5 = dt.NewRow();
                dr5["CARD_NAME"] = "治安不良事件";
                dr5["COUNT"] = dt2.Rows[0]["PSCOUNT"];
                dr5["ZAO_COUNT"] = dt2.Rows[0]["PSZAO"];
                dr5["ZHONG_COUNT"] = dt2.Rows[0]["PSZHONG"];
                dr5["WAN_COUNT"] = dt2.Rows[0]["PSWAN"];
                dr5["CARD_TYPE_NAME"] = "PS";
                dt.Rows.Add(dr5);
            }

            // From here on, each category row is appended only when its query returns a table. Its
            // counts are read from the first row under that category's prefix.
            DataTable dt3 = GetEventTimeStatisticForDrug(sqlWhere, CardState);
            if (dt3 != null)
            {
                DataRow dr6 = dt.NewRow();
                dr6["CARD_NAME"] = "药品不良反应";
                dr6["COUNT"] = dt3.Rows[0]["DECOUNT"];
                dr6["ZAO_COUNT"] = dt3.Rows[0]["DEZAO"];
                dr6["ZHONG_COUNT"] = dt3.Rows[0]["DEZHONG"];
                dr6["WAN_COUNT"] = dt3.Rows[0]["DEWAN"];
                dr6["CARD_TYPE_NAME"] = "DE";
                dt.Rows.Add(dr6);
            }

            DataTable dt4 = GetEventTimeStatisticForSusMedical(sqlWhere, CardState);
            if (dt4 != null)
            {
                DataRow dr7 = dt.NewRow();
                dr7["CARD_NAME"] = "医疗器械事件";
                dr7["COUNT"] = dt4.Rows[0]["SMCOUNT"];
                dr7["CARD_TYPE_NAME"] = "SM";
                dr7["ZAO_COUNT"] = dt4.Rows[0]["SMZAO"];
                dr7["ZHONG_COUNT"] = dt4.Rows[0]["SMZHONG"];
                dr7["WAN_COUNT"] = dt4.Rows[0]["SMWAN"];
                dt.Rows.Add(dr7);
            }

            // This result's columns use the OIC prefix (OICCOUNT, OICZAO, OICZHONG, OICWAN), while
            // the row is tagged OIE.
            DataTable dt5 = GetEventTimeStatisticForOccupational(sqlWhere, CardState);
            if (dt5 != null)
            {
                DataRow dr8 = dt.NewRow();
                dr8["CARD_NAME"] = "职业暴露事件";
                dr8["COUNT"] = dt5.Rows[0]["OICCOUNT"];
                dr8["CARD_TYPE_NAME"] = "OIE";
                dr8["ZAO_COUNT"] = dt5.Rows[0]["OICZAO"];
                dr8["ZHONG_COUNT"] = dt5.Rows[0]["OICZHONG"];
                dr8["WAN_COUNT"] = dt5.Rows[0]["OICWAN"];
                dt.Rows.Add(dr8);
            }

            DataTable dt6 = GetEventTimeStatisticForTranFustionReacte(sqlWhere, CardState);
            if (dt6 != null)
            {
                DataRow dr9 = dt.NewRow();
                dr9["CARD_NAME"] = "输血不良事件";
                dr9["COUNT"] = dt6.Rows[0]["TFCOUNT"];
                dr9["CARD_TYPE_NAME"] = "TF";
                dr9["ZAO_COUNT"] = dt6.Rows[0]["TFZAO"];
                dr9["ZHONG_COUNT"] = dt6.Rows[0]["TFZHONG"];
                dr9["WAN_COUNT"] = dt6.Rows[0]["TFWAN"];
                dt.Rows.Add(dr9);
            }

            // HI is the last possible row, so the CARD_TYPE_NAME order runs ME, NE, MDE, CEE, AL,
            // PS, DE, SM, OIE, TF, HI, with any null results left out.
            DataTable dt7 = GetEventTimeStatisticForHospitalInfection(sqlWhere, CardState);
            if (dt7 != null)
            {
                DataRow dr10 = dt.NewRow();
                dr10["CARD_NAME"] = "医院感染事件";
                dr10["COUNT"] = dt7.Rows[0]["HICOUNT"];
                dr10["CARD_TYPE_NAME"] = "HI";
                dr10["ZAO_COUNT"] = dt7.Rows[0]["HIZAO"];
                dr10["ZHONG_COUNT"] = dt7.Rows[0]["HIZHONG"];
                dr10["WAN_COUNT"] = dt7.Rows[0]["HIWAN"];
                dt.Rows.Add(dr10);
            }
            return dt;
        }

        /// <summary>
        /// Produces four shift rows from one single-row query. Neither ajaxGet nor any card state
        /// is read.
        /// </summary>
        public DataTable GetEventTimeStatisticWd(string sqlWhere, ZYXmlAjaxGet ajaxGet)
        {
            StringBuilder createStr = new StringBuilder();
            DataTable dt = new DataTable();
            dt.Columns.Add("CARD_NAME");
            dt.Columns.Add("COUNT");
            dt.Columns.Add("CARD_TYPE_NAME");
            dt.Columns.Add("DYB");
            dt.Columns.Add("XYB");
            dt.Columns.Add("ZWB");
            dt.Columns.Add("ZCB");
            // No null check, so the result needs at least one row with the columns ZCB, ZWB, XYB
            // and DYB.
            DataTable dt1 = GetEventTimeStatisticForMedicalAndNurseWd(sqlWhere);


            // All four rows carry type code NE and differ only in the shift label and COUNT. The
            // DYB, XYB, ZWB and ZCB columns added above stay empty, because each shift's count
            // goes into COUNT. Rows run ZCB, ZWB, XYB, DYB, the reverse of the order the columns
            // were added.
            DataRow dr = dt.NewRow();
            dr["CARD_TYPE_NAME"] = "NE";
            dr["CARD_NAME"] = "正常班";
            dr["COUNT"] = dt1.Rows[0]["ZCB"];
            dt.Rows.Add(dr);

            DataRow dr1 = dt.NewRow();
            dr1["CARD_TYPE_NAME"] = "NE";
            dr1["CARD_NAME"] = "中午班";
            dr1["COUNT"] = dt1.Rows[0]["ZWB"];
            dt.Rows.Add(dr1);

            DataRow dr2 = dt.NewRow();
            dr2["CARD_TYPE_NAME"] = "NE";
            dr2["CARD_NAME"] = "小夜班";
            dr2["COUNT"] = dt1.Rows[0]["XYB"];
            dt.Rows.Add(dr2);

            DataRow dr3 = dt.NewRow();
            dr3["CARD_TYPE_NAME"] = "NE";
            dr3["CARD_NAME"] = "大夜班";
            dr3["COUNT"] = dt1.Rows[0]["DYB"];
            dt.Rows.Add(dr3);
         
            return dt;
        }

        /// <summary>
        /// Forwarders like this one request the DAL instance and pass the arguments through
        /// unchanged. Any null or empty result reaches the caller as the DAL returns it.
        /// </summary>
        public DataTable GetEventTimeStatisticForMedicalAndNurse(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForMedicalAndNurse(sqlWhere, CardState);
        }
        /// <summary>
        /// The shift query takes only the filter, with no card state.
        /// </summary>
        public DataTable GetEventTimeStatisticForMedicalAndNurseWd(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForMedicalAndNurseWd(sqlWhere);
        }
        /// <summary>
        /// A null return here is what makes GetEventTimeStatistic leave out both the AL and PS
        /// rows.
        /// </summary>
        public DataTable GetEventTimeStatisticForAdminAdverse(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForAdminAdverse(sqlWhere, CardState);
        }
        public DataTable GetEventTimeStatisticForDrug(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForDrug(sqlWhere, CardState);
        }
        public DataTable GetEventTimeStatisticForSusMedical(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForSusMedical(sqlWhere, CardState);
        }
        public DataTable GetEventTimeStatisticForOccupational(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForOccupational(sqlWhere, CardState);
        }
        public DataTable GetEventTimeStatisticForTranFustionReacte(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForTranFustionReacte(sqlWhere, CardState);
        }
        public DataTable GetEventTimeStatisticForHospitalInfection(string sqlWhere, string CardState)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetEventTimeStatisticForHospitalInfection(sqlWhere, CardState);
        }
        /// <summary>
        /// 设置dataTable
        /// </summary>
        /// <param name="newDt">设置关联关系的新dt（比如医院project部门，查询到的全部症状dt，进行对应关系的存储）</param>
        /// <param name="oldDt">需要改变关系的旧dt（比如医院name</param>
        /// <param name="outPatCountStrWhere">住院人数库sql过滤条件（需手动取过滤条件，注有where）</param>
        /// <returns></returns>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt, string strId, string outPatCountStrWhere)
        {
            // Outpatient data is fetched at most once per successful call and reused for every new
            // row. A second call to SetDataTable starts over with no cached data.
            DataTable outDt = null; //存储住院人数dt

            // A null source leaves the target as it is. A query returning null therefore leaves
            // just the empty columns built by the caller.
            if (oldDt == null)
            {
                return newDt;
            }

            string str = "";
            
            foreach (DataRow dr in oldDt.Rows)  //每一行
            {
                // Reset for every source row, so each row builds its own filter.
                str = "";

                // Builds a filter from the comma-separated key columns. For example, strId
                // "EVENT_TYPE_PARENT_ID" with a row value of 7 gives "EVENT_TYPE_PARENT_ID='7' AND
                // ", which is then cut to "EVENT_TYPE_PARENT_ID='7'". The value is read through
                // the trimmed name, while the filter keeps the name untrimmed.
                if (!string.IsNullOrEmpty(strId))
                {
                    string[] ids = strId.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        str = str + ids[i].ToString() + "='" + dr[ids[i].ToString().Trim()] + "' AND ";
                    }
                    // Removes the trailing " AND ", which is exactly five characters.
                    str = str.Substring(0, str.Length - 5);//去掉最后一个and
                }

                // With an empty strId, the filter is "" and Select returns every row. The first
                // source row is then added and every later one merges into it. SingleOrDefault
                // throws if two target rows match the same key.
                DataRow drReport = newDt.Select(str).SingleOrDefault();

                if (drReport != null)  
                {
                    //原记录存在则赋新值，为空不赋值
                    foreach (DataColumn dc in oldDt.Columns)  //每一列
                    {
                        // A cell counts as empty when its text is "", which includes DBNull. The
                        // first non-empty value wins: if MECOUNT already holds "2", a later source
                        // row cannot change it, but it can fill a blank NECOUNT. A source column
                        // missing from the target throws ArgumentException.
                        if (string.IsNullOrEmpty(drReport[dc.ColumnName].ToString()))
                        {
                            drReport[dc.ColumnName] = dr[dc.ColumnName];
                        }
                    }
                }
                else
                {
                    // A new row copies every source column by name, so the target must have all of
                    // them. OUTPATCOUNT is only worked out for rows added here; a key that already
                    // exists never gets it recomputed.
                    DataRow drReport1 = newDt.NewRow();
                    foreach (DataColumn dc in oldDt.Columns)  //每一列
                    {
                        drReport1[dc.ColumnName] = dr[dc.ColumnName];
                    }

                    //查询增加住院人数统计，提供后续计算
                    if (!string.IsNullOrEmpty(outPatCountStrWhere))
                    {
                        // Constructed for every new row even when outDt is already cached, but the
                        // query itself only runs while outDt is null.
                        OtherSystemDataBLL bllOther = new OtherSystemDataBLL(hisDataObj);

                        if (outDt == null)  //outDt为空时查询库，否则重复使用旧数据
                        {
                            // Any failure is swallowed and the row gets OUTPATCOUNT 0. outDt stays
                            // null, so the next new row in this call tries the query again.
                            try
                            {
                                outDt = bllOther.GetOutPatCount(outPatCountStrWhere);
                            }
                            catch (Exception)
                            {
                                outDt = null;     
                            }
                        }

                        if (outDt != null)
                        {
                            // Matches outpatient rows whose DEPT_NAME equals the trimmed
                            // REPORT_DEPT_NAME of the source row, so the source must carry a
                            // REPORT_DEPT_NAME column.
                            DataRow[] rowOut = outDt.Select("DEPT_NAME='" + dr["REPORT_DEPT_NAME"].ToString().Trim() + "'");

                            if(rowOut.Length>0)//有数据时，进行统计
                            {
                                int iOut = 0;
                                // Sums every matching department row. For example, PAT_LEAVE_NUM
                                // values 3 and 5 give OUTPATCOUNT 8. A DBNull value throws from
                                // Convert.ToInt32, and that exception is not caught here.
                                for(int j=0;j<rowOut.Length;j++)
                                {
                                    iOut = iOut + Convert.ToInt32(rowOut[j]["PAT_LEAVE_NUM"]);
                                }
                                drReport1["OUTPATCOUNT"] = iOut;
                            }
                            else//无数据设置为0
                            {
                                drReport1["OUTPATCOUNT"] = 0;
                            }
                        }
                        else//查询不到设置为0
                        {
                            drReport1["OUTPATCOUNT"] = 0;
                        }
                    }

                    // Added only after OUTPATCOUNT is set, so a later key lookup in the same call
                    // already finds this row complete.
                    newDt.Rows.Add(drReport1);
                }
                i_out_pat_num++;
            }
            return newDt;
        }

        /// <summary>
        /// 事件时间段统计
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <param name="ajaxGet"></param>
        /// <returns></returns>
        public DataTable GetNewEventTimeStatistic(string sqlWhere, ZYXmlAjaxGet ajaxGet)
        {
            // Like GetEventTimeStatistic, but with two more slots per category (XIA and LC), no
            // card state, and no HI row. That gives at most ten rows.
            StringBuilder createStr = new StringBuilder();
            DataTable dt = new DataTable();
            dt.Columns.Add("CARD_NAME");
            dt.Columns.Add("COUNT");
            dt.Columns.Add("CARD_TYPE_NAME");
            dt.Columns.Add("ZAO_COUNT");
            dt.Columns.Add("ZHONG_COUNT");
            dt.Columns.Add("XIA_COUNT");
            dt.Columns.Add("WAN_COUNT");
            dt.Columns.Add("LC_COUNT");
            
            // No null check: this query must return at least one row, carrying the COUNT, ZAO,
            // ZHONG, XIA, WAN and LC columns for ME, NE, MDE and CEE.
            DataTable dt1 = GetNewEventTimeStatisticForMedicalAndNurse(sqlWhere);
            DataRow dr = dt.NewRow();
            dr["CARD_NAME"] = "医疗医技事件";
            dr["COUNT"] = dt1.Rows[0]["MECOUNT"];
            dr["CARD_TYPE_NAME"] = "ME";
            dr["ZAO_COUNT"] = dt1.Rows[0]["MEZAO"];
            dr["ZHONG_COUNT"] = dt1.Rows[0]["MEZHONG"];
            dr["XIA_COUNT"] = dt1.Rows[0]["MEXIA"];
            dr["WAN_COUNT"] = dt1.Rows[0]["MEWAN"];
            dr["LC_COUNT"] = dt1.Rows[0]["MELC"];
            dt.Rows.Add(dr);
            DataRow dr1 = dt.NewRow();
            dr1["CARD_NAME"] = "护理不良事件";
            dr1["COUNT"] = dt1.Rows[0]["NECOUNT"];
            dr1["CARD_TYPE_NAME"] = "NE";
            dr1["ZAO_COUNT"] = dt1.Rows[0]["NEZAO"];
            dr1["ZHONG_COUNT"] = dt1.Rows[0]["NEZHONG"];
            dr1["XIA_COUNT"] = dt1.Rows[0]["NEXIA"];
            dr1["WAN_COUNT"] = dt1.Rows[0]["NEWAN"];
            dr1["LC_COUNT"] = dt1.Rows[0]["NELC"];
            dt.Rows.Add(dr1);
            DataRow dr2 = dt.NewRow();
            dr2["CARD_NAME"] = "用药差错";
            dr2["COUNT"] = dt1.Rows[0]["MDECOUNT"];
            dr2["CARD_TYPE_NAME"] = "MDE";
            dr2["ZAO_COUNT"] = dt1.Rows[0]["MDEZAO"];
            dr2["ZHONG_COUNT"] = dt1.Rows[0]["MDEZHONG"];
            dr2["XIA_COUNT"] = dt1.Rows[0]["MDEXIA"];
            dr2["WAN_COUNT"] = dt1.Rows[0]["MDEWAN"];
            dr2["LC_COUNT"] = dt1.Rows[0]["MDELC"];
            dt.Rows.Add(dr2);
            DataRow dr3 = dt.NewRow();
            dr3["CARD_NAME"] = "用药临界差错";
            dr3["COUNT"] = dt1.Rows[0]["CEECOUNT"];
            dr3["CARD_TYPE_NAME"] = "CEE";
            dr3["ZAO_COUNT"] = dt1.Rows[0]["CEEZAO"];
            dr3["ZHONG_COUNT"] = dt1.Rows[0]["CEEZHONG"];
            dr3["XIA_COUNT"] = dt1.Rows[0]["CEEXIA"];
            dr3["WAN_COUNT"] = dt1.Rows[0]["CEEWAN"];
            dr3["LC_COUNT"] = dt1.Rows[0]["CEELC"];
            dt.Rows.Add(dr3);
            // Both the AL and PS rows depend on this one result: they are dropped together when it
            // is null.
            DataTable dt2 = GetNewEventTimeStatisticForAdminAdverse(sqlWhere);
            if (dt2 != null)
            {
                DataRow dr4 = dt.NewRow();
                dr4["CARD_NAME"] = "行政后勤事件";
                dr4["COUNT"] = dt2.Rows[0]["ALCOUNT"];
                dr4["CARD_TYPE_NAME"] = "AL";
                dr4["ZAO_COUNT"] = dt2.Rows[0]["ALZAO"];
                dr4["ZHONG_COUNT"] = dt2.Rows[0]["ALZHONG"];
                dr4["XIA_COUNT"] = dt2.Rows[0]["ALXIA"];
                dr4["WAN_COUNT"] = dt2.Rows[0]["ALWAN"];
                dr4["LC_COUNT"] = dt2.Rows[0]["ALLC"];
                dt.Rows.Add(dr4);
                DataRow dr5 = dt.NewRow();
                dr5["CARD_NAME"] = "治安不良事件";
                dr5["CARD_TYPE_NAME"] = "PS";
                dr5["COUNT"] = dt2.Rows[0]["PSCOUNT"];
                dr5["ZAO_COUNT"] = dt2.Rows[0]["PSZAO"];
                dr5["ZHONG_COUNT"] = dt2.Rows[0]["PSZHONG"];
                dr5["XIA_COUNT"] = dt2.Rows[0]["PSXIA"];
                dr5["WAN_COUNT"] = dt2.Rows[0]["PSWAN"];
                dr5["LC_COUNT"] = dt2.Rows[0]["PSLC"];
                dt.Rows.Add(dr5);
            }

            DataTable dt3 = GetNewEventTimeStatisticForDrug(sqlWhere);
            if (dt3 != null)
            {
                DataRow dr6 = dt.NewRow();
                dr6["CARD_NAME"] = "药品不良反应";
                dr6["COUNT"] = dt3.Rows[0]["DECOUNT"];
                dr6["ZAO_COUNT"] = dt3.Rows[0]["DEZAO"];
                dr6["ZHONG_COUNT"] = dt3.Rows[0]["DEZHONG"];
                dr6["XIA_COUNT"] = dt3.Rows[0]["DEXIA"];
                dr6["WAN_COUNT"] = dt3.Rows[0]["DEWAN"];
                dr6["LC_COUNT"] = dt3.Rows[0]["DELC"];
                dr6["CARD_TYPE_NAME"] = "DE";
                dt.Rows.Add(dr6);
            }

            DataTable dt4 = GetNewEventTimeStatisticForSusMedical(sqlWhere);
            if (dt4 != null)
            {
                DataRow dr7 = dt.NewRow();
                dr7["CARD_NAME"] = "医疗器械事件";
                dr7["COUNT"] = dt4.Rows[0]["SMCOUNT"];
                dr7["CARD_TYPE_NAME"] = "SM";
                dr7["ZAO_COUNT"] = dt4.Rows[0]["SMZAO"];
                dr7["ZHONG_COUNT"] = dt4.Rows[0]["SMZHONG"];
                dr7["XIA_COUNT"] = dt4.Rows[0]["SMXIA"];
                dr7["WAN_COUNT"] = dt4.Rows[0]["SMWAN"];
                dr7["LC_COUNT"] = dt4.Rows[0]["SMLC"];
                dt.Rows.Add(dr7);
            }

            // Unlike the older method, this result is read through the OIE prefix (OIECOUNT,
            // OIEZAO and so on).
            DataTable dt5 = GetNewEventTimeStatisticForOccupational(sqlWhere);
            if (dt5 != null)
            {
                DataRow dr8 = dt.NewRow();
                dr8["CARD_NAME"] = "职业暴露事件";
                dr8["COUNT"] = dt5.Rows[0]["OIECOUNT"];
                dr8["CARD_TYPE_NAME"] = "OIE";
                dr8["ZAO_COUNT"] = dt5.Rows[0]["OIEZAO"];
                dr8["ZHONG_COUNT"] = dt5.Rows[0]["OIEZHONG"];
                dr8["XIA_COUNT"] = dt5.Rows[0]["OIEXIA"];
                dr8["WAN_COUNT"] = dt5.Rows[0]["OIEWAN"];
                dr8["LC_COUNT"] = dt5.Rows[0]["OIELC"];
                dt.Rows.Add(dr8);
            }

            // TF is the last row here. With every query answering, the order is ME, NE, MDE, CEE,
            // AL, PS, DE, SM, OIE, TF.
            DataTable dt6 = GetNewEventTimeStatisticForTranFustionReacte(sqlWhere);
            if (dt6 != null)
            {
                DataRow dr9 = dt.NewRow();
                dr9["CARD_NAME"] = "输血不良事件";
                dr9["COUNT"] = dt6.Rows[0]["TFCOUNT"];
                dr9["CARD_TYPE_NAME"] = "TF";
                dr9["ZAO_COUNT"] = dt6.Rows[0]["TFZAO"];
                dr9["ZHONG_COUNT"] = dt6.Rows[0]["TFZHONG"];
                dr9["XIA_COUNT"] = dt6.Rows[0]["TFXIA"];
                dr9["WAN_COUNT"] = dt6.Rows[0]["TFWAN"];
                dr9["LC_COUNT"] = dt6.Rows[0]["TFLC"];
                dt.Rows.Add(dr9);
            }

            return dt;
        }

        /// <summary>
        /// These forwarders take only the filter; no card state reaches these queries.
        /// </summary>
        public DataTable GetNewEventTimeStatisticForMedicalAndNurse(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForMedicalAndNurse(sqlWhere);
        }
        public DataTable GetNewEventTimeStatisticForAdminAdverse(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForAdminAdverse(sqlWhere);
        }
        public DataTable GetNewEventTimeStatisticForDrug(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForDrug(sqlWhere);
        }
        public DataTable GetNewEventTimeStatisticForSusMedical(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForSusMedical(sqlWhere);
        }
        public DataTable GetNewEventTimeStatisticForOccupational(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForOccupational(sqlWhere);
        }
        public DataTable GetNewEventTimeStatisticForTranFustionReacte(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetNewEventTimeStatisticForTranFustionReacte(sqlWhere);
        }

        /// <summary>
        /// 事件类型 1统计事件类型并提供住院人数 其它统计符合条件的输入项
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <param name="ajaxGet"></param>
        /// <param name="StatisticalItems">统计项目</param>
        /// <returns></returns>
        public DataTable GetNewEventTimeStatisticSc(string sqlWhere, ZYXmlAjaxGet ajaxGet, string StatisticalItems, string EventTypeSc)
        {
            StringBuilder createStr = new StringBuilder();
            // StatisticalItems picks both the column layout and a fixed list of DAL queries. Each
            // result is merged into dt by EVENT_TYPE_PARENT_ID, and sqlWhere doubles as the
            // outpatient filter, so each new id gets an OUTPATCOUNT. Any value other than "1" to
            // "11" returns a table with no columns. ajaxGet is not read.
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            DataTable dt = new DataTable();
            if (StatisticalItems == "1")//事件类型统计
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("MECOUNT");
                dt.Columns.Add("NECOUNT");
                dt.Columns.Add("ALCOUNT");
                dt.Columns.Add("PSCOUNT");
                dt.Columns.Add("DECOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // The first merge adds a row for every id it returns. Later merges fill only blank
                // cells of ids already present and append any ids not yet seen.
                dt = SetDataTable(dt, dalOtherStatistical.GetNewEventTimeStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                // Each merge is a separate SetDataTable call, so the outpatient query can run once
                // per step: up to five times in this branch.
                dt = SetDataTable(dt, dalOtherStatistical.GetNewEventTimeStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNewEventTimeStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNewEventTimeStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNewEventTimeStatisticSc5(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "2")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("XYYCOUNT");
                dt.Columns.Add("YYSCOUNT");
                dt.Columns.Add("YWSLCOUNT");
                dt.Columns.Add("SYLLCOUNT");
                dt.Columns.Add("LYQLCOUNT");
                dt.Columns.Add("QYBLCOUNT");
                dt.Columns.Add("DYBLCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Seven age queries are merged in turn. As in every branch, a cell already filled
                // by an earlier query keeps its value.
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc5(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc6(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatAgeStatisticSc7(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "3")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("XYYNCPUNT");
                dt.Columns.Add("YDWNCOUNT");
                dt.Columns.Add("LDSNCOUNT");
                dt.Columns.Add("DYSNCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Four nurse queries are merged in turn; the trailing comments on these lines give
                // each one's band.
                dt = SetDataTable(dt, dalOtherStatistical.GetNurseYearStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);//新入院护士

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNurseYearStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);//1-5年

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNurseYearStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);//6-10年

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetNurseYearStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);//10年以上
            }
            else if (StatisticalItems == "4")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("LDSRCOUNT");
                dt.Columns.Add("SYSRCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Five queries here; the target has a column for each of them besides the key,
                // TYPE_NAME and OUTPATCOUNT.
                dt = SetDataTable(dt, dalOtherStatistical.GetWorkNumStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetWorkNumStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetWorkNumStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetWorkNumStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetWorkNumStatisticSc5(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "5")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("LDSRCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Four patient-count queries share one layout with columns up to LDSRCOUNT.
                dt = SetDataTable(dt, dalOtherStatistical.GetPatientsNumStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatientsNumStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatientsNumStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetPatientsNumStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "6")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");

                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("LDSRCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // The same four-count layout as branch "5", filled from the danger queries.
                dt = SetDataTable(dt, dalOtherStatistical.GetDangerNumStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetDangerNumStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetDangerNumStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetDangerNumStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "7")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("LDSRCOUNT");
                dt.Columns.Add("SICOUNT");
                dt.Columns.Add("WUCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Six queries fill six count columns, from YICOUNT through WUCOUNT.
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc4(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc5(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetYNurseStatisticSc6(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

            }
            else if (StatisticalItems == "8")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Only two queries, matching the two count columns YICOUNT and ERCOUNT.
                dt = SetDataTable(dt, dalOtherStatistical.GetIsTSStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetIsTSStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);//有投诉判断
            }
            else if (StatisticalItems == "9")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("LDSRCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // The calls run Sc1, Sc12, Sc13, then Sc14, merged in that order.
                dt = SetDataTable(dt, dalOtherStatistical.GetTitleStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetTitleStatisticSc12(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetTitleStatisticSc13(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetTitleStatisticSc14(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "10")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("SDWRCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Three education queries fill three count columns.
                dt = SetDataTable(dt, dalOtherStatistical.GetEducationStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetEducationStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetEducationStatisticSc3(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            else if (StatisticalItems == "11")
            {
                dt.Columns.Add("EVENT_TYPE_PARENT_ID");
                dt.Columns.Add("TYPE_NAME");
                dt.Columns.Add("YICOUNT");
                dt.Columns.Add("ERCOUNT");
                dt.Columns.Add("OUTPATCOUNT");

                createStr.Clear();
                // Two training queries fill YICOUNT and ERCOUNT.
                dt = SetDataTable(dt, dalOtherStatistical.GetTrainStatisticSc1(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);

                createStr.Clear();
                dt = SetDataTable(dt, dalOtherStatistical.GetTrainStatisticSc2(sqlWhere, EventTypeSc), "EVENT_TYPE_PARENT_ID", sqlWhere);
            }
            // The returned table keeps the insertion order from the merges; no sort is applied.
            return dt;
        }

        /// <summary>
        /// 不良结果类型统计，只统计表中的且只统计归档的
        /// </summary>
        /// <returns></returns>
        public DataTable GetDrugBadActionResultsStatistical(string strWhere)
        {
            // Result rows are keyed on DRUG_BAD_ACTION_RESULT, so two DAL rows with the same
            // result text merge into one row, and only its blank cells get filled.
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            DataTable dt = new DataTable();
            dt.Columns.Add("RESULT_TYPE");
            dt.Columns.Add("DRUG_BAD_ACTION_RESULT");
            dt.Columns.Add("COUNT");
            dt = SetDataTable(dt, dalOtherStatistical.GetDrugBadActionResultsStatistical(strWhere), "DRUG_BAD_ACTION_RESULT", null);
            DataView dv = dt.DefaultView;
            // The sort is textual because RESULT_TYPE is a string column.
            dv.Sort = "RESULT_TYPE Asc";
            DataTable dt1 = dv.ToTable();
            return dt1;
        }

        public DataTable GetExposureModeStatistical(string sqlWhere)
        {
            // Produces up to six rows, one for each exposure-mode query. Each row is added only
            // when its query returns a table, and any one of them may be absent.
            StringBuilder createStr = new StringBuilder();
            DataTable dt = new DataTable();
            dt.Columns.Add("CARD_NAME");
            dt.Columns.Add("COUNT");
            dt.Columns.Add("CARD_TYPE_NAME");
            // Each query's count comes from a different column: MECOUNT, ALCOUNT, DECOUNT,
            // SMCOUNT, HICOUNT and TFCOUNT, in that order. The rows reuse those prefixes as type
            // codes.
            DataTable dt1 = GetExposureModeStatisticalJCBL(sqlWhere);
            if (dt1 != null)
            {
                DataRow dr = dt.NewRow();
                dr["CARD_NAME"] = "接触暴露";
                dr["COUNT"] = dt1.Rows[0]["MECOUNT"];
                dr["CARD_TYPE_NAME"] = "ME";
                dt.Rows.Add(dr);
            }
            DataTable dt2 = GetExposureModeStatisticalZC(sqlWhere);
            if (dt2 != null)
            {
                DataRow dr1 = dt.NewRow();
                dr1["CARD_NAME"] = "针刺或锐器伤口";
                dr1["COUNT"] = dt2.Rows[0]["ALCOUNT"];
                dr1["CARD_TYPE_NAME"] = "AL";
                dt.Rows.Add(dr1);
            }
            StringBuilder createStr1 = new StringBuilder();
            DataTable dt3 = GetExposureModeStatisticalZS(sqlWhere);//abraded=1,bled=1,contagion=1,damsge=1,titer=1,
            if (dt3 != null)
            {
                DataRow dr2 = dt.NewRow();
                dr2["CARD_NAME"] = "抓伤";
                // Unlike the other rows, this count goes through Convert.ToInt32, so a DBNull here
                // throws instead of being stored. A null cell in the other rows is stored as
                // DBNull.
                dr2["COUNT"] = Convert.ToInt32(dt3.Rows[0]["DECOUNT"]);
                dr2["CARD_TYPE_NAME"] = "DE";
                dt.Rows.Add(dr2);
            }
            createStr1.Clear();
            DataTable dt4 = GetExposureModeStatisticalYS(sqlWhere);
            if (dt4 != null)
            {
                DataRow dr3 = dt.NewRow();
                dr3["CARD_NAME"] = "咬伤";
                dr3["COUNT"] = dt4.Rows[0]["SMCOUNT"];
                dr3["CARD_TYPE_NAME"] = "SM";
                dt.Rows.Add(dr3);
            }
            DataTable dt5 = GetExposureModeStatisticalPS(sqlWhere);
            if (dt5 != null)
            {
                DataRow dr4 = dt.NewRow();
                dr4["CARD_NAME"] = "破损";
                dr4["COUNT"] = dt5.Rows[0]["HICOUNT"];
                dr4["CARD_TYPE_NAME"] = "HI";
                dt.Rows.Add(dr4);
            }
            createStr1.Clear();
            DataTable dt6 = GetExposureModeStatisticalCX(sqlWhere);
            if (dt6 != null)
            {
                DataRow dr5 = dt.NewRow();
                dr5["CARD_NAME"] = "出血";
                dr5["COUNT"] = dt6.Rows[0]["TFCOUNT"];
                dr5["CARD_TYPE_NAME"] = "TF";
                dt.Rows.Add(dr5);
            }
            return dt;
        }

        /// <summary>
        /// The private forwarders here each serve one row of GetExposureModeStatistical and return
        /// the DAL table unchanged.
        /// </summary>
        private DataTable GetExposureModeStatisticalCX(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalCX(sqlWhere);
        }
        private DataTable GetExposureModeStatisticalPS(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalPS(sqlWhere);
        }
        private DataTable GetExposureModeStatisticalYS(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalYS(sqlWhere);
        }
        private DataTable GetExposureModeStatisticalZS(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalZS(sqlWhere);
        }
        private DataTable GetExposureModeStatisticalZC(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalZC(sqlWhere);
        }
        private DataTable GetExposureModeStatisticalJCBL(string sqlWhere)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalJCBL(sqlWhere);
        }
        /// <summary>
        /// Public and not used by GetExposureModeStatistical. It passes OccupationMethod straight
        /// to the DAL and returns that table with no reshaping.
        /// </summary>
        public DataTable GetExposureModeStatisticalGb(string sqlWhere, string OccupationMethod)
        {
            ZYDAL.OtherStatistical.IOtherStatistical dalOtherStatistical = base.GetDALInstance<ZYDAL.OtherStatistical.IOtherStatistical>(this.transfer);
            return dalOtherStatistical.GetExposureModeStatisticalGb(sqlWhere, OccupationMethod);
        }
    }
}
