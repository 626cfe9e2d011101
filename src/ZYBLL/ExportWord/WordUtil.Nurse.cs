/*
 * Builds the nursing statistics sections of a Word report. Each AddDateFor* wrapper passes a fixed
 * chart title, item label and list of bucket names to AddDateForNurseItemDate. That method totals
 * each bucket column over every row of the table, then adds a pie chart and a bar chart, followed
 * by a paragraph naming the largest bucket. AddDateForAllDate produces the same output for
 * whole-hospital data, but it reads one name and one count from each row instead of one column per
 * bucket.
 */
using System.Collections.Generic;
using System.Data;
using NPOI.XWPF.UserModel;

namespace ZYBLL.ExportWord
{
    public partial class WordUtil
    {
        //护理相关统计 病人年龄统计
        private static void AddDateForPatAgeDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // The bucket names must match the data columns after the first two in both count and
            // order, because bucket i is read from column i + 2.
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件病人年龄统计", "病人年龄",
                new string[] { "<1岁", "1-14岁", "15-40岁", "41-60岁", "61-70岁", "71-80岁", "80岁以上" });
        }
        //护理相关统计 当日上班人数统计
        private static void AddDateForWorkNumDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件当日上班人数统计", "当日上班人数",
                new string[] { "1", "2", "3-5", "6-10", "10以上" });
        }
        //护理相关统计 病人总数统计
        private static void AddDateForPatNumDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件病人总数统计", "病人总数",
                new string[] { "20以下", "21-40", "41-50", "50以上" });
        }
        //护理相关统计 危重病人数统计
        private static void AddDateForCriticalPatNumDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件危重病人数统计", "危重病人数",
                new string[] { "1-3", "4-6", "7-10", "10以上" });
        }
        //护理相关统计 Ⅰ级护理人数统计
        private static void AddDateForFirstLevelNurseNumDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件Ⅰ级护理人数统计", "I级护理人数",
                new string[] { "1-10", "11-20", "21-30", "31-40", "41-50", "50以上" });
        }
        //护理相关统计 是否投诉统计
        private static void AddDateForIsComplaintDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件是否投诉统计", "是否投诉",
                new string[] { "是", "否" });
        }
        //护理相关统计 学历统计
        private static void AddDateForEducationDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件学历统计", "学历",
                new string[] { "中专", "大专", "本科及以上" });
        }
        //护理相关统计 相关培训统计
        private static void AddDateForRelateTrainDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            AddDateForNurseItemDate(m_Docx, dateTable, "护理不良事件相关培训统计", "相关培训",
                new string[] { "有", "无" });
        }

        /// <summary>
        /// 护理相关统计：表格第3列起每列为一项（itemNames），各行（事件类型）相加后出饼图、柱状图及最多的一项
        /// </summary>
        /// <param name="m_Docx">文档</param>
        /// <param name="dateTable">统计数据（EVENT_TYPE_PARENT_ID、TYPE_NAME、各项例数）</param>
        /// <param name="titleName">图表标题</param>
        /// <param name="countName">统计项名称</param>
        /// <param name="itemNames">各项名称</param>
        private static void AddDateForNurseItemDate(XWPFDocument m_Docx, DataTable dateTable, string titleName, string countName, string[] itemNames)
        {
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            string max = "";
            double sum = 0;
            // The outer loop runs over buckets and the inner loop over rows, summing column i + 2.
            // Empty cells are skipped, including DBNull, whose ToString is empty. For example, two
            // rows holding 3 and an empty cell under "1-14岁" give 3.
            for (int i = 0; i < itemNames.Length; i++)
            {
                int itemSum = 0;
                for (int j = 0; j < dataCount; j++)
                {
                    if ((dateTable.Rows[j].ItemArray[i + 2].ToString()) != "")
                    {
                        // int.Parse throws FormatException on text that is not an integer, such as
                        // "2.5". The bucket totals are ints even though the chart value and sum
                        // are doubles.
                        itemSum = itemSum + int.Parse(dateTable.Rows[j].ItemArray[i + 2].ToString());
                    }
                }
                // dataDir.Add throws ArgumentException if itemNames contains the same name twice.
                dataDir.Add(itemNames[i], itemSum.ToString());
                datas.Add(new ChartData { head = itemNames[i], value = itemSum });
                // The strict less-than keeps the earlier bucket on a tie. For example, totals 5,
                // 8, 8 make the second bucket max with sum 8. If every total is 0, max stays empty
                // and sum stays 0, and the sentence is written with those values.
                if (sum < itemSum)
                {
                    sum = itemSum;
                    max = itemNames[i];
                }
            }
            // The same dataDir and datas feed both charts. For the bar chart they are wrapped as a
            // single series that carries the chart title.
            CreatePie(titleName, countName, dataDir, datas, ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = titleName;
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar(titleName, countName, dataDir, groups, ref m_Docx);
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }

        //全院不良事件统计分析
        private static void AddDateForAllDate(XWPFDocument m_Docx, DataTable dateTable)
        {
            // Here each row is one category: column 0 holds the event type name and column 1 its
            // count, and an empty count is treated as "0".
            int dataCount = dateTable.Rows.Count;
            Dictionary<string, string> dataDir = new Dictionary<string, string>();
            List<ChartData> datas = new List<ChartData>();
            string max = "";
            double sum = 0;
            for (int i = 0; i < dataCount; i++)
            {
                string count = dateTable.Rows[i].ItemArray[1].ToString() == "" ? "0" : dateTable.Rows[i].ItemArray[1].ToString();
                // A duplicate name in column 0 makes dataDir.Add throw ArgumentException.
                dataDir.Add(dateTable.Rows[i].ItemArray[0].ToString(), count);
                // Counts are parsed as double, so decimal text is accepted here, unlike the int
                // parsing in the nursing method. Non-numeric text still throws FormatException.
                datas.Add(new ChartData { head = dateTable.Rows[i].ItemArray[0].ToString(), value = double.Parse(count) });
                // The same tie rule applies here: the first row with the highest count wins, and a
                // table that is empty or all zero leaves max empty and sum at 0.
                if (sum < double.Parse(count))
                {
                    sum = double.Parse(count);
                    max = dateTable.Rows[i].ItemArray[0].ToString();
                }
            }
            CreatePie("全院不良事件统计分析", "事件类型", dataDir, datas, ref m_Docx);
            ChartDatas linedatas = new ChartDatas();
            linedatas.datas = datas;
            linedatas.title = "全院不良事件统计分析";
            List<ChartDatas> groups = new List<ChartDatas>();
            groups.Add(linedatas);
            CreateBar("全院不良事件统计分析", "事件类型", dataDir, groups, ref m_Docx);
            XWPFParagraph titlereportParagraph = m_Docx.CreateParagraph();
            XWPFRun titlereportRun = titlereportParagraph.CreateRun();
            // sum is a double, so a count of 12 prints as "12", while 2.5 prints with its
            // decimals.
            titlereportRun.SetText("由图可见：发生最多的是" + max + "," + "数量为" + sum + "例。");
        }
    }
}
