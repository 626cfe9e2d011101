/*
 * Builds the whole-hospital annual adverse-event analysis report into an NPOI Word document. It
 * sums per-series and per-month counts for the report year and the year before from a DataSet
 * whose tables must arrive in a fixed order. It then writes headings, text, tables and charts in
 * reading order, because body elements land in the order they are created. The detailed sections
 * run only when the first table is named 全院数据; for any other name, only the title lines and the
 * first heading are written. Charts go through CreatePie and CreateBar with a shared label
 * dictionary and one reused ChartDatas object, so each section clears and refills them before its
 * call. JoinTopFive builds the "top five" sentences from the leading rows of a table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPOI.XWPF.UserModel;
using NPOI.OpenXmlFormats.Wordprocessing;

namespace ZYBLL.ExportWord
{
    public partial class WordUtil
    {

        ///<summary>
        ///全年医疗（安全）不良事件情况数据
        ///</summary>
        private static void AddDateForAnalysisReport(XWPFDocument m_Docx, DataSet DataSet, string hospitalName, string txtYear)
        {
            // mouthTotal is set from m1–m7 once the series loop below finishes. m1–m7 each end up
            // as one column of Tables[0] summed down all its rows.
            int mouthTotal = 0;  //本年上报不良事件的总数量
            int m1 = 0;  //医疗医技
            int m2 = 0;  //护理
            int m3 = 0;  //药品
            int m4 = 0;  //器械
            int m5 = 0;  //输血
            int m6 = 0;  //院感
            int m7 = 0;  //行政后勤
            // The twelve month counters stay zero unless the 全院数据 branch runs. There they are
            // filled from rows 0–11 of Tables[0], each summed across the seven series columns.
            int month1 = 0;  //1月份
            int month2 = 0;  //2月份
            int month3 = 0;  //3月份
            int month4 = 0;  //4月份
            int month5 = 0;  //5月份
            int month6 = 0;  //6月份
            int month7 = 0;  //7月份
            int month8 = 0;  //8月份
            int month9 = 0;  //9月份
            int month10 = 0;  //10月份
            int month11 = 0;  //11月份
            int month12 = 0;  //12月份
            #region 循环获取datatable各系列上报的数量
            // Tables[0] is read as one row per month, with the month label in column 0 and the
            // seven series counts in columns 1–7; each series column is summed down every row. A
            // DBNull cell becomes "" through ToString, so the ternary maps it to 0; any other
            // non-numeric text makes int.Parse throw. Example: a January row of 3,5,0,1,0,2,0 adds
            // 3 to m1 and 5 to m2.
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                m1 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[1].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[1].ToString());
                m2 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[2].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[2].ToString());
                m3 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[3].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[3].ToString());
                m4 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[4].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[4].ToString());
                m5 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[5].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[5].ToString());
                m6 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[6].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[6].ToString());
                m7 += int.Parse(DataSet.Tables[0].Rows[i].ItemArray[7].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[7].ToString());
            }
            #endregion 
            // Example: series sums 30, 40, 10, 5, 2, 8 and 25 give a total of 120. This total is
            // compared with last year's mTotal and is the base for the 占比 row.
            mouthTotal = m1 + m2 + m3 + m4 + m5 + m6 + m7;
            #region 上一年各系列及每月上报不良事件的例数
            // These are the previous-year counters, read from Tables[3]. That table must use the
            // same column order as Tables[0] (label, then seven series) and hold at least twelve
            // month rows.
            int lastM1 = 0;  //医疗医技
            int lastM2 = 0;  //护理
            int lastM3 = 0;  //药品
            int lastM4 = 0;  //器械
            int lastM5 = 0;  //输血
            int lastM6 = 0;  //院感
            int lastM7 = 0;  //行政后勤
            int lastMonth1 = 0;  //1月份
            int lastMonth2 = 0;  //2月份
            int lastMonth3 = 0;  //3月份
            int lastMonth4 = 0;  //4月份
            int lastMonth5 = 0;  //5月份
            int lastMonth6 = 0;  //6月份
            int lastMonth7 = 0;  //7月份
            int lastMonth8 = 0;  //8月份
            int lastMonth9 = 0;  //9月份
            int lastMonth10 = 0;  //10月份
            int lastMonth11 = 0;  //11月份
            int lastMonth12 = 0;  //12月份
            int mTotal = 0;  //上一年上报不良事件的总数量
            #endregion 
            // This sums each series column of Tables[3] down all its rows, with the same
            // empty-to-zero mapping as the current-year loop.
            for (int i = 0; i < DataSet.Tables[3].Rows.Count; i++)
            {
                lastM1 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[1].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[1].ToString());
                lastM2 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[2].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[2].ToString());
                lastM3 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[3].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[3].ToString());
                lastM4 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[4].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[4].ToString());
                lastM5 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[5].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[5].ToString());
                lastM6 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[6].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[6].ToString());
                lastM7 += int.Parse(DataSet.Tables[3].Rows[i].ItemArray[7].ToString() == "" ? "0" : DataSet.Tables[3].Rows[i].ItemArray[7].ToString());
            }
            // Previous-year grand total, used only in the 增加/减少 comparison sentence.
            mTotal = lastM1 + lastM2 + lastM3 + lastM4 + lastM5 + lastM6 + lastM7;
            //将所有查询的结果保存在字段中
            for (int i = 1; i < 8; i++)
            {
                // Rows 0–11 are indexed directly, so Tables[3] needs at least twelve rows or the
                // indexer throws. The outer loop walks series columns 1–7, so lastMonthN ends as
                // row N-1 summed across all seven series. Example: a February row of 1,2,0,0,0,1,0
                // gives lastMonth2 = 4.
                lastMonth1 += int.Parse(DataSet.Tables[3].Rows[0].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[0].ItemArray[i].ToString());
                lastMonth2 += int.Parse(DataSet.Tables[3].Rows[1].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[1].ItemArray[i].ToString());
                lastMonth3 += int.Parse(DataSet.Tables[3].Rows[2].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[2].ItemArray[i].ToString());
                lastMonth4 += int.Parse(DataSet.Tables[3].Rows[3].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[3].ItemArray[i].ToString());
                lastMonth5 += int.Parse(DataSet.Tables[3].Rows[4].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[4].ItemArray[i].ToString());
                lastMonth6 += int.Parse(DataSet.Tables[3].Rows[5].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[5].ItemArray[i].ToString());
                lastMonth7 += int.Parse(DataSet.Tables[3].Rows[6].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[6].ItemArray[i].ToString());
                lastMonth8 += int.Parse(DataSet.Tables[3].Rows[7].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[7].ItemArray[i].ToString());
                lastMonth9 += int.Parse(DataSet.Tables[3].Rows[8].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[8].ItemArray[i].ToString());
                lastMonth10 += int.Parse(DataSet.Tables[3].Rows[9].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[9].ItemArray[i].ToString());
                lastMonth11 += int.Parse(DataSet.Tables[3].Rows[10].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[10].ItemArray[i].ToString());
                lastMonth12 += int.Parse(DataSet.Tables[3].Rows[11].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[3].Rows[11].ItemArray[i].ToString());
            }

            // The title block comes first: the hospital name, then the report title built from
            // txtYear. Both are centred, bold and size 18.
            XWPFParagraph paragraphH0 = m_Docx.CreateParagraph();
            paragraphH0.Alignment = ParagraphAlignment.CENTER;
            XWPFRun runH0 = paragraphH0.CreateRun();
            runH0.SetBold(true);
            runH0.FontSize = 18;
            runH0.SetText("" + hospitalName);

            XWPFParagraph paragraphH = m_Docx.CreateParagraph();
            paragraphH.Alignment = ParagraphAlignment.CENTER;
            XWPFRun runH = paragraphH.CreateRun();
            runH.FontFamily = "宋体";
            runH.FontSize = 18;
            runH.SetBold(true);
            runH.SetText(txtYear + "年医疗（安全）不良事件汇总分析报告");


            // This is the first numbered section heading. It is written before the 全院数据 check, so
            // it appears even when the detailed sections are skipped.
            XWPFParagraph paragraph = m_Docx.CreateParagraph();
            paragraph.Alignment = ParagraphAlignment.LEFT;
            XWPFRun run = paragraph.CreateRun();
            //设置文本内容
            run.SetText("一、医疗（安全）不良事件上报情况：");
            run.SetBold(true);
            run.FontSize = 14;

            // Everything after this check needs the first table to be named exactly 全院数据. It also
            // needs Tables[0] through Tables[11] to be present in the order the code indexes them.
            if (DataSet.Tables[0].TableName == "全院数据")
            {
                //第一个多表格模版
                XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
                paragraph.Alignment = ParagraphAlignment.LEFT;
                XWPFRun run0 = paragraph0.CreateRun();
                //上报例数
                if (mouthTotal > mTotal)
                {//判断上报的总数量
                    int mInt = mouthTotal - mTotal;
                    // txtYear must be a whole-number year for Convert.ToInt32, which throws
                    // FormatException otherwise. Example: "2021" yields the comparison year 2020.
                    run0.SetText("（一）上报例数：" + txtYear + "年全年全院共上报不良事件" + mouthTotal + "例,与" + (Convert.ToInt32(txtYear) - 1) + " 年全年相比增加" + mInt + "例。具体见表1。");
                }
                else
                {
                    int mInt = mTotal - mouthTotal;
                    run0.SetText("（一）上报例数：" + txtYear + "年全年全院共上报不良事件" + mouthTotal + "例,与" + (Convert.ToInt32(txtYear) - 1) + " 年全年相比减少" + mInt + "例。具体见表1。");
                }

                run0.FontSize = 14;
                XWPFParagraph paragraph1 = m_Docx.CreateParagraph();
                XWPFRun run1 = paragraph1.CreateRun();
                run1.SetText("表1、各系列1-12月份不良事件上报情况。");
                run1.FontSize = 14;

                //第一，创建表格模版
                XWPFTable table = m_Docx.CreateTable(15, 9);
                //设置表格每列的宽度
                table.SetColumnWidth(0, 2048);
                // The 15 rows are the header, twelve month rows (1–12), 合计 (13) and 占比 (14). The 9
                // columns are the row label, seven series (1–7) and 合计 (8). The seven series
                // columns share one width, while columns 0 and 8 are set wider.
                table.SetColumnWidth(1, 1280);
                table.SetColumnWidth(2, 1280);
                table.SetColumnWidth(3, 1280);
                table.SetColumnWidth(4, 1280);
                table.SetColumnWidth(5, 1280);
                table.SetColumnWidth(6, 1280);
                table.SetColumnWidth(7, 1280);
                table.SetColumnWidth(8, 2048);

                //获取表格信息
                CT_Tbl ctTbl = m_Docx.Document.body.GetTblArray()[0];
                // GetTblArray()[0] is the first table in the document body, which is this table
                // only if no table existed before this method ran. Justification is set here on
                // the underlying CT_Tbl because it centres the whole table.
                ctTbl.AddNewTblPr().jc = new CT_Jc();
                ctTbl.AddNewTblPr().jc.val = ST_Jc.center;

                //获取表格每行的信息
                for (int i = 0; i < 12; i++)
                {
                    // Row i of Tables[0] goes into table row i+1, because row 0 is the header.
                    // Columns 0–7 are copied as raw text, so empty cells stay blank here even
                    // though they count as zero in the sums. This needs at least twelve source
                    // rows.
                    for (int j = 0; j < 8; j++)
                    {
                        table.GetRow(i + 1).GetCell(j).SetText(DataSet.Tables[0].Rows[i].ItemArray[j].ToString());
                    }
                }
                for (int i = 1; i < 8; i++)
                {
                    // Each month counter adds its row's seven series cells, one column per outer
                    // pass. Example: a March row of 2,4,1,0,0,0,3 gives month3 = 10, which appears
                    // in column 8 of row 3 and in table 2.
                    month1 += int.Parse(DataSet.Tables[0].Rows[0].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[0].ItemArray[i].ToString());
                    month2 += int.Parse(DataSet.Tables[0].Rows[1].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[1].ItemArray[i].ToString());
                    month3 += int.Parse(DataSet.Tables[0].Rows[2].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[2].ItemArray[i].ToString());
                    month4 += int.Parse(DataSet.Tables[0].Rows[3].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[3].ItemArray[i].ToString());
                    month5 += int.Parse(DataSet.Tables[0].Rows[4].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[4].ItemArray[i].ToString());
                    month6 += int.Parse(DataSet.Tables[0].Rows[5].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[5].ItemArray[i].ToString());
                    month7 += int.Parse(DataSet.Tables[0].Rows[6].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[6].ItemArray[i].ToString());
                    month8 += int.Parse(DataSet.Tables[0].Rows[7].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[7].ItemArray[i].ToString());
                    month9 += int.Parse(DataSet.Tables[0].Rows[8].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[8].ItemArray[i].ToString());
                    month10 += int.Parse(DataSet.Tables[0].Rows[9].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[9].ItemArray[i].ToString());
                    month11 += int.Parse(DataSet.Tables[0].Rows[10].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[10].ItemArray[i].ToString());
                    month12 += int.Parse(DataSet.Tables[0].Rows[11].ItemArray[i].ToString() == "" ? "0" : DataSet.Tables[0].Rows[11].ItemArray[i].ToString());
                }
                // m1–m7 have not changed since the first total was taken, so this gives the same
                // value.
                mouthTotal = m1 + m2 + m3 + m4 + m5 + m6 + m7;
                //修改表格数据
                table.GetRow(0).GetCell(0).SetText("");
                // These header labels are written by hand in series order. They must match the
                // column order of Tables[0], since rows 1–12 below them are copied from that table
                // position by position.
                table.GetRow(0).GetCell(0).SetText("月份/系列");
                table.GetRow(0).GetCell(1).SetText("医疗医技");
                table.GetRow(0).GetCell(2).SetText("护理");
                table.GetRow(0).GetCell(3).SetText("药品");
                table.GetRow(0).GetCell(4).SetText("器械");
                table.GetRow(0).GetCell(5).SetText("输血");
                table.GetRow(0).GetCell(6).SetText("院感");
                table.GetRow(0).GetCell(7).SetText("行政后勤");
                table.GetRow(0).GetCell(8).SetText("合计");
                table.GetRow(13).GetCell(0).SetText("合计");
                table.GetRow(14).GetCell(0).SetText("占比");
                // The 合计 row holds the whole-year sum of each series, taken from the loop before
                // the branch.
                table.GetRow(13).GetCell(1).SetText(m1.ToString());
                table.GetRow(13).GetCell(2).SetText(m2.ToString());
                table.GetRow(13).GetCell(3).SetText(m3.ToString());
                table.GetRow(13).GetCell(4).SetText(m4.ToString());
                table.GetRow(13).GetCell(5).SetText(m5.ToString());
                table.GetRow(13).GetCell(6).SetText(m6.ToString());
                table.GetRow(13).GetCell(7).SetText(m7.ToString());
                // Column 8 of each month row holds that month's total across all series, from
                // month1–month12.
                table.GetRow(1).GetCell(8).SetText(month1.ToString());
                table.GetRow(2).GetCell(8).SetText(month2.ToString());
                table.GetRow(3).GetCell(8).SetText(month3.ToString());
                table.GetRow(4).GetCell(8).SetText(month4.ToString());
                table.GetRow(5).GetCell(8).SetText(month5.ToString());
                table.GetRow(6).GetCell(8).SetText(month6.ToString());
                table.GetRow(7).GetCell(8).SetText(month7.ToString());
                table.GetRow(8).GetCell(8).SetText(month8.ToString());
                table.GetRow(9).GetCell(8).SetText(month9.ToString());
                table.GetRow(10).GetCell(8).SetText(month10.ToString());
                table.GetRow(11).GetCell(8).SetText(month11.ToString());
                table.GetRow(12).GetCell(8).SetText(month12.ToString());
                // The bottom-right cell is the grand total of all series for the year.
                table.GetRow(13).GetCell(8).SetText(mouthTotal.ToString());
                // Each share is the series sum over the grand total, times 100, to two decimals.
                // Example: m1 = 30 of 120 gives 25.00%. The int is parsed into a double first so
                // the division is not integer division, where 30 / 120 would be 0.
                table.GetRow(14).GetCell(1).SetText((Double.Parse(m1.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(2).SetText((Double.Parse(m2.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(3).SetText((Double.Parse(m3.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(4).SetText((Double.Parse(m4.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(5).SetText((Double.Parse(m5.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(6).SetText((Double.Parse(m6.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                table.GetRow(14).GetCell(7).SetText((Double.Parse(m7.ToString()) / mouthTotal * 100).ToString("0.00") + "%");
                // The 合计 share is the fixed text 100% rather than a sum of the rounded shares. The
                // seven shown percentages may therefore add up to slightly more or less than
                // 100.00.
                table.GetRow(14).GetCell(8).SetText("100%");

                //插入表格标题
                XWPFParagraph paragraphTitle = m_Docx.CreateParagraph();
                XWPFRun runTitle = paragraphTitle.CreateRun();
                runTitle.SetText("图1：各系列不良事件上报例数占比");
                runTitle.FontSize = 14;

                ////第一个图
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // dic maps chart labels to text and is handed to CreatePie/CreateBar along with a
                // data list; each later section clears it first. chartdatas is one object whose
                // datas and title are reassigned for each bar chart. Each CreateBar call therefore
                // happens before the next reassignment.
                List<ChartData> piedatas = new List<ChartData>();

                ChartDatas chartdatas = new ChartDatas();
                List<ChartDatas> chartdataslst = new List<ChartDatas>();

                var datalst = new List<ChartData>();
                var datalstXZ = new List<ChartData>();
                var datalstMonth = new List<ChartData>();

                // arrays[i-1] lines up with series column i in the loop below, so column 1 takes
                // m1 and column 7 takes m7. monthdelist is sorted in place later, which is why
                // monthCounts is built separately in calendar order.
                int[] arrays = { m1, m2, m3, m4, m5, m6, m7 };
                int[] monthdelist = { month1, month2, month3, month4, month5, month6, month7, month8, month9, month10, month11, month12 };

                for (int i = 1; i < 8; i++)
                {
                    // The names of columns 1–7 of Tables[0] become the pie labels and dictionary
                    // keys. Dictionary.Add throws if two of these columns share a name.
                    if (DataSet.Tables[0].Columns[i].ColumnName != "")
                    {
                        dic.Add(DataSet.Tables[0].Columns[i].ColumnName, DataSet.Tables[0].Columns[i].ColumnName);
                    }
                    else
                    {
                        dic.Add((DataSet.Tables[0].Rows[0].ItemArray[i].ToString()), "");
                    }
                    // A column with an empty name contributes a 0-valued slice. A named column
                    // takes its series sum from arrays.
                    if (DataSet.Tables[0].Columns[i].ColumnName == "")
                    {
                        piedatas.Add(new ChartData() { head = DataSet.Tables[0].Columns[i].ColumnName, value = 0 });
                    }
                    else
                    {
                        piedatas.Add(new ChartData() { head = DataSet.Tables[0].Columns[i].ColumnName, value = double.Parse(arrays[i - 1].ToString()) });
                    }
                }
                // This is the first pie chart, showing each series' share of the year's reports,
                // built from the seven slices above.
                CreatePie(txtYear + "全年各系列不良事件上报占比", "全年各系列不良事件上报占比", dic, piedatas, ref m_Docx);

                ////第二个表格
                XWPFParagraph paragraph3 = m_Docx.CreateParagraph();
                XWPFRun run3 = paragraph3.CreateRun();
                run3.SetText("从图1可以看出，相关不良事件在全年的不良事件中占比最多");
                run3.FontSize = 14;
                //图一的表格数据
                chartdatas.datas = piedatas;
                chartdatas.title = txtYear + " 全年各系列不良事件上报情况";

                XWPFParagraph paragraph2 = m_Docx.CreateParagraph();
                XWPFRun run2 = paragraph2.CreateRun();
                run2.SetText("每月上报例数与同期出院病人数趋势对比见图2。");
                run2.FontSize = 14;

                #region 表格
                XWPFParagraph paragraphTitle2 = m_Docx.CreateParagraph();
                XWPFRun runTitle2 = paragraphTitle2.CreateRun();
                runTitle2.SetText("表2、" + txtYear + "年全年不良事件上报情况及出院病人数对比2。");
                runTitle2.FontSize = 14;

                // The 3×13 table has the month header row, the report-count row and the
                // discharged-patients row; column 0 holds the row labels and columns 1–12 the
                // months.
                XWPFTable table1 = m_Docx.CreateTable(3, 13);
                table1.SetColumnWidth(0, 5);

                //获取表格信息
                CT_Tbl ctTbl1 = m_Docx.Document.body.GetTblArray()[1];

                // Index 1 assumes this is the second table in the document body, right after the
                // 15×9 table.
                ctTbl1.AddNewTblPr().jc = new CT_Jc();
                ctTbl1.AddNewTblPr().jc.val = ST_Jc.center;

                table1.GetRow(0).GetCell(0).SetText("月份/系列");
                table1.GetRow(0).GetCell(1).SetText("一月");
                table1.GetRow(0).GetCell(2).SetText("二月");
                table1.GetRow(0).GetCell(3).SetText("三月");
                table1.GetRow(0).GetCell(4).SetText("四月");
                table1.GetRow(0).GetCell(5).SetText("五月");
                table1.GetRow(0).GetCell(6).SetText("六月");
                table1.GetRow(0).GetCell(7).SetText("七月");
                table1.GetRow(0).GetCell(8).SetText("八月");
                table1.GetRow(0).GetCell(9).SetText("九月");
                table1.GetRow(0).GetCell(10).SetText("十月");
                table1.GetRow(0).GetCell(11).SetText("十一月");
                table1.GetRow(0).GetCell(12).SetText("十二月");
                table1.GetRow(1).GetCell(0).SetText("不良事件上报例数");
                table1.GetRow(2).GetCell(0).SetText("出院病人数");
                // Row 1 receives the per-month totals across all series, the same values as column
                // 8 of the first table.
                table1.GetRow(1).GetCell(1).SetText(Convert.ToString(month1));
                table1.GetRow(1).GetCell(2).SetText(Convert.ToString(month2));
                table1.GetRow(1).GetCell(3).SetText(Convert.ToString(month3));
                table1.GetRow(1).GetCell(4).SetText(Convert.ToString(month4));
                table1.GetRow(1).GetCell(5).SetText(Convert.ToString(month5));
                table1.GetRow(1).GetCell(6).SetText(Convert.ToString(month6));
                table1.GetRow(1).GetCell(7).SetText(Convert.ToString(month7));
                table1.GetRow(1).GetCell(8).SetText(Convert.ToString(month8));
                table1.GetRow(1).GetCell(9).SetText(Convert.ToString(month9));
                table1.GetRow(1).GetCell(10).SetText(Convert.ToString(month10));
                table1.GetRow(1).GetCell(11).SetText(Convert.ToString(month11));
                table1.GetRow(1).GetCell(12).SetText(Convert.ToString(month12));
                //根据数量排序
                for (int i = 0; i < monthdelist.Length; i++)
                {
                    // This is a bubble sort, largest first. After twelve passes monthdelist[0]
                    // holds the highest month count and monthdelist[11] the lowest, without any
                    // link back to which month they came from.
                    for (int j = 0; j < monthdelist.Length - 1 - i; j++)
                    {
                        if (monthdelist[j] < monthdelist[j + 1])
                        {
                            int temp = monthdelist[j];
                            monthdelist[j] = monthdelist[j + 1];
                            monthdelist[j + 1] = temp;
                        }
                    }
                }

                XWPFParagraph paragraph4 = m_Docx.CreateParagraph();
                XWPFRun run4 = paragraph4.CreateRun();
                // monthCounts keeps calendar order, so an index found in it converts back to a
                // month number.
                int[] monthCounts = { month1, month2, month3, month4, month5, month6, month7, month8, month9, month10, month11, month12 };
                // IndexOf returns the first month holding the lowest or highest value, so with
                // ties the earliest month is named. Adding 1 turns the 0-based index into a month
                // number. Example: counts 8, 3, 12, with every later month between 3 and 12, give
                // 2月较少 and 3月较多.
                run4.SetText("从表2可以看出：" + (Array.IndexOf(monthCounts, monthdelist[11]) + 1) + "月上报例数较少，" + (Array.IndexOf(monthCounts, monthdelist[0]) + 1) + "月上报例数较多，出院病人量（工作负荷）与不良事件上报数不完全呈正相关。");
                run4.FontSize = 14;

                XWPFParagraph paragraph13 = m_Docx.CreateParagraph();
                XWPFRun run13 = paragraph13.CreateRun();
                // The comparison year is txtYear minus one, so "2021" produces 2020年与2021年.
                run13.SetText((Convert.ToInt32(txtYear) - 1) + "年与" + txtYear + "年每月上报例数对比见表3。");
                run13.FontSize = 14;

                #region 表三
                XWPFParagraph paragraphTitle4 = m_Docx.CreateParagraph();
                XWPFRun runTitle4 = paragraphTitle4.CreateRun();
                runTitle4.SetText("表3、" + (Convert.ToInt32(txtYear) - 1) + "年与" + txtYear + "年每月上报不良事件对比");
                runTitle4.FontSize = 14;

                // Table 3 puts the current year in row 1 and the previous year in row 2, with
                // months in columns 1–12.
                XWPFTable table3 = m_Docx.CreateTable(3, 13);
                table3.SetColumnWidth(0, 5);

                //获取表格信息
                CT_Tbl ctTbl3 = m_Docx.Document.body.GetTblArray()[2];

                // Index 2 assumes this is the third table created in the body.
                ctTbl3.AddNewTblPr().jc = new CT_Jc();
                ctTbl3.AddNewTblPr().jc.val = ST_Jc.center;

                table3.GetRow(0).GetCell(0).SetText("年份/月份");
                table3.GetRow(0).GetCell(1).SetText("一月");
                table3.GetRow(0).GetCell(2).SetText("二月");
                table3.GetRow(0).GetCell(3).SetText("三月");
                table3.GetRow(0).GetCell(4).SetText("四月");
                table3.GetRow(0).GetCell(5).SetText("五月");
                table3.GetRow(0).GetCell(6).SetText("六月");
                table3.GetRow(0).GetCell(7).SetText("七月");
                table3.GetRow(0).GetCell(8).SetText("八月");
                table3.GetRow(0).GetCell(9).SetText("九月");
                table3.GetRow(0).GetCell(10).SetText("十月");
                table3.GetRow(0).GetCell(11).SetText("十一月");
                table3.GetRow(0).GetCell(12).SetText("十二月");
                table3.GetRow(1).GetCell(0).SetText("" + txtYear);
                table3.GetRow(2).GetCell(0).SetText("" + (Convert.ToInt32(txtYear) - 1));

                // The current-year row repeats month1–month12 as written into table 2.
                table3.GetRow(1).GetCell(1).SetText(Convert.ToString(month1));
                table3.GetRow(1).GetCell(2).SetText(Convert.ToString(month2));
                table3.GetRow(1).GetCell(3).SetText(Convert.ToString(month3));
                table3.GetRow(1).GetCell(4).SetText(Convert.ToString(month4));
                table3.GetRow(1).GetCell(5).SetText(Convert.ToString(month5));
                table3.GetRow(1).GetCell(6).SetText(Convert.ToString(month6));
                table3.GetRow(1).GetCell(7).SetText(Convert.ToString(month7));
                table3.GetRow(1).GetCell(8).SetText(Convert.ToString(month8));
                table3.GetRow(1).GetCell(9).SetText(Convert.ToString(month9));
                table3.GetRow(1).GetCell(10).SetText(Convert.ToString(month10));
                table3.GetRow(1).GetCell(11).SetText(Convert.ToString(month11));
                table3.GetRow(1).GetCell(12).SetText(Convert.ToString(month12));
                // The previous-year row comes from Tables[3], with each month summed across its
                // seven series columns.
                table3.GetRow(2).GetCell(1).SetText(Convert.ToString(lastMonth1));
                table3.GetRow(2).GetCell(2).SetText(Convert.ToString(lastMonth2));
                table3.GetRow(2).GetCell(3).SetText(Convert.ToString(lastMonth3));
                table3.GetRow(2).GetCell(4).SetText(Convert.ToString(lastMonth4));
                table3.GetRow(2).GetCell(5).SetText(Convert.ToString(lastMonth5));
                table3.GetRow(2).GetCell(6).SetText(Convert.ToString(lastMonth6));
                table3.GetRow(2).GetCell(7).SetText(Convert.ToString(lastMonth7));
                table3.GetRow(2).GetCell(8).SetText(Convert.ToString(lastMonth8));
                table3.GetRow(2).GetCell(9).SetText(Convert.ToString(lastMonth9));
                table3.GetRow(2).GetCell(10).SetText(Convert.ToString(lastMonth10));
                table3.GetRow(2).GetCell(11).SetText(Convert.ToString(lastMonth11));
                table3.GetRow(2).GetCell(12).SetText(Convert.ToString(lastMonth12));
                #endregion

                #region 表四

                XWPFParagraph paragraph55 = m_Docx.CreateParagraph();
                XWPFRun run55 = paragraph55.CreateRun();
                run55.SetText((Convert.ToInt32(txtYear) - 1) + "年与" + txtYear + "年各系列上报不良事件例数对比见图4。");
                run55.FontSize = 14;

                XWPFParagraph paragraphTitle5 = m_Docx.CreateParagraph();
                XWPFRun runTitle5 = paragraphTitle5.CreateRun();
                runTitle5.SetText("表4、" + (Convert.ToInt32(txtYear) - 1) + "年与" + txtYear + "年各系列上报不良事件例数对比");
                runTitle5.FontSize = 14;

                // Table 4 has a label column plus the seven series. Row 1 holds the current year
                // and row 2 the previous year.
                XWPFTable table4 = m_Docx.CreateTable(3, 8);
                table4.SetColumnWidth(0, 10);

                //获取表格信息
                CT_Tbl ctTbl4 = m_Docx.Document.body.GetTblArray()[3];

                // Index 3 assumes this is the fourth table in the body.
                ctTbl4.AddNewTblPr().jc = new CT_Jc();
                ctTbl4.AddNewTblPr().jc.val = ST_Jc.center;

                table4.GetRow(0).GetCell(0).SetText("年份/类型");
                table4.GetRow(0).GetCell(1).SetText("医疗医技");
                table4.GetRow(0).GetCell(2).SetText("护理");
                table4.GetRow(0).GetCell(3).SetText("药品");
                table4.GetRow(0).GetCell(4).SetText("器械");
                table4.GetRow(0).GetCell(5).SetText("输血");
                table4.GetRow(0).GetCell(6).SetText("院感");
                table4.GetRow(0).GetCell(7).SetText("行政后勤");
                table4.GetRow(1).GetCell(0).SetText("" + txtYear);
                table4.GetRow(2).GetCell(0).SetText("" + (Convert.ToInt32(txtYear) - 1));
                // Current-year series totals, in the same series order as the header and as m1–m7.
                table4.GetRow(1).GetCell(1).SetText(Convert.ToString(m1));
                table4.GetRow(1).GetCell(2).SetText(Convert.ToString(m2));
                table4.GetRow(1).GetCell(3).SetText(Convert.ToString(m3));
                table4.GetRow(1).GetCell(4).SetText(Convert.ToString(m4));
                table4.GetRow(1).GetCell(5).SetText(Convert.ToString(m5));
                table4.GetRow(1).GetCell(6).SetText(Convert.ToString(m6));
                table4.GetRow(1).GetCell(7).SetText(Convert.ToString(m7));

                // Previous-year series totals from Tables[3], in the same order.
                table4.GetRow(2).GetCell(1).SetText(Convert.ToString(lastM1));
                table4.GetRow(2).GetCell(2).SetText(Convert.ToString(lastM2));
                table4.GetRow(2).GetCell(3).SetText(Convert.ToString(lastM3));
                table4.GetRow(2).GetCell(4).SetText(Convert.ToString(lastM4));
                table4.GetRow(2).GetCell(5).SetText(Convert.ToString(lastM5));
                table4.GetRow(2).GetCell(6).SetText(Convert.ToString(lastM6));
                table4.GetRow(2).GetCell(7).SetText(Convert.ToString(lastM7));

                #endregion
                #endregion

                //表格字段处理
                dic.Clear();
                // Tables[1] must have GRATE_TITLE_NAME and COUNT columns. Each non-empty grade
                // becomes a dic key with its count as text, and Add throws on a repeated grade
                // name. An empty name goes through the indexer instead, so several empty names
                // collapse into one entry rather than throwing.
                for (int i = 0; i < DataSet.Tables[1].Rows.Count; i++)
                {
                    if (DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString() != "")
                    {
                        dic.Add(DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString(), DataSet.Tables[1].Rows[i]["COUNT"].ToString());
                    }
                    else
                    {
                        dic[DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString()] = "";
                    }
                    // An empty grade name gives a 0-valued slice. Otherwise COUNT is converted
                    // from its text form to a double.
                    if (DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString() == "")
                    {
                        datalst.Add(new ChartData() { head = DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString(), value = 0 });
                    }
                    else
                    {
                        datalst.Add(new ChartData() { head = DataSet.Tables[1].Rows[i]["GRATE_TITLE_NAME"].ToString(), value = Convert.ToDouble(DataSet.Tables[1].Rows[i]["COUNT"].ToString()) });
                    }
                }

                #region 不良事件等级占比
                XWPFParagraph paragraph5 = m_Docx.CreateParagraph();
                XWPFRun run5 = paragraph5.CreateRun();
                run5.SetText("(二)不良事件等级占比：2020年全年全院共上报不良事件例");
                run5.FontSize = 14;

                //插入表格标题
                XWPFParagraph paragraphTitle6 = m_Docx.CreateParagraph();
                XWPFRun runTitle6 = paragraphTitle6.CreateRun();
                runTitle6.SetText(txtYear + "年全年不良事件等级占比。");
                runTitle6.FontSize = 14;

                // The grade pie uses the dic and datalst filled just above.
                CreatePie(txtYear + "全年不良事件等级占比", "全年不良事件等级占比", dic, datalst, ref m_Docx);

                XWPFParagraph paragraph6 = m_Docx.CreateParagraph();
                XWPFRun run6 = paragraph6.CreateRun();
                // Select with an empty filter and the sort "[COUNT] DESC" returns every row
                // ordered by count, largest first. Index [0] names the grade with the most
                // reports, and an empty Tables[1] makes that index throw. The brackets let COUNT
                // act as a plain column name in the sort expression.
                run6.SetText("从图5可以看出," + DataSet.Tables[1].Select("", "[COUNT] DESC")[0]["GRATE_TITLE_NAME"].ToString() + "数量最多,总体各等级不良事件上报比例合理。");
                run6.FontSize = 14;
                // The row count of Tables[2] is used as the number of departments taking part,
                // which assumes one row per department.
                int tExtbs = DataSet.Tables[2].Rows.Count;
                #endregion

                #region 各科室上报数据
                dic.Clear();
                //从DataSet.Tables[2]获取数据
                chartdataslst.Clear();
                // Department names must be distinct because of Dictionary.Add. The sums column
                // must parse as a number for double.Parse.
                for (int i = 0; i < DataSet.Tables[2].Rows.Count; i++)
                {
                    dic.Add(DataSet.Tables[2].Rows[i]["REPORT_DEPT_NAME"].ToString(), DataSet.Tables[2].Rows[i]["sums"].ToString());
                    datalstXZ.Add(new ChartData() { head = DataSet.Tables[2].Rows[i]["REPORT_DEPT_NAME"].ToString(), value = double.Parse(DataSet.Tables[2].Rows[i]["sums"].ToString()) });
                }

                // The shared chartdatas object is pointed at the department list and put into the
                // freshly cleared chartdataslst as the only series of the next bar chart.
                chartdatas.datas = datalstXZ;
                chartdatas.title = "全院各科室上报情况";
                chartdataslst.Add(chartdatas);
                #endregion

                #region 各科室统计数据
                XWPFParagraph paragraph7 = m_Docx.CreateParagraph();
                XWPFRun run7 = paragraph7.CreateRun();
                run7.SetText("（三）全院各科室上报情况：");
                run7.FontSize = 14;
                XWPFParagraph paragraph8 = m_Docx.CreateParagraph();
                XWPFRun run8 = paragraph8.CreateRun();
                // JoinTopFive takes the first five rows as they stand. The "from high to low"
                // wording is right only if Tables[2] is already ordered by report count, highest
                // first.
                run8.SetText(txtYear + "年全年共有" + tExtbs + "个科室参与上报。上报前五位科室（按上报数从高向低排序）依次为" +
                    JoinTopFive(DataSet.Tables[2], "REPORT_DEPT_NAME", ",") + "。具体见图6。");
                run8.FontSize = 14;

                ////插入表格标题
                XWPFParagraph paragraphTitle7 = m_Docx.CreateParagraph();
                XWPFRun runTitle7 = paragraphTitle7.CreateRun();
                runTitle7.SetText("图6：" + txtYear + "年全年不良事件各科室上报例数:");
                runTitle7.FontSize = 14;

                // This bar chart is drawn from chartdataslst, which at this point holds only the
                // department series.
                CreateBar("全年各科室不良事件上报情况", "全年各科室不良事件上报情况", dic, chartdataslst, ref m_Docx);

                #endregion

                // Both collections are emptied so the next chart does not carry over department
                // labels or series.
                chartdataslst.Clear();
                dic.Clear();
                #region 按不良事件类型分析
                XWPFParagraph paragraph11 = m_Docx.CreateParagraph();
                XWPFRun run11 = paragraph11.CreateRun();
                run11.SetText("按医疗（安全）不良事件类型分析：" + txtYear + "年全年上报不良事件涉及21种类型，见图8。");
                run11.FontSize = 14;

                XWPFParagraph paragraph12 = m_Docx.CreateParagraph();
                XWPFRun run12 = paragraph12.CreateRun();
                // The type ranking comes from the first five rows of Tables[4], joined with 、. It
                // again relies on that table's own order.
                run12.SetText("前五位（按从高向低排序）类型分别是" + JoinTopFive(DataSet.Tables[4], "TYPE_NAME", "、")
                    + "。");
                run12.FontSize = 14;

                XWPFParagraph paragraph68 = m_Docx.CreateParagraph();
                XWPFRun run68 = paragraph68.CreateRun();
                run68.SetText("图8：" + txtYear + "年全年医疗（安全）不良事件类型统计。");
                run68.FontSize = 14;
                // Tables[4] supplies TYPE_NAME and sums. Type names must be unique for Add, and
                // sums must be numeric for double.Parse.
                for (int i = 0; i < DataSet.Tables[4].Rows.Count; i++)
                {
                    dic.Add(DataSet.Tables[4].Rows[i]["TYPE_NAME"].ToString(), DataSet.Tables[4].Rows[i]["sums"].ToString());
                    datalstMonth.Add(new ChartData() { head = DataSet.Tables[4].Rows[i]["TYPE_NAME"].ToString(), value = double.Parse(DataSet.Tables[4].Rows[i]["sums"].ToString()) });
                }
                // The shared chartdatas now carries the type list. The department list assigned
                // earlier was already drawn, so replacing it here does not change that chart.
                chartdatas.datas = datalstMonth;
                chartdatas.title = txtYear + "年全年不良事件类型统计";
                chartdataslst.Add(chartdatas);
                //图8
                CreateBar(txtYear + "年全年不良事件类型统计", txtYear + "年全年不良事件类型统计", dic, chartdataslst, ref m_Docx);
                #endregion
                chartdataslst.Clear();
                dic.Clear();
                #region 按医疗（安全）不良事件等级分析
                List<ChartData> pieLevel = new List<ChartData>();

                List<ChartData> pieDepart = new List<ChartData>();
                List<ChartData> piedatasss = new List<ChartData>();
                // Tables[5] holds grade names with MECOUNT counts and feeds the pie that follows
                // the section-two heading.
                for (int i = 0; i < DataSet.Tables[5].Rows.Count; i++)
                {
                    if (DataSet.Tables[5].Rows[i]["GRATE_TITLE_NAME"].ToString() != "")
                    {
                        dic.Add(DataSet.Tables[5].Rows[i]["GRATE_TITLE_NAME"].ToString(), DataSet.Tables[5].Rows[i]["MECOUNT"].ToString());
                    }
                    else
                    {
                        dic.Add((DataSet.Tables[5].Rows[0].ItemArray[i].ToString()), "");
                    }
                    if (DataSet.Tables[5].Rows[i]["GRATE_TITLE_NAME"].ToString() == "")
                    {
                        pieLevel.Add(new ChartData() { head = DataSet.Tables[5].Rows[i].ItemArray[i].ToString(), value = 0 });
                    }
                    else
                    {
                        pieLevel.Add(new ChartData() { head = DataSet.Tables[5].Rows[i]["GRATE_TITLE_NAME"].ToString(), value = Convert.ToDouble(DataSet.Tables[5].Rows[i]["MECOUNT"].ToString()) });
                    }
                }
                // This is the second main section heading, size 18 and bold. It is written after
                // the loop, so it precedes the grade pie in the document.
                XWPFParagraph paragraphPB = m_Docx.CreateParagraph();
                XWPFRun runPB = paragraphPB.CreateRun();
                runPB.SetText("二、各系列不良事件统计分析");
                runPB.FontSize = 18;
                runPB.SetBold(true);
                XWPFParagraph paragraphPB1 = m_Docx.CreateParagraph();
                XWPFRun runPB1 = paragraphPB1.CreateRun();
                runPB1.SetText("1、医疗类不良事件等级占比：2020年全年不良事件医疗类共147例，其中1例, 占0.68%；Ⅱ级事件29例，占19.73%；Ⅲ级事件47例，占31.97%；Ⅳ级事件70例，占47.62%。各级不良事件占比见图9。");
                runPB1.FontSize = 14;


                XWPFParagraph paragraphTitledatas = m_Docx.CreateParagraph();
                XWPFRun runTitledatas = paragraphTitledatas.CreateRun();
                runTitledatas.SetText("图9、2020年全年医疗类不良事件等级占比");
                runTitledatas.FontSize = 14;
                //图9
                CreatePie(txtYear + "全年医疗类不良事件等级占比", txtYear + "全年医疗类不良事件等级占比", dic, pieLevel, ref m_Docx);

                #endregion

                dic.Clear();
                #region 医疗类不良事件科室分布

                // Tables[6] gives REPORT_DEPT_NAME and MECOUNT per department. Names must be
                // unique for Add, and counts must be numeric for double.Parse.
                for (int i = 0; i < DataSet.Tables[6].Rows.Count; i++)
                {
                    dic.Add(DataSet.Tables[6].Rows[i]["REPORT_DEPT_NAME"].ToString(), DataSet.Tables[6].Rows[i]["MECOUNT"].ToString());
                    pieDepart.Add(new ChartData() { head = DataSet.Tables[6].Rows[i]["REPORT_DEPT_NAME"].ToString(), value = double.Parse(DataSet.Tables[6].Rows[i]["MECOUNT"].ToString()) });
                }
                // The department list becomes the only series of the next bar chart.
                chartdatas.datas = pieDepart;
                chartdatas.title = txtYear + "年全年不良事件类型统计";
                chartdataslst.Add(chartdatas);

                XWPFParagraph paragraph10 = m_Docx.CreateParagraph();
                XWPFRun run10 = paragraph10.CreateRun();
                run10.SetText("2、医疗类不良事件科室分布：" + txtYear + "年全年医疗类不良事件上报科室分布中,");

                // AppendText adds each department and its count to the same run in table order.
                // Example: rows A with 5 and B with 3 add "A 5 例,B 3 例,".
                for (int i = 0; i < DataSet.Tables[6].Rows.Count; i++)
                {
                    run10.AppendText(DataSet.Tables[6].Rows[i]["REPORT_DEPT_NAME"].ToString() + " " + DataSet.Tables[6].Rows[i]["MECOUNT"].ToString() + " 例,");
                }
                run10.SetText("科室分布见图10。");
                run10.FontSize = 14;

                XWPFParagraph paragraphTitle101 = m_Docx.CreateParagraph();
                XWPFRun runTitle101 = paragraphTitle101.CreateRun();
                runTitle101.SetText("图10、" + txtYear + "年全年医疗类不良事件各科室分布");
                runTitle101.FontSize = 14;

                //多条柱状图
                CreateBar(txtYear + "年全年医疗各科室上报例数", txtYear + "年全年医疗各科室上报例数", dic, chartdataslst, ref m_Docx);

                chartdataslst.Clear();
                dic.Clear();
                #endregion

                #region 医疗不良事件类型分析
                XWPFParagraph paragraph14 = m_Docx.CreateParagraph();
                XWPFRun run14 = paragraph14.CreateRun();
                run14.SetText("3、" + txtYear + "年全年医疗类不良事件类型分析：全年医疗类不良事件涉及类型见图11。");
                run14.FontSize = 14;
                // Tables[7] holds type names with a COUNT column. As elsewhere, duplicate names
                // throw in Add, and a non-numeric count throws in double.Parse.
                for (int i = 0; i < DataSet.Tables[7].Rows.Count; i++)
                {
                    dic.Add(DataSet.Tables[7].Rows[i]["TYPE_NAME"].ToString(), DataSet.Tables[7].Rows[i]["COUNT"].ToString());
                    piedatasss.Add(new ChartData() { head = DataSet.Tables[7].Rows[i]["TYPE_NAME"].ToString(), value = double.Parse(DataSet.Tables[7].Rows[i]["COUNT"].ToString()) });
                }
                // The shared chartdatas is switched to the type list for the bar chart below.
                chartdatas.datas = piedatasss;
                chartdatas.title = txtYear + "年全年不良事件类型统计";
                chartdataslst.Add(chartdatas);

                XWPFParagraph paragraphTitledatas1 = m_Docx.CreateParagraph();
                XWPFRun runTitledatas1 = paragraphTitledatas1.CreateRun();
                runTitledatas1.SetText("图11、全年医疗类不良事件涉及类型");
                runTitledatas1.FontSize = 14;

                CreateBar(txtYear + "年医疗类不良事件涉及类型", txtYear + "年医疗类不良事件涉及类型", dic, chartdataslst, ref m_Docx);


                XWPFParagraph paragraphyylbsj = m_Docx.CreateParagraph();
                XWPFRun runyylbsj = paragraphyylbsj.CreateRun();
                runyylbsj.SetText("4、发生场所：145例医疗类不良事件发生在病区，2例发生在患者私自外出回家的路上。");
                runyylbsj.FontSize = 14;


                #endregion


                chartdataslst.Clear();
                dic.Clear();
                #region 护理不良事件上报分析统计表
                // dates collects one nursing value per month for the monthly bar chart.
                var dates = new List<ChartData>();

                XWPFParagraph paragraph1ty = m_Docx.CreateParagraph();
                XWPFRun run1ty = paragraph1ty.CreateRun();
                run1ty.SetText("（二）护理类不良事件统计分析：");
                run1ty.SetBold(true);
                run1ty.FontSize = 14;

                XWPFParagraph paragraph2tyt8888 = m_Docx.CreateParagraph();
                XWPFRun run2tyt8888 = paragraph2tyt8888.CreateRun();
                run2tyt8888.SetText("一、上报情况：");
                run2tyt8888.FontSize = 14;

                XWPFParagraph paragraph22 = m_Docx.CreateParagraph();
                XWPFRun run22 = paragraph22.CreateRun();
                // m2 is the nursing column total (column 2 of Tables[0]) summed for the whole
                // year.
                run22.SetText("1、" + txtYear + "年全院共发生护理不良事件" + m2 + "例，每月上报情况如图12所示：");
                run22.FontSize = 14;

                ////插入表格标题
                XWPFParagraph paragraphTitle88 = m_Docx.CreateParagraph();
                XWPFRun runTitle88 = paragraphTitle88.CreateRun();
                runTitle88.SetText("图12:" + txtYear + "年每月不良事件发生例数");
                runTitle88.FontSize = 14;
                for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
                {
                    // The month label from column 0 is the key, and the raw nursing cell text is
                    // the value. The chart value maps an empty cell to 0 before double.Parse.
                    // Month labels must be unique for Add.
                    dic.Add(DataSet.Tables[0].Rows[i].ItemArray[0].ToString(), DataSet.Tables[0].Rows[i].ItemArray[2].ToString());
                    dates.Add(new ChartData() { head = DataSet.Tables[0].Rows[i].ItemArray[0].ToString(), value = double.Parse(DataSet.Tables[0].Rows[i].ItemArray[2].ToString() == "" ? "0" : DataSet.Tables[0].Rows[i].ItemArray[2].ToString()) });
                }
                chartdatas.datas = dates;
                chartdatas.title = txtYear + "年全年不良事件类型统计";
                chartdataslst.Add(chartdatas);

                //图12
                CreateBar(txtYear + "年1-12月份不良事件发生例数", txtYear + "年1-12月份不良事件发生例数", dic, chartdataslst, ref m_Docx);

                #endregion
                #region 近三年护理不良事件例数对比

                XWPFParagraph paragraph30 = m_Docx.CreateParagraph();
                XWPFRun run30 = paragraph30.CreateRun();
                // The three-year span starts at txtYear minus two, so "2021" gives 2019-2021.
                run30.SetText(" 3、" + (Convert.ToInt32(txtYear) - 2) + "-" + txtYear + "年不良事件发生例数对比见图14");
                run30.FontSize = 14;

                ////题注
                XWPFParagraph paragraphTitle33 = m_Docx.CreateParagraph();
                XWPFRun runTitle33 = paragraphTitle33.CreateRun();
                runTitle33.SetText("图14：" + (Convert.ToInt32(txtYear) - 2) + "-" + txtYear + "年护理不良事件发生例数");
                runTitle33.FontSize = 14;
                dic.Clear();
                chartdataslst.Clear();
                var datalstYear = new List<ChartData>();
                // Tables[8] holds one row per report_date with its counts. report_date serves as
                // both key and label, so each date value must appear once.
                for (int i = 0; i < DataSet.Tables[8].Rows.Count; i++)
                {
                    dic.Add(DataSet.Tables[8].Rows[i]["report_date"].ToString(), DataSet.Tables[8].Rows[i]["report_date"].ToString());
                    datalstYear.Add(new ChartData() { head = DataSet.Tables[8].Rows[i]["report_date"].ToString(), value = double.Parse(DataSet.Tables[8].Rows[i]["counts"].ToString()) });
                }
                chartdatas.datas = datalstYear;
                chartdatas.title = (Convert.ToInt32(txtYear) - 2) + "-" + txtYear + "年护理不良事件发生例数";
                chartdataslst.Add(chartdatas);

                //多条柱状图
                CreateBar("近三年护理不良事件例数对比", "近三年护理不良事件例数对比", dic, chartdataslst, ref m_Docx);



                #endregion
                chartdataslst.Clear();
                dic.Clear();
                #region 表格护理不良事件类型分析


                XWPFParagraph paragraph66 = m_Docx.CreateParagraph();
                XWPFRun run66 = paragraph66.CreateRun();
                run66.SetText(" 二、护理不良事件类型分析见表2");
                run66.FontSize = 14;

                XWPFParagraph paragraph16 = m_Docx.CreateParagraph();
                XWPFRun run16 = paragraph16.CreateRun();
                run16.SetText("表2：护理不良事件类型分析：");
                run16.FontSize = 14;
                // tCount is the number of nursing types, one per row of Tables[9]. The table gets
                // one header row plus one row per type.
                int tCount = DataSet.Tables[9].Rows.Count;
                //整体效果
                XWPFTable table_ty = m_Docx.CreateTable(tCount + 1, 2);
                table_ty.SetColumnWidth(0, 10);

                //获取表格信息
                CT_Tbl ctTbl_ty = m_Docx.Document.body.GetTblArray()[4];

                // Index 4 assumes this is the fifth table created in the body.
                ctTbl_ty.AddNewTblPr().jc = new CT_Jc();
                ctTbl_ty.AddNewTblPr().jc.val = ST_Jc.center;


                //表格内容

                table_ty.GetRow(0).GetCell(0).SetText("不良事件类型");
                table_ty.GetRow(0).GetCell(1).SetText("例数");

                // Each type goes into row i+1 below the header, with its counts value as text.
                for (int i = 0; i < DataSet.Tables[9].Rows.Count; i++)
                {
                    table_ty.GetRow(i + 1).GetCell(0).SetText(DataSet.Tables[9].Rows[i]["TYPE_NAME"].ToString());
                    table_ty.GetRow(i + 1).GetCell(1).SetText(DataSet.Tables[9].Rows[i]["counts"].ToString());
                }
                XWPFParagraph paragraph17 = m_Docx.CreateParagraph();
                XWPFRun run17 = paragraph17.CreateRun();
                run17.SetText("图15:  '" + txtYear + "'年护理不良事件类型分布");
                run17.FontSize = 14;

                dic.Clear();
                List<ChartData> piedates = new List<ChartData>();
                // The same Tables[9] rows are used again to build the pie of nursing types.
                for (int i = 0; i < DataSet.Tables[9].Rows.Count; i++)
                {
                    if (DataSet.Tables[9].Rows[i]["TYPE_NAME"].ToString() != "")
                    {
                        dic.Add(DataSet.Tables[9].Rows[i]["TYPE_NAME"].ToString(), DataSet.Tables[9].Rows[i]["counts"].ToString());
                    }
                    else
                    {
                        dic.Add((DataSet.Tables[9].Rows[0].ItemArray[i].ToString()), "");
                    }
                    if (DataSet.Tables[9].Rows[i]["TYPE_NAME"].ToString() == "")
                    {
                        piedates.Add(new ChartData() { head = DataSet.Tables[9].Rows[i].ItemArray[i].ToString(), value = 0 });
                    }
                    else
                    {
                        piedates.Add(new ChartData() { head = DataSet.Tables[9].Rows[i]["TYPE_NAME"].ToString(), value = Convert.ToDouble(DataSet.Tables[9].Rows[i]["counts"].ToString()) });
                    }
                }

                CreatePie(txtYear + "护理不良事件类型分布", txtYear + "护理不良事件类型分布", dic, piedates, ref m_Docx);


                #endregion
                #region 护理不良事件类型明细
                // mSum adds the counts column of Tables[9] through Convert.ToInt32 directly,
                // without the empty-to-zero mapping used for the series sums.
                int mSum = 0;
                for (int i = 0; i < DataSet.Tables[9].Rows.Count; i++)
                {
                    mSum = mSum + Convert.ToInt32(DataSet.Tables[9].Rows[i]["counts"]);
                }

                // Copy followed by Clear keeps the schema of Tables[10] with no rows. The
                // reordered rows can then be added back by ItemArray in the same column layout.
                DataTable tableB = DataSet.Tables[10].Copy();
                tableB.Clear();
                // Each top-level type (PARENT_ID "0") is added, followed at once by every row
                // whose PARENT_ID equals its TYPE_ID, in source order; IDs are compared as
                // strings. Rows whose parent is itself a child are never reached. Example: A(1,
                // parent 0), C(3, parent 0), B(2, parent 1) come out as A, B, C.
                for (int i = 0; i < DataSet.Tables[10].Rows.Count; i++)
                {
                    if (DataSet.Tables[10].Rows[i]["PARENT_ID"].ToString() == "0")
                    {
                        tableB.Rows.Add(DataSet.Tables[10].Rows[i].ItemArray);
                        for (int k = 0; k < DataSet.Tables[10].Rows.Count; k++)
                        {
                            if (DataSet.Tables[10].Rows[i]["TYPE_ID"].ToString() == DataSet.Tables[10].Rows[k]["PARENT_ID"].ToString())
                            {
                                tableB.Rows.Add(DataSet.Tables[10].Rows[k].ItemArray);
                            }
                        }
                    }
                }

                XWPFParagraph paragraphP = m_Docx.CreateParagraph();
                XWPFRun runP = paragraphP.CreateRun();
                runP.SetText("共有" + mSum + "例护理不良事件,类型具体如下：");
                runP.FontSize = 14;

                XWPFParagraph paragraphTypes = m_Docx.CreateParagraph();
                XWPFRun runTypes = paragraphTypes.CreateRun();
                // Every entry is appended to one run as TYPE_NAME:MECOUNT例.
                for (int i = 0; i < tableB.Rows.Count; i++)
                {
                    runTypes.AppendText(tableB.Rows[i]["TYPE_NAME"] + ":" + tableB.Rows[i]["MECOUNT"] + "例,");
                    // A line break follows each top-level entry only. A parent's children
                    // therefore start on the next line, and the next parent continues on that same
                    // line.
                    if (Convert.ToString(tableB.Rows[i]["PARENT_ID"]) == "0")
                    {
                        runTypes.AddCarriageReturn();
                    }
                    runTypes.FontSize = 14;
                }

                #endregion
                chartdataslst.Clear();
                dic.Clear();
                #region 护理不良事件发生时间段统计
                List<ChartData> pieShift = new List<ChartData>();

                XWPFParagraph paragraph233 = m_Docx.CreateParagraph();
                XWPFRun run233 = paragraph233.CreateRun();
                run233.SetText("三、1、不良事件发生时间段统计见图16");
                run233.FontSize = 14;

                XWPFParagraph paragraphTitle73 = m_Docx.CreateParagraph();
                XWPFRun runTitle73 = paragraphTitle73.CreateRun();
                runTitle73.SetText("图16：不良事件发生时间段统计");
                runTitle73.FontSize = 14;
                // Tables[11] gives shift names (BAN_CI) and counts for the shift pie. Non-empty
                // names must be unique for Add.
                for (int i = 0; i < DataSet.Tables[11].Rows.Count; i++)
                {
                    if (DataSet.Tables[11].Rows[i]["BAN_CI"].ToString() != "")
                    {
                        dic.Add(DataSet.Tables[11].Rows[i]["BAN_CI"].ToString(), DataSet.Tables[11].Rows[i]["counts"].ToString());
                    }
                    else
                    {
                        dic.Add((DataSet.Tables[11].Rows[0].ItemArray[i].ToString()), "");
                    }
                    if (DataSet.Tables[11].Rows[i]["BAN_CI"].ToString() == "")
                    {
                        pieShift.Add(new ChartData() { head = DataSet.Tables[11].Rows[i].ItemArray[i].ToString(), value = 0 });
                    }
                    else
                    {
                        pieShift.Add(new ChartData() { head = DataSet.Tables[11].Rows[i]["BAN_CI"].ToString(), value = Convert.ToDouble(DataSet.Tables[11].Rows[i]["counts"].ToString()) });
                    }
                }
                CreatePie(txtYear + "不良事件发生时间段分布", txtYear + "不良事件发生时间段分布", dic, pieShift, ref m_Docx);

                XWPFParagraph paragraph244 = m_Docx.CreateParagraph();
                XWPFRun run244 = paragraph244.CreateRun();
                // shiftTotal sums every shift count, treating an empty cell as 0, and is the base
                // for the two percentages below.
                int shiftTotal = 0;
                for (int i = 0; i < DataSet.Tables[11].Rows.Count; i++)
                {
                    shiftTotal += int.Parse(DataSet.Tables[11].Rows[i]["counts"].ToString() == "" ? "0" : DataSet.Tables[11].Rows[i]["counts"].ToString());
                }
                // Rows[0] is taken as the shift with the most events, which assumes Tables[11]
                // arrives sorted by count, highest first. Its share is its count over shiftTotal
                // times 100. Example: 40 of 100 gives 40.00%.
                run244.SetText("①由图中可以看出不良事件发生时间段以'" + DataSet.Tables[11].Rows[0]["BAN_CI"] + "'发生最多，共发生'" + DataSet.Tables[11].Rows[0]["counts"] + "'例，占" + (double.Parse(DataSet.Tables[11].Rows[0]["counts"].ToString() == "" ? "0" : DataSet.Tables[11].Rows[0]["counts"].ToString()) / shiftTotal * 100).ToString("0.00") + "%。");
                run244.FontSize = 14;


                // An explanation paragraph is added only for 夜班, 中班 or 白班. Any other shift name
                // adds no paragraph.
                if (DataSet.Tables[11].Rows[0]["BAN_CI"].ToString() == "夜班")
                {
                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：夜间值班人员少，夜间精力相对不足，不能及时预见存在的风险而及时采取防范措施；护患比高，分管患者较多，工作精力不足，关注不全面；夜间陪护精力不足，看护不到位。");
                    run_ty.FontSize = 14;
                }
                else if (DataSet.Tables[11].Rows[0]["BAN_CI"].ToString() == "中班")
                {
                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：中班值班人员少，夜间精力相对不足，不能及时预见存在的风险而及时采取防范措施；护患比高，分管患者较多，工作精力不足，关注不全面；夜间陪护精力不足，看护不到位。");
                    run_ty.FontSize = 14;
                }
                else if (DataSet.Tables[11].Rows[0]["BAN_CI"].ToString() == "白班")
                {


                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：此时护士精力专注治疗，对风险环节注意不到位，不能及时提醒家属或落实防范措施；家属/患者的主要精力关注治疗，而忽略其它需要注意的方面，照护不到位。");
                    run_ty.FontSize = 14;
                }
                XWPFParagraph paragraph255 = m_Docx.CreateParagraph();
                XWPFRun run255 = paragraph255.CreateRun();
                // Rows[1] is read as the second most frequent shift, so Tables[11] needs at least
                // two rows. "COUNTS" finds the counts column because DataRow falls back to a
                // case-insensitive column-name match.
                run255.SetText("②" + DataSet.Tables[11].Rows[1]["BAN_CI"] + "发生不良事件居第二位，共发生" + DataSet.Tables[11].Rows[1]["COUNTS"] + "例，占" + (double.Parse(DataSet.Tables[11].Rows[1]["COUNTS"].ToString() == "" ? "0" : DataSet.Tables[11].Rows[1]["COUNTS"].ToString()) / shiftTotal * 100).ToString("0.00") + "%。");
                run255.FontSize = 14;

                // The same three-way choice of explanation text is applied to the second-ranked
                // shift.
                if (DataSet.Tables[11].Rows[1]["BAN_CI"].ToString() == "夜班")
                {
                    //按时间段说明
                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：夜间值班人员少，夜间精力相对不足，不能及时预见存在的风险而及时采取防范措施；护患比高，分管患者较多，工作精力不足，关注不全面；夜间陪护精力不足，看护不到位。");
                    run_ty.FontSize = 14;
                }
                else if (DataSet.Tables[11].Rows[1]["BAN_CI"].ToString() == "中班")
                {
                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：中班值班人员少，夜间精力相对不足，不能及时预见存在的风险而及时采取防范措施；护患比高，分管患者较多，工作精力不足，关注不全面；夜间陪护精力不足，看护不到位。");
                    run_ty.FontSize = 14;
                }
                else if (DataSet.Tables[11].Rows[1]["BAN_CI"].ToString() == "白班")
                {
                    XWPFParagraph paragraph_ty = m_Docx.CreateParagraph();
                    XWPFRun run_ty = paragraph_ty.CreateRun();
                    run_ty.SetText("说明：此时护士精力专注治疗，对风险环节注意不到位，不能及时提醒家属或落实防范措施；家属/患者的主要精力关注治疗，而忽略其它需要注意的方面，照护不到位。");
                    run_ty.FontSize = 14;
                }
                #endregion


                #region 药品不良反应汇总分析
                // The drug adverse-reaction section opens with a bold size-18 heading inside the
                // 全院数据 branch.
                XWPFParagraph paragraphP8 = m_Docx.CreateParagraph();
                XWPFRun runP8 = paragraphP8.CreateRun();
                runP8.SetText("（四）药品不良反应分析：");
                runP8.SetBold(true);
                runP8.FontSize = 18;


                XWPFParagraph paragraphP8tsssyysj = m_Docx.CreateParagraph();
                XWPFRun runP8tsssyysj = paragraphP8tsssyysj.CreateRun();
                runP8tsssyysj.SetText("我院" + txtYear + "年共收集上报1014例ADR（不包括用药临界差错），较2019年的353例增加了近三倍。其中医生上报553份，占54.54%；护士上报375份，占36.98%；药师上报86份，占8.48%。ADR报告来自全院21个科室，841例住院患者，173例门诊患者。详见图20。");
                runP8tsssyysj.FontSize = 18;

                #endregion
            }
        }

        /// <summary>
        /// JoinTopFive joins the column values of at most the first five rows, in table order, with
        /// the given separator; it does no sorting. A table with fewer rows joins them all, and an
        /// empty table gives an empty string. Example: rows X, Y, Z with "," give "X,Y,Z".
        /// </summary>
        private static string JoinTopFive(DataTable table, string column, string separator)
        {
            List<string> names = new List<string>();
            // The loop stops at whichever comes first, the end of the table or five names.
            for (int i = 0; i < table.Rows.Count && i < 5; i++)
            {
                names.Add(table.Rows[i][column].ToString());
            }
            return string.Join(separator, names.ToArray());
        }
    }
}
