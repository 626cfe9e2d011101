/*
 * Turns nursing adverse-event statistics held in DataTables into Word content with NPOI. Each
 * AddDateForNruse* method appends a pie chart, a bar chart and one sentence naming the largest
 * category. CreateWordInstance picks one CreatTableFor* builder by the exact report title and
 * returns a new document holding that table. The bucket methods (titles, work years, time slots)
 * total columns 2 and up across all rows, rename the raw count columns to display labels and
 * append the totals as a new last row, so they change the caller's table and need its original
 * column names. CreatePie and CreateBar get each label twice: as text in a dictionary and as a
 * number in ChartData.
 */
using System.Collections.Generic;
using System.Data;

using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.XWPF.UserModel;
using NPOI.OpenXmlFormats.Dml.WordProcessing;

namespace ZYBLL.ExportWord
{
    public partial class WordUtil
    {
        //护理相关统计 护理人员职称统计
        private static void AddDateForNruseWorkTitleDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // dataCount is taken before the totals row is added, so afterwards it is exactly that
            // new row's index; every later Rows[dataCount] read lands on the totals row.
            int dataCount = dateTable.Rows.Count;
            // dataDir holds each label's total as text and datas the same total as a number; both
            // are filled in the same column order, so the pie and the bar list categories
            // identically.
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            int YIsum = 0;
            int ERsum = 0;
            int SDsum = 0; int LDSsum = 0;
            // Columns 2 to 5 hold the four counts. An empty cell, DBNull included since its
            // ToString is empty, is skipped; any other non-integer text makes int.Parse throw.
            // Example: rows (2, empty, 1, 4) and (3, 5, empty, 1) give totals 5, 5, 1 and 5.
            for (int i = 0; i < dataCount; i++)
            {
                if ((dateTable.Rows[i].ItemArray[2].ToString()) != "")
                {
                    YIsum = YIsum + int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[3].ToString()) != "")
                {
                    ERsum = ERsum + int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[4].ToString()) != "")
                {
                    SDsum = SDsum + int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[5].ToString()) != "")
                {
                    LDSsum = LDSsum + int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
            }
            // The renames assume YICOUNT, ERCOUNT, SDWRCOUNT and LDSRCOUNT sit at indexes 2 to 5
            // in that order, because the loops read values by index but label them by column name.
            // A second call on the same table fails, since these names are gone after the first.
            dateTable.Columns["YICOUNT"].ColumnName = "实习护士";
            dateTable.Columns["ERCOUNT"].ColumnName = "护士";
            dateTable.Columns["SDWRCOUNT"].ColumnName = "护师";
            dateTable.Columns["LDSRCOUNT"].ColumnName = "主管护师及以上";
            // The totals row fills only the four count columns; the leading columns stay empty,
            // and the row stays in the caller's table after this method returns.
            DataRow row = dateTable.NewRow();
            row["实习护士"] = YIsum.ToString();
            row["护士"] = ERsum.ToString();
            row["护师"] = SDsum.ToString();
            row["主管护师及以上"] = LDSsum.ToString();
            dateTable.Rows.Add(row);
            // i runs from 1 to 4, so i + 1 addresses columns 2 to 5 of the totals row; an empty
            // total becomes "0" in the dictionary and 0 in the chart data.
            for (int i = 1; i < 5; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), (dateTable.Rows[dataCount].ItemArray[i + 1].ToString()));
                }
                else
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), "0");
                }
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) == "")
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = 0 });
                }
                else
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = double.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) });
                }

            }
            // The pie takes the flat ChartData list, while the bar chart takes a list of series,
            // here one series titled like the chart, so both show the same four totals.
            CreatePie("护理不良事件护理人员职称统计","人员职称",dataDir,datas,ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理不良事件护理人员职称统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理不良事件护理人员职称统计", "人员职称", dataDir, groups, ref m_Docx);
            // The largest total is found with a strict comparison starting from 0: ties keep the
            // earlier column, and a zero total is never picked, so with all totals zero max stays
            // empty and sum stays 0. Example: totals 3, 7, 7, 2 select the second column with 7.
            string max="";
            double sum = 0;
            for (int i = 1; i < 5; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    if (sum < int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()))
                    {
                        sum = int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString());
                        max = dateTable.Columns[i + 1].ColumnName.ToString(); 
                    }
                }
            }
            // The summary goes into a new paragraph after both charts and names the winning label
            // and its count.
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 护理工作年限年度分析
        private static void AddDateForNruseWorkYearDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Same flow as the title statistics, over four work-year buckets in columns 2 to 5.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            int YIsum = 0;
            int ERsum = 0;
            int SDsum = 0;
            int LDSsum = 0;
            // Empty cells are skipped and other non-integer text throws, exactly as in the title
            // totals.
            for (int i = 0; i < dataCount; i++)
            {
                if ((dateTable.Rows[i].ItemArray[2].ToString()) != "")
                {
                    YIsum = YIsum + int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[3].ToString()) != "")
                {
                    ERsum = ERsum + int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[4].ToString()) != "")
                {
                    SDsum = SDsum + int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[5].ToString()) != "")
                {
                    LDSsum = LDSsum + int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
            }
            // XYYNCPUNT, YDWNCOUNT, LDSNCOUNT and DYSNCOUNT must be the columns at indexes 2 to 5
            // in this order, or labels and values will not line up in the charts.
            dateTable.Columns["XYYNCPUNT"].ColumnName = "<1年";
            dateTable.Columns["YDWNCOUNT"].ColumnName = "1-5年";
            dateTable.Columns["LDSNCOUNT"].ColumnName = "6-10年";
            dateTable.Columns["DYSNCOUNT"].ColumnName = "10年以上";
            DataRow row = dateTable.NewRow();
            row["<1年"] = YIsum.ToString();
            row["1-5年"] = ERsum.ToString();
            row["6-10年"] = SDsum.ToString();
            row["10年以上"] = LDSsum.ToString();
            dateTable.Rows.Add(row);
            // Totals row columns 2 to 5 become the chart values; an empty total falls back to
            // zero.
            for (int i = 1; i < 5; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), (dateTable.Rows[dataCount].ItemArray[i + 1].ToString()));
                }
                else
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), "0");
                }
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) == "")
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = 0 });
                }
                else
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = double.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) });
                }

            }
            CreatePie("护理不良事件护士工作年限统计","工作年限",dataDir, datas, ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理不良事件护士工作年限统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理不良事件护士工作年限统计", "工作年限", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            // Strict maximum over the four totals: ties keep the earlier bucket, and all-zero
            // totals leave max empty.
            for (int i = 1; i < 5; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    if (sum < int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()))
                    {
                        sum = int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString());
                        max = dateTable.Columns[i + 1].ColumnName.ToString();
                    }
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生数量最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 护士发生护理不良事件情况
        private static void AddDateForNruseHappenTimeDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Same flow again, but over five time-slot buckets in columns 2 to 6.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            int Mesum = 0;
            int Nesum = 0;
            int Alsum = 0; int Pssum = 0; int Desum = 0;
            // Five running sums, one per slot column; empty cells add nothing.
            for (int i = 0; i < dataCount; i++)
            {
                if ((dateTable.Rows[i].ItemArray[2].ToString()) != "")
                {
                    Mesum = Mesum + int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[3].ToString()) != "")
                {
                    Nesum = Nesum + int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[4].ToString()) != "")
                {
                    Alsum = Alsum + int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[5].ToString()) != "")
                {
                    Pssum = Pssum + int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
                if ((dateTable.Rows[i].ItemArray[6].ToString()) != "")
                {
                    Desum = Desum + int.Parse(dateTable.Rows[i].ItemArray[6].ToString());
                }
            }
            // MECOUNT through DECOUNT must be the columns at indexes 2 to 6 in this order, because
            // the loops below label values by index.
            dateTable.Columns["MECOUNT"].ColumnName = "8:00-11:30";
            dateTable.Columns["NECOUNT"].ColumnName = "11:30-14:30";
            dateTable.Columns["ALCOUNT"].ColumnName = "14:30-17:00";
            dateTable.Columns["PSCOUNT"].ColumnName = "17:00-23:00";
            dateTable.Columns["DECOUNT"].ColumnName = "23:00-8:00";
            DataRow row = dateTable.NewRow();
            row["8:00-11:30"] = Mesum.ToString();
            row["11:30-14:30"] = Nesum.ToString();
            row["14:30-17:00"] = Alsum.ToString();
            row["17:00-23:00"] = Pssum.ToString();
            row["23:00-8:00"] = Desum.ToString();
            dateTable.Rows.Add(row);
            // i runs from 1 to 5 here, so i + 1 covers columns 2 to 6 of the totals row.
            for (int i = 1; i < 6; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), (dateTable.Rows[dataCount].ItemArray[i + 1].ToString()));
                }
                else
                {
                    dataDir.Add(dateTable.Columns[i + 1].ColumnName.ToString(), "0");
                }
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) == "")
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = 0 });
                }
                else
                {
                    datas.Add(new ChartData { head = dateTable.Columns[i + 1].ColumnName.ToString(), value = double.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) });
                }

            }
            CreatePie("护理不良事件发生时段统计", "发生时段", dataDir, datas,ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理不良事件发生时段统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理不良事件发生时段统计", "发生时段", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            // The same five columns are scanned; the first slot holding the largest non-zero total
            // wins.
            for (int i = 1; i < 6; i++)
            {
                if ((dateTable.Rows[dataCount].ItemArray[i + 1].ToString()) != "")
                {
                    if (sum < int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString()))
                    {
                        sum = int.Parse(dateTable.Rows[dataCount].ItemArray[i + 1].ToString());
                        max = dateTable.Columns[i + 1].ColumnName.ToString();
                    }
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的时间段是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 科室发生护理不良事件情况
        private static void AddDateForNruseDeptDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Each row becomes one slice, with column 1 as the label and column 2 as the count. No
            // totals row is added and the table is not changed. A repeated label makes
            // Dictionary.Add throw, and an empty or non-numeric count makes double.Parse throw.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            // i runs from 1 to dataCount and reads row i - 1, so every row is used once.
            for (int i = 1; i < dataCount + 1; i++)
            {
                dataDir.Add(dateTable.Rows[i - 1].ItemArray[1].ToString(), (dateTable.Rows[i - 1].ItemArray[2].ToString()));
                datas.Add(new ChartData { head = dateTable.Rows[i - 1].ItemArray[1].ToString(), value =double.Parse (dateTable.Rows[i-1].ItemArray[2].ToString()) });
            }
            CreatePie("护理事件科室统计", "科室", dataDir, datas,ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理事件科室统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理事件科室统计", "科室", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            // The maximum is parsed with int.Parse, so counts must be whole numbers here even
            // though the chart step accepted decimals.
            for (int i = 1; i < dataCount + 1; i++)
            {
                if (sum < int.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString()))
                {
                    sum = int.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString());
                    max = dateTable.Rows[i - 1].ItemArray[1].ToString();
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 月度事件统计
        private static void AddDateForNruseMonthDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Like the department version, but the label is column 0 and the count column 1, one
            // row per month.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            // Duplicate month labels make Dictionary.Add throw.
            for (int i = 1; i < dataCount + 1; i++)
            {
                dataDir.Add(dateTable.Rows[i - 1].ItemArray[0].ToString(), (dateTable.Rows[i - 1].ItemArray[1].ToString()));
                datas.Add(new ChartData { head = dateTable.Rows[i - 1].ItemArray[0].ToString(), value = double.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()) });
            }
            CreatePie("护理事件月份统计", "月份", dataDir, datas, ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理事件月份统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理事件年度统计", "月份", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            for (int i = 1; i < dataCount + 1; i++)
            {
                if (sum < int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()))
                {
                    sum = int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString());
                    max = dateTable.Rows[i - 1].ItemArray[0].ToString();
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 年度事件统计
        private static void AddDateForNruseYearDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Same per-row flow as the month statistics: label in column 0, count in column 1.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            // Each row adds one category; labels must be unique.
            for (int i = 1; i < dataCount + 1; i++)
            {
                dataDir.Add(dateTable.Rows[i - 1].ItemArray[0].ToString(), (dateTable.Rows[i - 1].ItemArray[1].ToString()));
                datas.Add(new ChartData { head = dateTable.Rows[i - 1].ItemArray[0].ToString(), value = double.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()) });
            }
            CreatePie("护理事件年度统计", "护理事件年度统计", dataDir, datas, ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title ="护理事件年度统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理事件年度统计", "护理事件年度统计", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            for (int i = 1; i < dataCount + 1; i++)
            {
                if (sum < int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()))
                {
                    sum = int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString());
                    max = dateTable.Rows[i - 1].ItemArray[0].ToString();
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 季度事件统计
        private static void AddDateForNruseQUarterYearDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Same per-row flow for quarters: label in column 0, count in column 1.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            for (int i = 1; i < dataCount + 1; i++)
            {
                dataDir.Add(dateTable.Rows[i - 1].ItemArray[0].ToString(), (dateTable.Rows[i - 1].ItemArray[1].ToString()));
                datas.Add(new ChartData { head = dateTable.Rows[i - 1].ItemArray[0].ToString(), value = double.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()) });
            }
            CreatePie("护理事件季度统计", "护理事件季度统计", dataDir, datas,ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "护理事件季度统计";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理事件季度统计", "护理事件季度统计", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            for (int i = 1; i < dataCount + 1; i++)
            {
                if (sum < int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString()))
                {
                    sum = int.Parse(dateTable.Rows[i - 1].ItemArray[1].ToString());
                    max = dateTable.Rows[i - 1].ItemArray[0].ToString();
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
        //护理相关统计 护理事件级别统计
        public static void AddDateForNruseEventGrate(XWPFDocument m_Docx, DataTable dateTable)
        {
        }
  
        //护理相关统计 数量统计
        public static void AddDateForNruseEvent(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Label in column 0 and count in column 2; column 1 is not read.
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            for (int i = 1; i < dataCount + 1; i++)
            {
                // Counts must parse as numbers and labels must be unique for both collections.
                dataDir.Add(dateTable.Rows[i - 1].ItemArray[0].ToString(), (dateTable.Rows[i - 1].ItemArray[2].ToString()));
                datas.Add(new ChartData { head = dateTable.Rows[i - 1].ItemArray[0].ToString(), value = double.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString()) });
            }
            CreatePie("护理事件分类统计", "sdf", dataDir, datas,ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "S";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("护理事件分类统计", "aaa", dataDir, groups, ref m_Docx);
            string max = "";
            double sum = 0;
            string bi = "";
            int sun = 0;
            // sun adds column 2 over every row; j - 2 maps j = 2..dataCount+1 onto row indexes
            // 0..dataCount-1.
            for (int j = 2; j < dataCount + 2; j++)
            {
                sun = sun + int.Parse(dateTable.Rows[j -2].ItemArray[2].ToString());
            }
            // bi is refreshed only when a new maximum is found, so it ends as the winner's share
            // of the grand total. sum is a double, so the division is not integer division.
            // Example: counts 5, 15, 10 give sun 30, a maximum of 15 and bi "50.00".
            for (int i = 1; i < dataCount + 1; i++)
            {
                if (sum < int.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString()))
                {
                    sum = int.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString());
                    max = dateTable.Rows[i - 1].ItemArray[0].ToString();
                    bi=(sum/sun*100).ToString("0.00");
                }
            }
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：护理不良事件来源类型中，发生最多的是" + max + "," + "数量为" + sum + "例，" +"占比达"+ bi + "%" + "。");
        }

        //创建word文档实例
        private static XWPFDocument CreateWordInstance(string wordName, DataTable dateTable)
        {
            // The document is created empty and filled by at most one builder.
            XWPFDocument word = new XWPFDocument();

            // Titles are compared exactly, one builder per title; a title not in the list returns
            // the empty document. Each builder also receives the title, and every builder whose
            // code appears here writes it as the first paragraph.
            if (wordName == "护理事件分类统计")
            {
                CreatTable(word, wordName, dateTable);
            }
            else if (wordName == "护理事件级别统计")
            {
                CreatTableForEventGrate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件季度明细")
            {
                CreatTableForQuarterYearDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件年度明细")
            {
                CreatTableForYearDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件月份明细")
            {
                CreatTableForMonthDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件科室汇总统计")
            {
                CreatTableForDeptDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件发生时段统计")
            {
                CreatTableForHappenTimeDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件护士工作年限统计")
            {
                CreatTableForNurseWorkYearDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件护理人员职称统计")
            {
                CreatTableForNurseTitleDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件病人年龄统计")
            {
                CreatTableForPatAgeDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件当日上班人数统计")
            {
                CreatTableForWorkNumDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件病人总数统计")
            {
                CreatTableForPatNumDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件危重病人数统计")
            {
                CreatTableForCriticalPatNumDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件Ⅰ级护理人数统计")
            {
                CreatTableForFirstLevelNurseNumDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件是否投诉统计")
            {
                CreatTableForIsComolaintDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件学历统计")
            {
                CreatTableForEducationDate(word, wordName, dateTable);
            }
            else if (wordName == "护理不良事件相关培训统计")
            {
                CreatTableForRelatedTrainDate(word, wordName, dateTable);
            }
            else if (wordName == "全院不良事件统计分析")
            {
                CreatTableForAllDate(word, wordName, dateTable);
            }

            return word;
        }

        //创建word文档
        private static XWPFDocument CreateWord(string wordName, DataSet DataSet)
        {
            // Returns a fresh empty document; neither the name nor the DataSet is read.
            XWPFDocument word = new XWPFDocument();
            return word;
        }

        //全院不良事件统计分析
        private static void CreatTableForAllDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // The title paragraph comes before the table, so it appears above it in the document.
            XWPFParagraph titleParagraph = m_Docx.CreateParagraph();
            XWPFRun titleRun = titleParagraph.CreateRun();
            titleRun.SetText(wordName);
            int dataCount = dateTable.Rows.Count;
            double sum = 0;
            // One header row plus one row per data row, three columns: type, count, share.
            XWPFTable tab1 = m_Docx.CreateTable(dataCount + 1, 3);    //创建行列表格
            tab1.Width = 5000;   
            tab1.GetRow(0).GetCell(0).SetText("事件类型");
            tab1.GetRow(0).GetCell(1).SetText("例数");
            tab1.GetRow(0).GetCell(2).SetText("占比");
            // The grand total adds column 1 of every row that is not empty; int.Parse throws on
            // other non-integer text.
            for (int j = 0; j < dataCount; j++)
            {
                if ((dateTable.Rows[j].ItemArray[1].ToString()) != "")
                {
                    sum = sum + int.Parse(dateTable.Rows[j].ItemArray[1].ToString());
                }
            }
            // Share = count / grand total * 100, with two decimals. Example: counts 2 and 6 give
            // 25.00% and 75.00%. A row whose count is empty is left out of the total but still
            // parsed here, where double.Parse throws.
            for (int i = 0; i < dataCount; i++)
            {
                tab1.GetRow(i + 1).GetCell(0).SetText(dateTable.Rows[i].ItemArray[0].ToString());
                tab1.GetRow(i + 1).GetCell(1).SetText(dateTable.Rows[i].ItemArray[1].ToString());
                tab1.GetRow(i + 1).GetCell(2).SetText((double.Parse(dateTable.Rows[i].ItemArray[1].ToString())/sum*100).ToString("0.00")+"%");
            }
        }
        //护理相关统计 护理不良事件相关培训统计
        private static void CreatTableForRelatedTrainDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // The title paragraph precedes the table.
            XWPFParagraph titleParagraph = m_Docx.CreateParagraph();
            XWPFRun titleRun = titleParagraph.CreateRun();
            titleRun.SetText(wordName);
            int dataCount = dateTable.Rows.Count;
            double Ysum = 0;
            double Nsum = 0;
            // A fixed 3 by 3 table: header row, then rows 有 and 无, each with count and share.
            XWPFTable tab1 = m_Docx.CreateTable(3, 3);    //创建行列表格
            tab1.Width = 5000;
            tab1.GetRow(0).GetCell(0).SetText("相关培训");
            tab1.GetRow(1).GetCell(0).SetText("有");
            tab1.GetRow(2).GetCell(0).SetText("无");
            // Column 2 is summed into the 有 total and column 3 into the 无 total across all rows;
            // empty cells add nothing.
            for (int j = 0; j < dataCount; j++)
            {
                if ((dateTable.Rows[j].ItemArray[2].ToString()) != "")
                {
                    Ysum = Ysum + int.Parse(dateTable.Rows[j].ItemArray[2].ToString());
                }
                if ((dateTable.Rows[j].ItemArray[3].ToString()) != "")
                {
                    Nsum = Nsum + int.Parse(dateTable.Rows[j].ItemArray[3].ToString());
                }
            }
            // Example: 12 with and 4 without give a total of 16, then 75.00% and 25.00%. The sums
            // are doubles, so whole counts print without decimals.
            double sum = Ysum + Nsum;
            tab1.GetRow(0).GetCell(1).SetText("例数");
            tab1.GetRow(1).GetCell(1).SetText(Ysum.ToString());
            tab1.GetRow(2).GetCell(1).SetText(Nsum.ToString());
            tab1.GetRow(0).GetCell(2).SetText("所占比例");
            tab1.GetRow(1).GetCell(2).SetText((Ysum / sum * 100).ToString("0.00")+"%");
            tab1.GetRow(2).GetCell(2).SetText((Nsum / sum * 100).ToString("0.00") + "%");

        }
        //护理相关统计 护理不良事件学历统计
        private static void CreatTableForEducationDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // The title paragraph precedes the table.
            XWPFParagraph titleParagraph = m_Docx.CreateParagraph();
            XWPFRun titleRun = titleParagraph.CreateRun();
            titleRun.SetText(wordName);
            int dataCount = dateTable.Rows.Count;
            double Bsum = 0;
            double Ssum = 0;
            double Dsum = 0;
            // A fixed 4 by 3 table: header, then one row each for 中专, 大专 and 本科及以上.
            XWPFTable tab1 = m_Docx.CreateTable(4, 3);    //创建行列表格
            tab1.Width = 5000;    
            tab1.GetRow(0).GetCell(0).SetText("学历");
            tab1.GetRow(1).GetCell(0).SetText("中专");
            tab1.GetRow(2).GetCell(0).SetText("大专");
            tab1.GetRow(3).GetCell(0).SetText("本科及以上");
            // Columns 2, 3 and 4 feed the three education rows in that order, summed over all
            // rows.
            for (int j = 0; j < dataCount; j++)
            {
                if ((dateTable.Rows[j].ItemArray[2].ToString()) != "")
                {
                    Bsum = Bsum + int.Parse(dateTable.Rows[j].ItemArray[2].ToString());
                }
                if ((dateTable.Rows[j].ItemArray[3].ToString()) != "")
                {
                    Ssum = Ssum + int.Parse(dateTable.Rows[j].ItemArray[3].ToString());
                }
                if ((dateTable.Rows[j].ItemArray[4].ToString()) != "")
                {
                    Dsum = Dsum + int.Parse(dateTable.Rows[j].ItemArray[4].ToString());
                }
            }
            // Each share is its sum over the three-way total. Example: 2, 5, 3 give 20.00%, 50.00%
            // and 30.00%.
            double sum = Bsum + Ssum + Dsum;
            tab1.GetRow(0).GetCell(1).SetText("例数");
            tab1.GetRow(1).GetCell(1).SetText(Bsum.ToString());
            tab1.GetRow(2).GetCell(1).SetText(Ssum.ToString());
            tab1.GetRow(3).GetCell(1).SetText(Dsum.ToString());
            tab1.GetRow(0).GetCell(2).SetText("所占比例");
            tab1.GetRow(1).GetCell(2).SetText((Bsum / sum * 100).ToString("0.00")+"%");
            tab1.GetRow(2).GetCell(2).SetText((Ssum / sum * 100).ToString("0.00") + "%");
            tab1.GetRow(3).GetCell(2).SetText((Dsum / sum * 100).ToString("0.00") + "%");

        }


       
    }
}
