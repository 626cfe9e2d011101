/*
 * Builds the statistical tables of an adverse-event Word report with NPOI. Each private static
 * method first appends a paragraph holding the given title, then a table, to the same
 * XWPFDocument, so the order in which callers invoke them is the order in which the sections
 * appear. The category methods share one pattern. They sum fixed DataTable columns, starting at
 * position 2, across every row. They write each category's total in table column 1 and its share
 * of the grand total, as a two-decimal percentage, in column 2. The department method first
 * removes known count columns and zero-count rows from the passed table and then lays departments
 * out horizontally. The month method lays its first twelve rows out horizontally as they are.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZYDAL;
using ZYModel;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Data.SqlClient;
using NPOI.XWPF.UserModel;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.OpenXmlFormats.Dml;
using System.Data.OleDb;
using NPOI.OpenXmlFormats.Dml.Diagram;
using NPOI.SS.Util;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.OpenXmlFormats.Vml.Office;

namespace ZYBLL.ExportWord
{
    /// <summary>
    /// 不良事件导出word
    /// </summary>
    public partial class WordUtil
    {
        #region 不良事件导出word表格数据公用方法

        #region 表：是否投诉
        /// <summary>
        /// 导出是否投诉
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForIsComolaintDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // The title goes into its own paragraph before the table is created, so it sits
            // directly above the table in the document.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            // The accumulators are doubles so that the later yes/total division is floating-point
            // and keeps its fraction; with int sums, 3 / 4 would give 0.
            double yesCount = 0.00;
            double noCount = 0.00;
            // Three rows (header, yes, no) by three columns (label, count, share); every cell is
            // filled by index below, so these sizes must match the GetRow/GetCell calls.
            XWPFTable table = m_Docx.CreateTable(3, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("是否投诉");
            table.GetRow(1).GetCell(0).SetText("是");
            table.GetRow(2).GetCell(0).SetText("否");
            // Columns 0 and 1 of the data are never read. Column 2 holds the yes counts and column
            // 3 the no counts, and both are summed over every row, so several rows add up into one
            // total.
            for (int i = 0; i < count; i++)
            {
                // A cell is skipped only when its text is empty, which covers DBNull because its
                // ToString is empty. Any other text that is not an integer makes int.Parse throw,
                // and the title and table already added stay in the document.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    yesCount += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    noCount += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
            }
            // Grand total used as the denominator. For example, yes 3 and no 1 give 4.
            double sumSum = yesCount + noCount;
            table.GetRow(0).GetCell(1).SetText("例数");
            // Whole-number doubles format without decimals, so a total of 3 is written as "3", not
            // "3.00".
            table.GetRow(1).GetCell(1).SetText(yesCount.ToString());
            table.GetRow(2).GetCell(1).SetText(noCount.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Worked example: 3 / 4 * 100 = 75, written as "75.00%", and the no row gets "25.00%".
            // If both totals are zero the division is 0/0, which for double is NaN, and NaN's text
            // is what the cell shows.
            table.GetRow(1).GetCell(2).SetText((yesCount / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((noCount / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表：I级护理人数
        /// <summary>
        /// 导出I级护理人数
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForFirstLevelNurseNumDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Same title-then-table layout as the other category methods.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            // Six accumulators, one for each band in table rows 1 to 6.
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            double sumFive = 0.00;
            double sumSix = 0.00;
            // Seven rows (header plus six bands) by three columns (label, count, share).
            XWPFTable table = m_Docx.CreateTable(7, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("I级护理人数");
            table.GetRow(1).GetCell(0).SetText("1-10");
            table.GetRow(2).GetCell(0).SetText("11-20");
            table.GetRow(3).GetCell(0).SetText("21-30");
            table.GetRow(4).GetCell(0).SetText("31-40");
            table.GetRow(5).GetCell(0).SetText("41-50");
            table.GetRow(6).GetCell(0).SetText("50以上");
            // Data columns 2 to 7 feed the bands in order, so table row r receives the sum of data
            // column r + 1. The DataTable therefore needs at least eight columns, or ItemArray
            // indexing throws.
            for (int i = 0; i < count; i++)
            {
                // Same empty-text skip as elsewhere; a non-numeric value makes int.Parse throw.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
                if (dateTable.Rows[i].ItemArray[6].ToString() != "")
                {
                    sumFive += int.Parse(dateTable.Rows[i].ItemArray[6].ToString());
                }
                if (dateTable.Rows[i].ItemArray[7].ToString() != "")
                {
                    sumSix += int.Parse(dateTable.Rows[i].ItemArray[7].ToString());
                }
            }
            // Denominator for every share in the third column.
            double sumSum = sumOne + sumTwo + sumThree + sumFour + sumFive + sumSix;

            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(5).GetCell(1).SetText(sumFive.ToString());
            table.GetRow(6).GetCell(1).SetText(sumSix.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Example: band sums 2, 3, 5, 0, 0, 0 give a total of 10, so the shares read 20.00%,
            // 30.00%, 50.00% and then 0.00% three times.
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(5).GetCell(2).SetText((sumFive / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(6).GetCell(2).SetText((sumSix / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表：危重病人数
        /// <summary>
        /// 导出危重病人数
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForCriticalPatNumDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then a five-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            // Header plus four bands, each with label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(5, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("危重病人数");
            table.GetRow(1).GetCell(0).SetText("1-3");
            table.GetRow(2).GetCell(0).SetText("4-6");
            table.GetRow(3).GetCell(0).SetText("7-10");
            table.GetRow(4).GetCell(0).SetText("10以上");
            // Data columns 2 to 5 map to table rows 1 to 4, so at least six columns are needed.
            for (int i = 0; i < count; i++)
            {
                // Empty cells, including DBNull, add nothing; every other value must parse as an
                // int.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }

            }
            // Sum of the four bands. The shares are computed against it, so each band's share
            // depends on all four columns.
            double sumSum = sumOne + sumTwo + sumThree + sumFour;

            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Rounding happens per cell, so the shares need not add up to exactly 100.00%. Sums 1,
            // 1, 1, 0 give "33.33%" three times, for a total of 99.99.
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表：病人总数
        /// <summary>
        /// 导出病人总数
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForPatNumDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph first, then the table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            // Header row plus four total-count bands.
            XWPFTable table = m_Docx.CreateTable(5, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("病人总数");
            table.GetRow(1).GetCell(0).SetText("20以下");
            table.GetRow(2).GetCell(0).SetText("21-40");
            table.GetRow(3).GetCell(0).SetText("41-50");
            table.GetRow(4).GetCell(0).SetText("50以上");
            // Data columns 2 to 5 are summed over all rows and shown in table rows 1 to 4.
            for (int i = 0; i < count; i++)
            {
                // Same empty-text guard; text such as "1.5" is not an integer and makes int.Parse
                // throw.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }

            }
            // Total over the four bands, used as the shared denominator.
            double sumSum = sumOne + sumTwo + sumThree + sumFour;

            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Each band's share is its sum / total * 100, formatted to two decimals. For example,
            // 5 of 20 gives "25.00%".
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
        }

        #endregion

        #region  表：当日上班人数
        /// <summary>
        /// 导出当日上班人数
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForWorkNumDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then a six-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            double sumFive = 0.00;
            // Header row plus five bands, with label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(6, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("当日上班人数");
            table.GetRow(1).GetCell(0).SetText("1");
            table.GetRow(2).GetCell(0).SetText("2");
            table.GetRow(3).GetCell(0).SetText("3-5");
            table.GetRow(4).GetCell(0).SetText("6-10");
            table.GetRow(5).GetCell(0).SetText("10以上");
            // Five data columns, 2 to 6, map to table rows 1 to 5, so the DataTable needs at least
            // seven columns.
            for (int i = 0; i < count; i++)
            {
                // Empty text adds nothing; a non-integer value throws from int.Parse.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
                if (dateTable.Rows[i].ItemArray[6].ToString() != "")
                {
                    sumFive += int.Parse(dateTable.Rows[i].ItemArray[6].ToString());
                }
            }
            // Total of the five bands.
            double sumSum = sumOne + sumTwo + sumThree + sumFour + sumFive;
            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(5).GetCell(1).SetText(sumFive.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Example: sums 1, 1, 2, 0, 0 give a total of 4, so the shares are 25.00%, 25.00%,
            // 50.00%, 0.00%, 0.00%.
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(5).GetCell(2).SetText((sumFive / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表：病人年龄
        /// <summary>
        /// 导出病人年龄
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForPatAgeDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then an eight-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            double sumFive = 0.00;
            double sumSix = 0.00;
            double sumSeven = 0.00;
            // Header row plus seven age bands, in label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(8, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("病人年龄");
            table.GetRow(1).GetCell(0).SetText("<1岁");
            table.GetRow(2).GetCell(0).SetText("1-14岁");
            table.GetRow(3).GetCell(0).SetText("15-40岁");
            table.GetRow(4).GetCell(0).SetText("41-60岁");
            table.GetRow(5).GetCell(0).SetText("61-70岁");
            table.GetRow(6).GetCell(0).SetText("71-80岁");
            table.GetRow(7).GetCell(0).SetText("80岁以上");
            // Data columns 2 to 8 map in order to the seven age rows, so the DataTable needs at
            // least nine columns.
            for (int i = 0; i < count; i++)
            {
                // Same skip-empty, parse-as-int rule as the other category methods.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
                if (dateTable.Rows[i].ItemArray[6].ToString() != "")
                {
                    sumFive += int.Parse(dateTable.Rows[i].ItemArray[6].ToString());
                }
                if (dateTable.Rows[i].ItemArray[7].ToString() != "")
                {
                    sumSix += int.Parse(dateTable.Rows[i].ItemArray[7].ToString());
                }
                if (dateTable.Rows[i].ItemArray[8].ToString() != "")
                {
                    sumSeven += int.Parse(dateTable.Rows[i].ItemArray[8].ToString());
                }

            }
            // Denominator over all seven age bands.
            double sumSum = sumOne + sumTwo + sumThree + sumFour + sumFive + sumSix + sumSeven;
            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(5).GetCell(1).SetText(sumFive.ToString());
            table.GetRow(6).GetCell(1).SetText(sumSix.ToString());
            table.GetRow(7).GetCell(1).SetText(sumSeven.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Each share divides by the seven-band total. For example, 7 out of 70 gives "10.00%".
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(5).GetCell(2).SetText((sumFive / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(6).GetCell(2).SetText((sumSix / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(7).GetCell(2).SetText((sumSeven / sumSum * 100).ToString("0.00") + "%");
        }

        #endregion

        #region 表：职称
        /// <summary>
        /// 导出职称
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForNurseTitleDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then a five-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            // Header row plus four title categories, in label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(5, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("职称");
            table.GetRow(1).GetCell(0).SetText("实习护士");
            table.GetRow(2).GetCell(0).SetText("护士");
            table.GetRow(3).GetCell(0).SetText("护师");
            table.GetRow(4).GetCell(0).SetText("主管护师及以上");
            // Data columns 2 to 5 are summed column-wise across all rows into the four category
            // totals, in row order 1 to 4.
            for (int i = 0; i < count; i++)
            {
                // Empty text adds nothing; a non-integer value throws from int.Parse.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }

            }
            // Total of the four categories.
            double sumSum = sumOne + sumTwo + sumThree + sumFour;
            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Share per category against that total. Sums 6, 2, 2, 0 give 60.00%, 20.00%, 20.00%,
            // 0.00%.
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
        }

        #endregion

        #region  表：护士工作年限
        /// <summary>
        /// 导出护士工作年限  
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForNurseWorkYearDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then a five-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            double sumOne = 0.00;
            double sumTwo = 0.00;
            double sumThree = 0.00;
            double sumFour = 0.00;
            // Header row plus four year bands, in label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(5, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("工作年限");
            table.GetRow(1).GetCell(0).SetText("<1年");
            table.GetRow(2).GetCell(0).SetText("1-5年");
            table.GetRow(3).GetCell(0).SetText("6-10年");
            table.GetRow(4).GetCell(0).SetText("10年以上");
            // Data columns 2 to 5 map to table rows 1 to 4.
            for (int i = 0; i < count; i++)
            {
                // Same empty-text guard and int parsing as the sibling methods.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumOne += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumTwo += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumThree += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumFour += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }

            }
            // Total of the four year bands.
            double sumSum = sumOne + sumTwo + sumThree + sumFour;
            table.GetRow(0).GetCell(1).SetText("人数");
            table.GetRow(1).GetCell(1).SetText(sumOne.ToString());
            table.GetRow(2).GetCell(1).SetText(sumTwo.ToString());
            table.GetRow(3).GetCell(1).SetText(sumThree.ToString());
            table.GetRow(4).GetCell(1).SetText(sumFour.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Shares are computed against the four-band total. For example, 3 of 12 gives
            // "25.00%".
            table.GetRow(1).GetCell(2).SetText((sumOne / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumTwo / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumThree / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumFour / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表：发生时段
        /// <summary>
        /// 导出发生时段
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForHappenTimeDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph, then a six-row table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            int count = dateTable.Rows.Count;
            // Five accumulators, sumZ through sumW. They are filled from data columns 2 to 6 in
            // that order and shown in table rows 1 to 5, matching the five time bands below.
            double sumZ = 0.00;
            double sumY = 0.00;
            double sumJ = 0.00;
            double sumD = 0.00;
            double sumW = 0.00;
            // Header row plus five time bands, in label, count and share columns.
            XWPFTable table = m_Docx.CreateTable(6, 3);
            table.Width = 5000;
            table.GetRow(0).GetCell(0).SetText("发生时段");
            table.GetRow(1).GetCell(0).SetText("8:00-11:30");
            table.GetRow(2).GetCell(0).SetText("11:30-14:30");
            table.GetRow(3).GetCell(0).SetText("14:30-17:00");
            table.GetRow(4).GetCell(0).SetText("17:00-23:00");
            table.GetRow(5).GetCell(0).SetText("23:00-8:00");
            // Needs at least seven data columns; every row's values are added into the matching
            // band.
            for (int i = 0; i < count; i++)
            {
                // Empty text adds nothing; a non-integer value throws from int.Parse.
                if (dateTable.Rows[i].ItemArray[2].ToString() != "")
                {
                    sumZ += int.Parse(dateTable.Rows[i].ItemArray[2].ToString());
                }
                if (dateTable.Rows[i].ItemArray[3].ToString() != "")
                {
                    sumY += int.Parse(dateTable.Rows[i].ItemArray[3].ToString());
                }
                if (dateTable.Rows[i].ItemArray[4].ToString() != "")
                {
                    sumJ += int.Parse(dateTable.Rows[i].ItemArray[4].ToString());
                }
                if (dateTable.Rows[i].ItemArray[5].ToString() != "")
                {
                    sumD += int.Parse(dateTable.Rows[i].ItemArray[5].ToString());
                }
                if (dateTable.Rows[i].ItemArray[6].ToString() != "")
                {
                    sumW += int.Parse(dateTable.Rows[i].ItemArray[6].ToString());
                }
            }
            // Total over the five time bands.
            double sumSum = sumZ + sumY + sumJ + sumD + sumW;
            table.GetRow(0).GetCell(1).SetText("发生例数");
            table.GetRow(1).GetCell(1).SetText(sumZ.ToString());
            table.GetRow(2).GetCell(1).SetText(sumY.ToString());
            table.GetRow(3).GetCell(1).SetText(sumJ.ToString());
            table.GetRow(4).GetCell(1).SetText(sumD.ToString());
            table.GetRow(5).GetCell(1).SetText(sumW.ToString());
            table.GetRow(0).GetCell(2).SetText("所占比例");
            // Example: sums 2, 0, 1, 1, 0 give 4, so the shares are 50.00%, 0.00%, 25.00%, 25.00%,
            // 0.00%.
            table.GetRow(1).GetCell(2).SetText((sumZ / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(2).GetCell(2).SetText((sumY / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(3).GetCell(2).SetText((sumJ / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(4).GetCell(2).SetText((sumD / sumSum * 100).ToString("0.00") + "%");
            table.GetRow(5).GetCell(2).SetText((sumW / sumSum * 100).ToString("0.00") + "%");
        }
        #endregion

        #region 表格：科室

        /// <summary>
        /// 导出科室
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForDeptDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
           
            // Title paragraph before the horizontal department table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            // These removals act on the caller's DataTable object itself, so the caller sees the
            // narrower table afterwards. DataColumnCollection.Remove throws when a name is absent,
            // so all ten columns must be present.
            dateTable.Columns.Remove("OICCOUNT");
            dateTable.Columns.Remove("MECOUNT");
            dateTable.Columns.Remove("ALCOUNT");
            dateTable.Columns.Remove("PSCOUNT");
            dateTable.Columns.Remove("OECOUNT");
            dateTable.Columns.Remove("DECOUNT");
            dateTable.Columns.Remove("SMCOUNT");
            dateTable.Columns.Remove("HICOUNT");
            dateTable.Columns.Remove("TFCOUNT"); 
            dateTable.Columns.Remove("OUTPATCOUNT");
            // DataTable expression filter: rows whose NECOUNT is null, has zero length or equals
            // '0' are selected for removal, so only departments with a count stay.
            DataRow[] drs = dateTable.Select(" NECOUNT is null or len(NECOUNT) = 0 or NECOUNT = '0'");
            // Select returns an array, so removing rows while looping over it does not change the
            // collection being enumerated. Enumerating dateTable.Rows directly while removing
            // would throw.
            foreach (var dc in drs)
            {
                dateTable.Rows.Remove(dc);
            }
            // Rows left after filtering. For example, 5 rows with 2 of them empty or zero leave 3,
            // which gives a 2 by 4 table.
            int sumCount = dateTable.Rows.Count;
            // One label column plus one column per department; if no rows remain, the table holds
            // only the two labels.
            XWPFTable tableNeracct = m_Docx.CreateTable(2, sumCount + 1);
            tableNeracct.Width = 5000;
            tableNeracct.GetRow(0).GetCell(0).SetText("科室");
            tableNeracct.GetRow(1).GetCell(0).SetText("例数");
            // Positions 1 and 2 are counted after the column removals above, so which columns they
            // hold depends on the order of the columns that remain. Values are written as their
            // raw text, with no totals or shares.
            for (var i = 0; i < sumCount; i++)
            {
                tableNeracct.GetRow(0).GetCell(i + 1).SetText(dateTable.Rows[i].ItemArray[1].ToString());
                tableNeracct.GetRow(1).GetCell(i + 1).SetText(dateTable.Rows[i].ItemArray[2].ToString());
            }
        }
        #endregion

        #region 表格：月份
        /// <summary>
        /// 导出月份
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="wordName"></param>
        /// <param name="dateTable"></param>
        private static void CreatTableForMonthDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Title paragraph before the fixed-width month table.
            XWPFParagraph p1 = m_Docx.CreateParagraph();
            XWPFRun r1 = p1.CreateRun();
            r1.SetText(wordName);
            // Two rows by thirteen columns: a label column plus one column for each of twelve
            // entries.
            XWPFTable tableNeracct = m_Docx.CreateTable(2, 13);
            tableNeracct.Width = 5000;
            tableNeracct.GetRow(0).GetCell(0).SetText("月份");
            tableNeracct.GetRow(1).GetCell(0).SetText("例数");
            // The loop is fixed at 12 and does not use the row count. Fewer than twelve rows makes
            // the Rows indexer throw after the title and table are already added, and rows beyond
            // the twelfth are ignored.
            for (var i = 0; i < 12; i++)
            {
                // Unlike the category methods, this reads columns 0 and 1 and writes their text as
                // is, with no summing or percentages.
                tableNeracct.GetRow(0).GetCell(i + 1).SetText(dateTable.Rows[i].ItemArray[0].ToString());
                tableNeracct.GetRow(1).GetCell(i + 1).SetText(dateTable.Rows[i].ItemArray[1].ToString());
            }
        }
        #endregion

        #endregion
    }
}
