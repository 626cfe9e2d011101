/*
 * Builds nursing adverse-event report documents with NPOI's XWPF model and saves each one as a
 * .docx file under SystemCatalogType plus "\doc". Each public entry point first creates an
 * XWPFDocument through CreateWordInstance or CreateWord. It then picks a content method by exact
 * match on wordName, and that method appends paragraphs, tables and charts to the same document.
 * Finally the document is written into a MemoryStream that goes to SaveToFile.
 * AddDateForAnalysisReportNurse builds one quarterly report: a detail table from Tables[0], pie
 * and bar charts from Tables[1] to Tables[6], and short sentences built from the same rows.
 */
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.OpenXmlFormats.Dml;
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using NPOI.XSSF.UserModel;
using System.Data;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using System.Runtime;
using System.Drawing.Imaging;

namespace ZYBLL.ExportWord
{
    public partial class WordUtil
    {
        /// <summary>
        /// 护理不良事件分析报告
        /// </summary>
        /// <param name="wordName"></param>
        /// <param name="timeType"></param>
        /// <param name="dateTable"></param>
        /// <param name="SystemCatalogType"></param>
        public static void OutWord(string wordName,string timeType, DataTable dateTable,  string SystemCatalogType)
        {
            // Output folder is SystemCatalogType followed by "\doc". For example, "root" gives
            // "root\doc".
            string path = SystemCatalogType + "\\doc";
            // The document has to exist before any content method runs, because every
            // AddDateFor... call below appends to this same instance.
            XWPFDocument document1 = CreateWordInstance(wordName,dateTable);

            // Dispatch is by exact string equality on wordName, and at most one branch runs. A
            // name that matches none of these still produces a file, holding only what
            // CreateWordInstance put into the document.
            if(wordName == "护理事件分类统计")
            {
                AddDateForNruseEvent(document1,dateTable);
            }
            else if (wordName == "护理不良事件严重程度等级情况")
            {
                AddDateForNruseEventGrate(document1, dateTable);
            }
            else if (wordName == "护理不良事件季度明细")
            {
                AddDateForNruseQUarterYearDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件年度明细" )
            {
                AddDateForNruseYearDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件月份明细")
            {
                AddDateForNruseMonthDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件科室汇总统计")
            {
                AddDateForNruseDeptDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件发生时段统计")
            {
                AddDateForNruseHappenTimeDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件护士工作年限统计")
            {
                AddDateForNruseWorkYearDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件护理人员职称统计")
            {
                AddDateForNruseWorkTitleDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件病人年龄统计")
            {
                AddDateForPatAgeDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件当日上班人数统计")
            {
                AddDateForWorkNumDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件病人总数统计")
            {
                AddDateForPatNumDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件危重病人数统计")
            {
                AddDateForCriticalPatNumDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件Ⅰ级护理人数统计")
            {
                AddDateForFirstLevelNurseNumDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件是否投诉统计")
            {
                AddDateForIsComplaintDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件学历统计")
            {
                AddDateForEducationDate(document1, dateTable);
            }
            else if (wordName == "护理不良事件相关培训统计")
            {
                AddDateForRelateTrainDate(document1, dateTable);
            }
            else if (wordName == "全院不良事件统计分析")
            {
                AddDateForAllDate(document1, dateTable);
            }

            // The whole document is serialized into memory first. The stream, not the document, is
            // then handed to SaveToFile.
            MemoryStream ms = new MemoryStream();
            document1.Write(ms); //把文档对象写到流中
            ms.Flush();

            // The file name is wordName followed directly by timeType, with no separator. With
            // SystemCatalogType "root", it becomes "root\doc\护理事件分类统计" + timeType + ".docx".
            SaveToFile(ms, path + "\\" + wordName + timeType +".docx");
        }

        /// <summary>
        /// 护理不良事件分析报告统计
        /// </summary>
        /// <param name="wordName"></param>
        /// <param name="timeType"></param>
        /// <param name="DataSet"></param>
        /// <param name="SystemCatalogType"></param>
        public static void OutWordNurseAll(string wordName, string timeType, DataSet DataSet, string SystemCatalogType, string hospitalName, string txtQuarter, string selQuarter)
        {
            // Uses the same "\doc" folder rule as OutWord.
            string path = SystemCatalogType + "\\doc";

            // This path uses CreateWord with the whole DataSet rather than CreateWordInstance with
            // a single table.
            XWPFDocument document1 = CreateWord(wordName, DataSet);

            // Only this exact name receives report content. Any other name is saved with just what
            // CreateWord produced.
            if (wordName == "护理不良事件季度统计")
            {
                AddDateForAnalysisReportNurse(document1, DataSet, hospitalName, txtQuarter, selQuarter);
            }

            // Same write-then-save sequence as OutWord, using the same file naming.
            MemoryStream ms = new MemoryStream();
            document1.Write(ms); //把文档对象写到流中
            ms.Flush();

            SaveToFile(ms, path + "\\" + wordName + timeType + ".docx");
        }

        /// <summary>
        /// 护理不良事件季度统计分析报告
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="DataSet"></param>
        private static void AddDateForAnalysisReportNurse(XWPFDocument m_Docx, DataSet DataSet, string hospitalName, string txtQuarter, string selQuarter)
        {
            // The title line is centered, 18 pt and bold, and is prefixed with selQuarter.
            XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
            paragraph0.Alignment = ParagraphAlignment.CENTER;
            XWPFRun xwpfRun0 = paragraph0.CreateRun();
            xwpfRun0.FontFamily = "宋体";
            xwpfRun0.FontSize = 18;
            xwpfRun0.SetBold(true);
            xwpfRun0.SetText(selQuarter + "护理不良事件案例原因分析报告");
            // The introductory sentence is left aligned at 14 pt and embeds selQuarter a second
            // time.
            XWPFParagraph paragraph = m_Docx.CreateParagraph();
            paragraph.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun1 = paragraph.CreateRun();
            xwpfRun1.FontFamily = "宋体";
            xwpfRun1.FontSize = 14;
            xwpfRun1.SetText("为加强我院护理安全管理，提高护理质量，确保患者安全，减少护理不良事件的发生，现将我院" + selQuarter + "护理不良事件报告统计分析如下：");
            XWPFParagraph paragraph2 = m_Docx.CreateParagraph();
            paragraph2.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun2 = paragraph2.CreateRun();
            xwpfRun2.SetText("一、不良事件汇总统计表：");
            // FontSize is a run property, so setting it after SetText still applies to the whole
            // run's text.
            xwpfRun2.FontSize = 12;

            //建立表格；rows x columns.
            int value = System.Convert.ToInt32(DataSet.Tables[0].Rows.Count);
            XWPFTable table1 = m_Docx.CreateTable(value + 1, 8);
            //表格居中
            CT_Tbl ttbl = (m_Docx.Document.body.GetTblArray()[0] as CT_Tbl);
            // The justification element is created before its value is set on the next line.
            ttbl.AddNewTblPr().jc = new CT_Jc();
            ttbl.AddNewTblPr().jc.val = ST_Jc.center;

            // Header row labels. Columns 4 to 6 share one label but hold the type, child type and
            // other-type text respectively.
            table1.GetRow(0).GetCell(0).SetText("  上报科室  ");
            table1.GetRow(0).GetCell(1).SetText("  责任人  ");
            table1.GetRow(0).GetCell(2).SetText("  层级  ");
            table1.GetRow(0).GetCell(3).SetText("  发生时间  ");
            table1.GetRow(0).GetCell(4).SetText("  事件类型  ");
            table1.GetRow(0).GetCell(5).SetText("  事件类型  ");
            table1.GetRow(0).GetCell(6).SetText("  事件类型  ");
            table1.GetRow(0).GetCell(7).SetText("  事件定性  ");

            // Table row index maps to data row index - 1, because row 0 is the header. For
            // example, table row 1 shows Tables[0].Rows[0].
            for (int index = 1; index < DataSet.Tables[0].Rows.Count + 1; index++)
            {
                table1.GetRow(index).GetCell(0).SetText(DataSet.Tables[0].Rows[index - 1]["REPORT_DEPT_NAME"].ToString());
                table1.GetRow(index).GetCell(1).SetText(DataSet.Tables[0].Rows[index - 1]["REPORTER"].ToString());
                // The level column is written as an empty string for every row.
                table1.GetRow(index).GetCell(2).SetText("");
                table1.GetRow(index).GetCell(3).SetText(DataSet.Tables[0].Rows[index - 1]["EVENT_DATE"].ToString());
                table1.GetRow(index).GetCell(4).SetText(DataSet.Tables[0].Rows[index - 1]["TYPE_NAME"].ToString());
                table1.GetRow(index).GetCell(5).SetText(DataSet.Tables[0].Rows[index - 1]["TYPE_NAME_CHILD"].ToString());
                table1.GetRow(index).GetCell(6).SetText(DataSet.Tables[0].Rows[index - 1]["EVENT_TYPE_OTHER"].ToString());
                table1.GetRow(index).GetCell(7).SetText(DataSet.Tables[0].Rows[index - 1]["GRATE_TITLE_NAME"].ToString());
            }

            // Adds a paragraph with an empty run between the detail table and the first chart.
            XWPFParagraph paragraph3 = m_Docx.CreateParagraph();
            paragraph3.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun3 = paragraph3.CreateRun();

            // dic is the legend or key map and listName holds the pie slices, both taken from
            // Tables[1]. The same objects are cleared and refilled for later charts.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            List<WordUtil.ChartData> listName = new List<WordUtil.ChartData>();
            for (int j = 0; j < DataSet.Tables[1].Rows.Count; j++)
            {
                // Both branches use TYPE_NAME as the key; only the value differs ("" for an empty
                // name). Dictionary.Add throws ArgumentException on a repeated TYPE_NAME,
                // including two empty names.
                if (DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString() != "")
                {
                    dic.Add(DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString(), DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString());//表格列名               
                }
                else
                {
                    dic.Add(DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString(), "");//表格列名
                }

                // An empty type name becomes a slice of 0 without reading COUNTS. Otherwise COUNTS
                // goes through double.Parse, which throws FormatException on non-numeric text.
                if (DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString() == "")
                {
                    listName.Add(new ChartData() { head = DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString(), value = 0 });
                }
                else
                {
                    listName.Add(new ChartData() { head = DataSet.Tables[1].Rows[j]["TYPE_NAME"].ToString(), value = double.Parse(DataSet.Tables[1].Rows[j]["COUNTS"].ToString()) });
                }
            }

            // The same string is passed as both chart titles, along with the legend map, the
            // slices and the document by ref.
            CreatePie("护理不良事件各类型占比", "护理不良事件各类型占比", dic, listName, ref m_Docx);


            XWPFParagraph paragraph6 = m_Docx.CreateParagraph();
            paragraph6.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun6 = paragraph6.CreateRun();
            // One sentence is appended per Tables[1] row in row order. For example, rows (A, 5)
            // and (B, 2) give "由上图可以看出：A 有5 例。B 有2 例。".
            xwpfRun6.SetText("由上图可以看出：");
            for (int k = 0; k < DataSet.Tables[1].Rows.Count; k++)
            {
                xwpfRun6.AppendText(DataSet.Tables[1].Rows[k]["TYPE_NAME"] + " 有" + DataSet.Tables[1].Rows[k]["COUNTS"] + " 例。");
            }
            xwpfRun6.FontSize = 12;

            XWPFParagraph paragraph5 = m_Docx.CreateParagraph();
            paragraph5.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun5 = paragraph5.CreateRun();
            dic.Clear();
            // A single ChartDatas instance serves every bar chart below. Before each CreateBar
            // call its datas and title are reassigned and listChartDatass is cleared, so each call
            // gets a one-series list.
            WordUtil.ChartDatas chartDatas = new ChartDatas();
            List<WordUtil.ChartDatas> listChartDatass = new List<ChartDatas>();
            List<WordUtil.ChartData> listName1 = new List<WordUtil.ChartData>();
            for (int i = 0; i < DataSet.Tables[2].Rows.Count; i++)
            {
                // Tables[2] supplies department names and a lowercase "counts" column. A repeated
                // department name makes Dictionary.Add throw.
                dic.Add(DataSet.Tables[2].Rows[i]["REPORT_DEPT_NAME"].ToString(), DataSet.Tables[2].Rows[i]["counts"].ToString());     //表格列名  
                listName1.Add(new ChartData() { head = DataSet.Tables[2].Rows[i]["REPORT_DEPT_NAME"].ToString(), value = double.Parse(DataSet.Tables[2].Rows[i]["counts"].ToString()) });
            }
            chartDatas.datas = listName1;
            chartDatas.title = "护理不良事件分布科室";
            listChartDatass.Add(chartDatas);
            CreateBar("护理不良事件分布科室", "护理不良事件分布科室", dic, listChartDatass, ref m_Docx);

            XWPFParagraph paragraph7 = m_Docx.CreateParagraph();
            paragraph7.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun7 = paragraph7.CreateRun();

            // The legend map, the series list and listName are all emptied so the grade pie starts
            // from scratch.
            dic.Clear();
            listChartDatass.Clear();
            listName.Clear();
            // Tables[3] follows the same empty-name rules as Tables[1], but reads GRATE_TITLE_NAME
            // with counts from NECOUNT.
            for (int j = 0; j < DataSet.Tables[3].Rows.Count; j++)
            {
                if (DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString() != "")
                {
                    dic.Add(DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString(), DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString());//表格列名               
                }
                else
                {
                    dic.Add(DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString(), "");//表格列名
                }

                if (DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString() == "")
                {
                    listName.Add(new ChartData() { head = DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString(), value = 0 });
                }
                else
                {
                    listName.Add(new ChartData() { head = DataSet.Tables[3].Rows[j]["GRATE_TITLE_NAME"].ToString(), value = double.Parse(DataSet.Tables[3].Rows[j]["NECOUNT"].ToString()) });
                }
            }

            CreatePie("护理不良事件分级情况", "护理不良事件分级情况", dic, listName, ref m_Docx);

            XWPFParagraph paragraph8 = m_Docx.CreateParagraph();
            paragraph8.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun8 = paragraph8.CreateRun();
            xwpfRun8.SetText("由上图可以看出：");
            for (int k = 0; k < DataSet.Tables[3].Rows.Count; k++)
            {
                // Same one-sentence-per-row summary, using grade names and NECOUNT values.
                xwpfRun8.AppendText(DataSet.Tables[3].Rows[k]["GRATE_TITLE_NAME"] + " 有" + DataSet.Tables[3].Rows[k]["NECOUNT"] + " 例。");
            }
            xwpfRun8.FontSize = 12;

            XWPFParagraph paragraph9 = m_Docx.CreateParagraph();
            paragraph9.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun9 = paragraph9.CreateRun();
            xwpfRun9.SetText("三、护理首位不良事件具体分析");
            XWPFParagraph paragraph10 = m_Docx.CreateParagraph();
            paragraph10.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun10 = paragraph10.CreateRun();
            // The first row of Tables[1] is stated to be the most frequent type, so this text
            // depends on that table's row order. An empty Tables[1] throws
            // IndexOutOfRangeException here. The lowercase "type_name" resolves to TYPE_NAME
            // because DataTable column lookup falls back to a case-insensitive match.
            xwpfRun10.SetText("由事件类型统计来看，" + DataSet.Tables[1].Rows[0]["type_name"]+"类事件最多。由此,按照发生科室、发生地点、伤害级别等方面进行具体分析");



            // Three bar charts follow, in this order: department from Tables[5], place from
            // Tables[4], injury level from Tables[6]. Each is built with the clear-and-refill
            // pattern used above.
            dic.Clear();
            listChartDatass.Clear();
            List<WordUtil.ChartData> listName2 = new List<WordUtil.ChartData>();
            for (int i = 0; i < DataSet.Tables[5].Rows.Count; i++)
            {
                dic.Add(DataSet.Tables[5].Rows[i]["REPORT_DEPT_NAME"].ToString(), DataSet.Tables[5].Rows[i]["counts"].ToString());     //表格列名  
                listName2.Add(new ChartData() { head = DataSet.Tables[5].Rows[i]["REPORT_DEPT_NAME"].ToString(), value = double.Parse(DataSet.Tables[5].Rows[i]["counts"].ToString()) });
            }
            chartDatas.datas = listName2;
            chartDatas.title = "跌倒发生科室";
            listChartDatass.Add(chartDatas);
            CreateBar("跌倒发生科室", "跌倒发生科室", dic, listChartDatass, ref m_Docx);


            dic.Clear();
            listChartDatass.Clear();
            List<WordUtil.ChartData> listName3 = new List<WordUtil.ChartData>();
            for (int i = 0; i < DataSet.Tables[4].Rows.Count; i++)
            {
                dic.Add(DataSet.Tables[4].Rows[i]["FALL_PLACE"].ToString(), DataSet.Tables[4].Rows[i]["counts"].ToString());     //表格列名  
                listName3.Add(new ChartData() { head = DataSet.Tables[4].Rows[i]["FALL_PLACE"].ToString(), value = double.Parse(DataSet.Tables[4].Rows[i]["counts"].ToString()) });
            }
            chartDatas.datas = listName3;
            chartDatas.title = "跌倒发生地点";
            listChartDatass.Add(chartDatas);
            CreateBar("跌倒发生地点", "跌倒发生地点", dic, listChartDatass, ref m_Docx);


            dic.Clear();
            listChartDatass.Clear();
            List<WordUtil.ChartData> listName4 = new List<WordUtil.ChartData>();
            for (int i = 0; i < DataSet.Tables[6].Rows.Count; i++)
            {
                dic.Add(DataSet.Tables[6].Rows[i]["INJURY_LEVEL"].ToString(), DataSet.Tables[6].Rows[i]["counts"].ToString());     //表格列名  
                listName4.Add(new ChartData() { head = DataSet.Tables[6].Rows[i]["INJURY_LEVEL"].ToString(), value = double.Parse(DataSet.Tables[6].Rows[i]["counts"].ToString()) });
            }
            chartDatas.datas = listName4;
            chartDatas.title = "跌倒伤害级别";
            listChartDatass.Add(chartDatas);
            CreateBar("跌倒伤害级别", "跌倒伤害级别", dic, listChartDatass, ref m_Docx);

            XWPFParagraph paragraph11 = m_Docx.CreateParagraph();
            paragraph11.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun11 = paragraph11.CreateRun();
            // The sentence is written only when both Tables[4] and Tables[6] have rows, and it
            // reads their first rows as the top place and top injury level. Otherwise the
            // paragraph stays empty.
            if (DataSet.Tables[4].Rows.Count > 0 && DataSet.Tables[6].Rows.Count > 0)
                xwpfRun11.SetText("从上图表看出，跌倒高发地点是" + DataSet.Tables[4].Rows[0]["FALL_PLACE"] + ",跌倒伤害以" + DataSet.Tables[6].Rows[0]["INJURY_LEVEL"] + "为主。");


            XWPFParagraph paragraph12 = m_Docx.CreateParagraph();
            paragraph12.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun12 = paragraph12.CreateRun();
            xwpfRun12.SetText("四、发生护理不良事件主要原因");
            XWPFParagraph paragraph13 = m_Docx.CreateParagraph();
            paragraph13.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun13 = paragraph13.CreateRun();
            // Appends "type:" for every Tables[1] row into one run, with nothing between entries
            // except the colon.
            for (int j = 0; j < DataSet.Tables[1].Rows.Count; j++)
            {
                xwpfRun13.AppendText(DataSet.Tables[1].Rows[j]["TYPE_NAME"] + ":");
            }



            XWPFParagraph paragraph14 = m_Docx.CreateParagraph();
            paragraph14.Alignment = ParagraphAlignment.LEFT;
            XWPFRun xwpfRun14 = paragraph14.CreateRun();
            // The last heading is added with no body text, and the method ends here.
            xwpfRun14.SetText("五、预防护理不良事件发生措施");
        }
        /// <summary>
        /// 全院不良事件分析报告统计
        /// </summary>
        /// <param name="wordName"></param>
        /// <param name="timeType"></param>
        /// <param name="DataSet"></param>
        /// <param name="SystemCatalogType"></param>
        public static void OutWordAll(string wordName,string timeType, DataSet DataSet,  string SystemCatalogType, string hospitalName, string txtYear)
        {
            // Same "\doc" folder rule as the other entry points.
            string path = SystemCatalogType + "\\doc";

            XWPFDocument document1 = CreateWord(wordName, DataSet);

            // Only "分析报告" gets content, passing hospitalName and txtYear to
            // AddDateForAnalysisReport.
            if (wordName == "分析报告")
            {
                AddDateForAnalysisReport(document1, DataSet, hospitalName, txtYear);
            }

            // The document is serialized and saved exactly as in OutWord, named wordName +
            // timeType + ".docx".
            MemoryStream ms = new MemoryStream();
            document1.Write(ms); //把文档对象写到流中
            ms.Flush();

            SaveToFile(ms, path + "\\" + wordName + timeType + ".docx");
        }
    }
}
