/*
 * Serves adverse-event statistics as DataTables: each public query resolves the
 * IDetailStatisticForCard data-access interface through GetDALInstance with the inherited
 * transfer, and most simply return its result unchanged. Several queries first build an empty
 * table with fixed columns, merge the data-access rows into it through SetDataTable, keyed by an
 * id column, and then copy it through a DataView sorted by the count column, highest first.
 * GetNurseQuarterYearCompare calls one data-access method per quarter, year or month and turns the
 * first row of each result into one labelled row, kept in period order. SetDataTable and
 * SetDataTableAndSumColumns are public merge helpers: the first fills blank cells or appends rows,
 * and the second adds up decimal columns of rows that share a key. SetDataTable also bumps an
 * instance counter for each source row, so that count builds up across calls on the same object.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ZYUtilTools;

namespace ZYBLL.DetailStatisticForCard
{
    /// <summary>
    /// Every method uses the transfer and hisDataObj members inherited from TelbeTo.AbstractBLL:
    /// transfer is passed to GetDALInstance, and hisDataObj is used to build the helper that loads
    /// outpatient counts.
    /// </summary>
    public class DetailStatisticForCardBll : TelbeTo.AbstractBLL
    {
        /// <summary>
        /// Incremented once per source row in SetDataTable and never reset, so it keeps counting
        /// across every call made on the same instance.
        /// </summary>
        private int i_out_pat_num = 0;

        /// <summary>
        /// Passes only the data object to the base; the overload below also supplies the transfer
        /// that every GetDALInstance call receives.
        /// </summary>
        public DetailStatisticForCardBll(HISDataObj hisDataObj):base(hisDataObj)
        { }

        public DetailStatisticForCardBll(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }

        /// <summary>
        /// 获取医疗和护理部分责任事件 按EVENT_TYPE分组    
        /// </summary>     
        public DataTable GetMeidcalAndNurseDataByEventType(string strWhere, string selectType, string NurseSearchType, string NurseTypeProcess)
        {
            // The data-access instance is resolved again on every call and is never kept in a
            // field, so each query works with whatever transfer the object holds at that moment.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetMeidcalAndNurseDataByEventType(strWhere, selectType, NurseSearchType, NurseTypeProcess);
        }

        /// <summary>
        /// 医疗、护理事件统计
        /// </summary>       
        public DataTable GetMedicalAndNurseDataByDetailEventType(string strWhere, string selectType)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            // The empty table fixes the result shape, because SetDataTable copies every source
            // column by name into it; a data-access result with a column missing here makes the
            // DataRow indexer throw.
            DataTable dtAll = new DataTable();
            dtAll.Columns.Add("TYPE_ID");
            dtAll.Columns.Add("TYPE_NAME");
            dtAll.Columns.Add("PARENT_ID");
            // MECOUNT is typed decimal so that the later sort is numeric: a count of 10 then ranks
            // above 9, which a string sort would put after it.
            dtAll.Columns.Add("MECOUNT", typeof(decimal));
            // The rows are keyed by TYPE_ID and no outpatient lookup is made; if the data-access
            // result repeats a TYPE_ID, the later row only fills blank cells of the first one
            // instead of adding a second row.
            dtAll = SetDataTable(dtAll, hisDal.GetMedicalAndNurseDataByDetailEventType(strWhere, selectType), "TYPE_ID", null);
            DataView dv = dtAll.DefaultView;
            //根据新增不良事件个数进行排序  
            dv.Sort = "MECOUNT DESC";
            // ToTable copies the rows in view order, so the returned table carries the MECOUNT
            // ordering itself; setting Sort alone would leave dtAll.Rows in insertion order.
            DataTable dt = dv.ToTable();
            return dt;
        }


        /// <summary>
        /// 护理不良事件统计
        /// </summary>        
        public DataTable GetNurseLevenData(string strWhere)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            // Follows the same build, merge and sort pattern as the method above, but the rows are
            // keyed by NURSELEVENT and the table has no name column.
            DataTable dtAll = new DataTable();
            dtAll.Columns.Add("NURSELEVENT");
            dtAll.Columns.Add("PARENT_ID");
            dtAll.Columns.Add("MECOUNT", typeof(decimal));
            dtAll = SetDataTable(dtAll, hisDal.GetNurseLevenData(strWhere), "NURSELEVENT", null);
            DataView dv = dtAll.DefaultView;
            //根据新增不良事件个数进行排序  
            dv.Sort = "MECOUNT DESC";
            DataTable dt = dv.ToTable();
            return dt;
        }


        /// <summary>
        /// 药物不良事件统计(药名)：
        /// </summary>       
        public DataTable GetDrugStatisticDataByDrug(string strWhere, string selectType, string SelectAge, string SelectDrug)
        {
            // Passes straight through: the four filter strings reach the data-access layer
            // unchanged and its table is returned without any merging or sorting.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetDrugStatisticDataByDrug(strWhere, selectType, SelectAge, SelectDrug);
        }

        /// <summary>
        /// 投诉和纠纷:
        /// </summary>        
        public DataTable GetComPlaintAnaly(string strWhere, string selectType)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetComPlaintAnaly(strWhere, selectType);
        }

        /// <summary>
        /// 门诊不良事件统计
        /// </summary>
        /// <returns></returns>
        public DataTable GetOutPatientBadEvent(string strWhere, string selectType)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetOutPatientBadEvent(strWhere, selectType);
        }

        /// <summary>
        /// 获取不良事件等级统计数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetEventLevelStatic(string strWhere, string eventType)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetEventLevelStatic(strWhere, eventType);
        }

        /// <summary>
        /// 分配统计结果至要传递的数据表：统计不良事件病人总个数
        /// </summary>
        /// <param name="oldDt">原数据</param>
        /// <param name="newDt">传递的数据</param> 
        /// <param name="strId">列字段名 用于与原表中列字段名进行分配统计结果</param> 
        /// <returns></returns>
        public DataTable SetDataTable(DataTable newDt, DataTable oldDt, string strId, string outPatCountStrWhere)
        {
            // Holds the outpatient count table once it has been loaded, so that all rows appended
            // in this call share one lookup; it is loaded only when the first row is appended with
            // a non-empty outPatCountStrWhere.
            DataTable dt_2 = null;// 人事科出科数据
            // A null source returns newDt unchanged; an empty source skips the loop and also
            // returns newDt as it was.
            if (oldDt == null)
                return newDt;
            foreach (DataRow drOld in oldDt.Rows)
            {
                string strWhere = "";
                // When strId is empty the filter stays "", and Select("") returns every row, so
                // newDt must then hold at most one row or SingleOrDefault throws.
                if (!string.IsNullOrEmpty(strId))
                {
                    //列字段名可以是多字段，如CARD_ID,CARD_COUNTS
                    string[] strIdNames = strId.Split(',');
                    for (int i = 0; i < strIdNames.Length; i++)
                    {
                        //根据多字段进行判断 如CARD_ID='111' AND CARD_COUNTS ='222'
                        strWhere += strIdNames[i].ToString() + "='" + drOld[strIdNames[i].ToString().Trim()] + "' AND ";
                    }
                    // Removes the five characters of the trailing " AND ", which leaves
                    // "CARD_ID='111' AND CARD_COUNTS='222'" in the example above.
                    strWhere = strWhere.Substring(0, strWhere.Length - 5);
                }
                // No match gives null and the source row is appended; two or more matching rows
                // make SingleOrDefault throw InvalidOperationException, so key values must stay
                // unique in newDt.
                DataRow drNew = newDt.Select(strWhere).SingleOrDefault();
                if (drNew != null)
                {
                    foreach (DataColumn dc in oldDt.Columns)
                    {
                        // Only blank cells are written, meaning DBNull or an empty string, so a
                        // value that is already present wins and a later source row with the same
                        // key cannot overwrite it.
                        if (string.IsNullOrEmpty(drNew[dc.ColumnName].ToString()))  
                        {
                            //按具体字段名给统计结果列赋值
                            drNew[dc.ColumnName] = drOld[dc.ColumnName];
                        }
                    }
                }
                else
                {
                    // The source row becomes a new row by copying every source column by name, so
                    // newDt must contain all of oldDt's columns.
                    DataRow newRow = newDt.NewRow();
                    foreach (DataColumn dc in oldDt.Columns)
                        newRow[dc.ColumnName] = drOld[dc.ColumnName];
                    //统计门急诊人数
                    if (!string.IsNullOrEmpty(outPatCountStrWhere))
                    {
                        // A new OtherSystemDataBLL is created for each appended row, but the fetch
                        // below runs only while dt_2 is still null.
                        GetOtherSystemData.OtherSystemDataBLL obll = new GetOtherSystemData.OtherSystemDataBLL(base.hisDataObj);
                        if (dt_2 == null)
                        {
                            // A failed fetch is swallowed and OUTPATCOUNT falls back to 0; because
                            // dt_2 stays null, the next appended row tries the fetch again.
                            try
                            {
                                dt_2 = obll.GetOutPatCount(outPatCountStrWhere);
                            }
                            catch (Exception)
                            {
                                dt_2 = null;
                            }
                        }
                        if (dt_2 != null)
                        {
                            //存在人事科出科数据
                            DataRow[] drs = dt_2.Select("DEPT_NAME='" + drOld["REPORT_DEPT_NAME"].ToString().Trim() + "'");
                            if (drs.Length > 0)
                            {
                                int i_pat_num = 0;
                                // Adds PAT_LEAVE_NUM over every row of the same department: two
                                // rows holding 3 and 5 give 8.
                                for (int i = 0; i < drs.Length; i++)
                                {
                                    //此科室出科人数累加
                                    i_pat_num += Convert.ToInt32(drs[i]["PAT_LEAVE_NUM"]);
                                }
                                newRow["OUTPATCOUNT"] = i_pat_num;
                            }
                            else
                            {
                                // The data loaded, but no row matches this department, so its
                                // count is 0.
                                newRow["OUTPATCOUNT"] = 0;
                            }
                        }
                        else
                        {
                            // No count data could be loaded, because the fetch failed, so every
                            // appended row gets 0.
                            newRow["OUTPATCOUNT"] = 0;
                        }
                    }
                    newDt.Rows.Add(newRow);
                }
                // Counts matched and appended source rows alike.
                i_out_pat_num++;
            }
            return newDt;
        }


        /// <summary>
        /// 分配统计结果至要传递的数据表：统计不良事件个数
        /// </summary>
        /// <param name="oldDt">原数据</param>
        /// <param name="newDt">传递的数据</param> 
        /// <param name="strId">列字段名 用于与原表中列字段名进行分配统计结果</param> 
        /// <returns></returns>
        public DataTable SetDataTableAndSumColumns(DataTable newDt, DataTable oldDt, string strId, string outPatCountStrWhere)
        {
            // A null source leaves newDt as it was; only a single key column is supported here,
            // unlike SetDataTable.
            if (oldDt == null)
                return newDt;
            foreach (DataRow dr in oldDt.Rows)
            {
                //原数据中已有新增数据
                DataRow newDr = newDt.Select(strId + "='" + dr[strId] + "'").SingleOrDefault();
                if (newDr != null)
                {
                    // Walks newDt's columns rather than the source's, so the source row must also
                    // have each decimal column of newDt, or reading dr throws.
                    foreach (DataColumn dc in newDt.Columns)
                    {
                        //除医生编号外 且为数值类型才进行合并操作
                        if (dc.DataType.Name == "Decimal" && !dc.ColumnName.Contains("COMMON_NAME"))
                            newDr[dc.ColumnName] = Convert.ToInt32(Convert.ToDecimal(newDr[dc.ColumnName].ToString() == "" ? "0" : newDr[dc.ColumnName].ToString()) + Convert.ToDecimal(dr[dc.ColumnName].ToString() == "" ? "0" : dr[dc.ColumnName].ToString()));
                    }
                }
                else
                {
                    // An unmatched source row is appended as it is, copying oldDt's columns by
                    // name with no summing.
                    DataRow newRow = newDt.NewRow();
                    foreach (DataColumn dc in oldDt.Columns)
                        newRow[dc.ColumnName] = dr[dc.ColumnName];
                    newDt.Rows.Add(newRow);
                }
            }
            return newDt;
        }

        /// <summary>
        /// 护理部分责任事件季度环比统计
        /// </summary>
        /// <returns></returns>
        public DataTable GetNurseQuarterYearCompare(string strWhere, string StatisticalType, string quarterYear, string EventTypeSc)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            DataTable dt = new DataTable();
            // COUNT is left untyped, so the counts taken from the data-access tables are kept as
            // string values in the result.
            dt.Columns.Add("CARD_NAME");
            dt.Columns.Add("COUNT");
            dt.Columns.Add("CARD_TYPE_NAME");
            // Type "0" gives four quarter rows. Each data-access call must return at least one row
            // that has its named count column, since only Rows[0] is read.
            if (StatisticalType == "0")
            {
                sb.Clear();
                //第一季度
                DataTable dtFirstQuarter = hisDal.GetNurseFirstQuarterData(strWhere, EventTypeSc);
                sb.Clear();
                //第二季度
                DataTable dtSecondQuarter = hisDal.GetNurseSecondQuarterData(strWhere, EventTypeSc);
                sb.Clear();
                //第三季度
                DataTable dtThirdQuarter = hisDal.GetNurseThirdQuarterData(strWhere, EventTypeSc);
                sb.Clear();
                //第四季度
                DataTable dtFourQuarter = hisDal.GetNurseFourQuarterData(strWhere, EventTypeSc);
                //第一季度
                DataRow FirstQuarterRow = dt.NewRow();
                FirstQuarterRow["CARD_NAME"] = "第一季度";
                FirstQuarterRow["COUNT"] = dtFirstQuarter.Rows[0]["FIRSTQUARTERCOUNT"];
                // CARD_TYPE_NAME holds a fixed code per period, apart from the Chinese display
                // label in CARD_NAME.
                FirstQuarterRow["CARD_TYPE_NAME"] = "FirstQ";//季度
                dt.Rows.Add(FirstQuarterRow);
                //第二季度
                DataRow SecondQuarterRow = dt.NewRow();
                SecondQuarterRow["CARD_NAME"] = "第二季度";
                SecondQuarterRow["COUNT"] = dtSecondQuarter.Rows[0]["SECONDQUARTERCOUNT"];
                SecondQuarterRow["CARD_TYPE_NAME"] = "SecondQ";//季度
                dt.Rows.Add(SecondQuarterRow);
                //第三季度
                DataRow ThirdQuarterRow = dt.NewRow();
                ThirdQuarterRow["CARD_NAME"] = "第三季度";
                ThirdQuarterRow["COUNT"] = dtThirdQuarter.Rows[0]["THIRDQUARTERCOUNT"];
                ThirdQuarterRow["CARD_TYPE_NAME"] = "ThirdQ";//季度
                dt.Rows.Add(ThirdQuarterRow);
                //第四季度
                DataRow FourQuarterRow = dt.NewRow();
                FourQuarterRow["CARD_NAME"] = "第四季度";
                FourQuarterRow["COUNT"] = dtFourQuarter.Rows[0]["FOURQUARTERCOUNT"];
                FourQuarterRow["CARD_TYPE_NAME"] = "FourQ";//季度
                dt.Rows.Add(FourQuarterRow);
            }
            else if (StatisticalType == "1")
            {
                // Type "1" compares three years ending at quarterYear; each data-access result
                // must have at least one row.
                sb.Clear();
                //前年
                DataTable dtBeforeLastQuarter = hisDal.GetNurseBeforeLastYearData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //去年
                DataTable dtLastQuarter = hisDal.GetNurseLastYearData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //今年
                DataTable dtThisQuarter = hisDal.GetNurseThisYearData(strWhere, quarterYear, EventTypeSc);

                //前年
                DataRow BeforeLastRow = dt.NewRow();
                // quarterYear must parse as an integer or int.Parse throws FormatException; for a
                // value N the labels read N-2年, N-1年 and then N年.
                BeforeLastRow["CARD_NAME"] = (int.Parse(quarterYear) - 2).ToString() + "年";
                BeforeLastRow["COUNT"] = dtBeforeLastQuarter.Rows[0]["BEFORELASTYEARCOUNT"];
                BeforeLastRow["CARD_TYPE_NAME"] = "BeforeLastY";//年
                dt.Rows.Add(BeforeLastRow);
                //去年
                DataRow LastRow = dt.NewRow();
                LastRow["CARD_NAME"] = (int.Parse(quarterYear) - 1).ToString() + "年";
                LastRow["COUNT"] = dtLastQuarter.Rows[0]["LASTYEARCOUNT"];
                LastRow["CARD_TYPE_NAME"] = "LastY";//年
                dt.Rows.Add(LastRow);
                //今年
                DataRow ThisRow = dt.NewRow();
                // The current-year label adds 年 to the raw quarterYear string without parsing it.
                ThisRow["CARD_NAME"] = quarterYear + "年";
                ThisRow["COUNT"] = dtThisQuarter.Rows[0]["THISYEARCOUNT"];
                ThisRow["CARD_TYPE_NAME"] = "ThisY";//年
                dt.Rows.Add(ThisRow);
            }
            else if (StatisticalType == "2")
            {
                // Type "2" makes twelve data-access calls, one per month of quarterYear, and reads
                // each month's own count column from the first row.
                sb.Clear();
                //一月
                DataTable dt1 = hisDal.GetNurseJanuaryData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //二月
                DataTable dt2 = hisDal.GetNurseFebruaryData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //三月
                DataTable dt3 = hisDal.GetNurseMarchData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //四月
                DataTable dt4 = hisDal.GetNurseAprilData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //五月
                DataTable dt5 = hisDal.GetNurseMayData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //六月
                DataTable dt6 = hisDal.GetNurseJuneData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //七月
                DataTable dt7 = hisDal.GetNurseJulyData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //八月
                DataTable dt8 = hisDal.GetNurseAugustData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //九月
                DataTable dt9 = hisDal.GetNurseSeptemberData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //十月
                DataTable dt10 = hisDal.GetNurseOctoberData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //十一月
                DataTable dt11 = hisDal.GetNurseNovemberData(strWhere, quarterYear, EventTypeSc);
                sb.Clear();
                //十二月
                DataTable dt12 = hisDal.GetNurseDecemberData(strWhere, quarterYear, EventTypeSc);
                //一月
                DataRow OneRow = dt.NewRow();
                OneRow["CARD_NAME"] = "1月";
                // Each month reads its own column name, such as JANCOUNT here, and the tags are
                // English month abbreviations, with September tagged "Sept".
                OneRow["COUNT"] = dt1.Rows[0]["JANCOUNT"];
                OneRow["CARD_TYPE_NAME"] = "Jan";//月
                dt.Rows.Add(OneRow);
                //二月
                DataRow TwoRow = dt.NewRow();
                TwoRow["CARD_NAME"] = "2月";
                TwoRow["COUNT"] = dt2.Rows[0]["FEBCOUNT"];
                TwoRow["CARD_TYPE_NAME"] = "Feb";//月
                dt.Rows.Add(TwoRow);
                //三月
                DataRow ThreeRow = dt.NewRow();
                ThreeRow["CARD_NAME"] = "3月";
                ThreeRow["COUNT"] = dt3.Rows[0]["MARCOUNT"];
                ThreeRow["CARD_TYPE_NAME"] = "Mar";//月
                dt.Rows.Add(ThreeRow);
                //四月
                DataRow FourRow = dt.NewRow();
                FourRow["CARD_NAME"] = "4月";
                FourRow["COUNT"] = dt4.Rows[0]["APRCOUNT"];
                FourRow["CARD_TYPE_NAME"] = "Apr";//月
                dt.Rows.Add(FourRow);
                //五月
                DataRow FiveRow = dt.NewRow();
                FiveRow["CARD_NAME"] = "5月";
                FiveRow["COUNT"] = dt5.Rows[0]["MAYCOUNT"];
                FiveRow["CARD_TYPE_NAME"] = "May";//月
                dt.Rows.Add(FiveRow);
                //六月
                DataRow SixRow = dt.NewRow();
                SixRow["CARD_NAME"] = "6月";
                SixRow["COUNT"] = dt6.Rows[0]["JUNCOUNT"];
                SixRow["CARD_TYPE_NAME"] = "Jun";//月
                dt.Rows.Add(SixRow);
                //七月
                DataRow SevenRow = dt.NewRow();
                SevenRow["CARD_NAME"] = "7月";
                SevenRow["COUNT"] = dt7.Rows[0]["JULCOUNT"];
                SevenRow["CARD_TYPE_NAME"] = "Jul";//月
                dt.Rows.Add(SevenRow);
                //八月
                DataRow EightRow = dt.NewRow();
                EightRow["CARD_NAME"] = "8月";
                EightRow["COUNT"] = dt8.Rows[0]["AUGCOUNT"];
                EightRow["CARD_TYPE_NAME"] = "Aug";//月
                dt.Rows.Add(EightRow);
                //九月
                DataRow NineRow = dt.NewRow();
                NineRow["CARD_NAME"] = "9月";
                NineRow["COUNT"] = dt9.Rows[0]["SEPTCOUNT"];
                NineRow["CARD_TYPE_NAME"] = "Sept";//月
                dt.Rows.Add(NineRow);
                //十月
                DataRow TenRow = dt.NewRow();
                TenRow["CARD_NAME"] = "10月";
                TenRow["COUNT"] = dt10.Rows[0]["OCTCOUNT"];
                TenRow["CARD_TYPE_NAME"] = "Oct";//月
                dt.Rows.Add(TenRow);
                //十一月
                DataRow ElevenRow = dt.NewRow();
                ElevenRow["CARD_NAME"] = "11月";
                ElevenRow["COUNT"] = dt11.Rows[0]["NOVCOUNT"];
                ElevenRow["CARD_TYPE_NAME"] = "Nov";//月
                dt.Rows.Add(ElevenRow);
                //十二月
                DataRow TwelveRow = dt.NewRow();
                TwelveRow["CARD_NAME"] = "12月";
                TwelveRow["COUNT"] = dt12.Rows[0]["DECCOUNT"];
                TwelveRow["CARD_TYPE_NAME"] = "Dec";//月
                dt.Rows.Add(TwelveRow);
            }
            // Rows stay in insertion order: quarters one to four, years oldest first, or January
            // to December. Any other StatisticalType returns the three-column table with no rows.
            DataView dv = dt.DefaultView;
            //报表的导出从表结构取值，故在这不能有排序
            DataTable dtCount = dv.ToTable();
            return dtCount;
        }

        /// <summary>
        /// 医疗和护理部分责任事件 按原因、时间、地点、人员、级别：多个科室数据 分配统计结果至要传递的数据表
        /// </summary>
        /// <returns></returns>       
        public DataTable GetEventCauseData(string strWhere, string CardType, string CardState, string flag,string FcCardTypeChild)
        {
            // Uses the same merge and sort pattern as the methods above, keyed by CASE_ID and
            // sorted by ECCOUNT, which is typed decimal so that the sort is numeric.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            //过渡的表结构
            DataTable dt = new DataTable();
            dt.Columns.Add("CASE_ID");
            dt.Columns.Add("CASE_NAME");
            dt.Columns.Add("PARENT_ID");
            dt.Columns.Add("ECCOUNT", typeof(decimal));
            //列字段名可多个以逗号隔开 判断行是否存在的方式
            dt = SetDataTable(dt, hisDal.GetEventCauseData(strWhere, CardType, CardState, flag, FcCardTypeChild), "CASE_ID", null);
            DataView dv = dt.DefaultView;
            //根据新增不良事件个数进行排序  
            dv.Sort = "ECCOUNT DESC";
            DataTable dtCount = dv.ToTable();
            return dtCount;
        }

        /// <summary>
        /// 护理中原因统计-加载子节点
        /// </summary>
        /// <returns></returns>       
        public DataTable GetChildEventCase(string strWhere, string CardType, string CardState)
        {
            // Same as GetEventCauseData, except that flag is fixed to "0" and FcCardTypeChild to
            // an empty string when calling the shared data-access method.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            //过渡的表结构
            DataTable dt = new DataTable();
            dt.Columns.Add("CASE_ID");
            dt.Columns.Add("CASE_NAME");
            dt.Columns.Add("PARENT_ID");
            dt.Columns.Add("ECCOUNT", typeof(decimal));
            //列字段名可多个以逗号隔开 判断行是否存在的方式
            dt = SetDataTable(dt, hisDal.GetEventCauseData(strWhere, CardType, CardState, "0", ""), "CASE_ID", null);
            DataView dv = dt.DefaultView;
            //根据新增不良事件个数进行排序  
            dv.Sort = "ECCOUNT DESC";
            DataTable dtCount = dv.ToTable();
            return dtCount;
        }

        /// <summary>
        /// 不良事件5院1跌落-卧床人员数据统计statType:POSITION、LEVEL、PERMANENT
        /// </summary>
        /// <returns></returns>       
        public DataTable GetFiveYuanFallDropOfBedListType(string FiveYuanType, string StrWhere, string selectType)
        {
            // Passes straight through; FiveYuanType chooses which grouping the data-access layer
            // returns, and the result is not re-sorted here.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetFiveYuanFallDropOfBedListType(FiveYuanType, StrWhere, selectType);
        }
        /// <summary>
        /// 跌倒年度分析报告--科室跌倒一览表statType: ANALYSISREPORTDATA
        /// </summary>
        /// <returns></returns>       
        public DataTable GetAnalysisReportData(string quarterYear, string quarter, string str)
        {
            // This and the fall-report methods below share the parameters quarterYear, quarter and
            // str, and pass them to the data-access method of the same name without change.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetAnalysisReportData(quarterYear, quarter, str);
        }
         
        /// <summary>
        /// 跌倒年度分析报告--护理不良事件分级统计统计
        /// </summary>
        /// <returns></returns>       
        public DataTable GetNurseEventTye(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetNurseEventTye(quarterYear, quarter, str);
        }

        /// <summary>
        /// 跌倒年度分析报告--科室跌倒统计
        /// </summary>
        /// <returns></returns>       
        public DataTable GetNurseDeptType(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetNurseDeptType(quarterYear, quarter, str);
        }

        /// <summary>
        /// 跌倒年度分析报告--年龄段统计
        /// </summary>
        /// <returns></returns>              
        public DataTable GetGrateType(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetGrateType(quarterYear, quarter, str);
        }

        /// <summary>
        /// 跌倒年度分析报告--发生场所统计
        /// </summary>
        /// <returns></returns>              
        public DataTable GetFallEvnetPlace(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetFallEvnetPlace(quarterYear, quarter, str);
        }

        /// <summary>
        /// 跌倒年度分析报告--科室跌倒引起的伤情分类统计
        /// </summary>
        /// <returns></returns>              
        public DataTable GetFallEvnetDept(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetFallEvnetDept(quarterYear, quarter, str);
        }
        
        /// <summary>
        /// 跌倒年度分析报告--伤情分类统计
        /// </summary>
        /// <returns></returns>              
        public DataTable GetFallEvnetInjury(string quarterYear, string quarter, string str)
        {
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetFallEvnetInjury(quarterYear, quarter, str);
        }

        /// <summary>
        /// 月度部门统计
        /// StatisticalType:YEAR、 MONTHE、 QUARTER
        /// </summary>
        /// <returns></returns>              
        public DataTable GetStatisticalTypeList(string strWhere, string StatisticalType, string selectType)
        {
            // Passes straight through; StatisticalType is handed on as it is and not checked here.
            ZYDAL.DetailStatisticForCard.IDetailStatisticForCard hisDal = this.GetDALInstance<ZYDAL.DetailStatisticForCard.IDetailStatisticForCard>(transfer);
            return hisDal.GetStatisticalTypeList(strWhere, StatisticalType, selectType);
        }

    }
}
