/*
 * Fills an NPOI Word document with statistics tables and native charts. The table builders each
 * add a title paragraph followed by a table whose cells are read by position from a DataTable. The
 * event-type builders also compute a percentage for each row and add a merged total row. The chart
 * builders first lay the series out in an in-memory Excel sheet, then describe a DrawingML chart
 * whose formulas and cached points mirror that sheet, and attach both to a new run.
 * CreateChartName must run before any plot is added, because it replaces the chart's plot area.
 */
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.SS.UserModel;
using ICell = NPOI.SS.UserModel.ICell;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ZYBLL.ExportWord
{
    /// <summary>
    /// 报告单word生成类
    /// </summary>
    public partial class WordUtil
    {
        #region 生成月季年统计关键数据word
        /// <summary>
        /// 生成月统计关键数据word
        /// </summary>
        /// <param name="m_Docx">文档</param>
        /// <param name="wordName">标题</param>
        /// <param name="dateTable">表格数据</param>
        private static void CreatTableForYearDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // The title is written as a plain paragraph before the table, so each table appears
            // under its own heading line.
            XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
            XWPFRun xwpfrun0 = paragraph0.CreateRun();
            xwpfrun0.SetText(wordName);
            //数据行数
            int rowDatasCount = dateTable.Rows.Count;
            //添加表格
            XWPFTable table = m_Docx.CreateTable(2, 4);//2行4列
            table.Width = 5000;//设置表格宽度
            //设置表头行内容
            table.GetRow(0).GetCell(0).SetText("");
            // Header columns 1 to 3 take the first field of data rows 0, 1 and 2. The DataTable
            // must therefore hold at least three rows with two fields, and any further rows are
            // ignored.
            table.GetRow(0).GetCell(1).SetText(dateTable.Rows[0].ItemArray[0].ToString());
            table.GetRow(0).GetCell(2).SetText(dateTable.Rows[1].ItemArray[0].ToString());
            table.GetRow(0).GetCell(3).SetText(dateTable.Rows[2].ItemArray[0].ToString());
            //设置数据行内容
            table.GetRow(1).GetCell(0).SetText("数量");
            // The second table row takes the second field of the same three rows, so header and
            // value stay paired by row index: data row 0's label sits above data row 0's value.
            table.GetRow(1).GetCell(1).SetText(dateTable.Rows[0].ItemArray[1].ToString());
            table.GetRow(1).GetCell(2).SetText(dateTable.Rows[1].ItemArray[1].ToString());
            table.GetRow(1).GetCell(3).SetText(dateTable.Rows[2].ItemArray[1].ToString());
        }
        /// <summary>
        /// 生成季统计关键数据word
        /// </summary>
        /// <param name="m_Docx">文档</param>
        /// <param name="wordName">标题</param>
        /// <param name="dateTable">表格数据</param>
        private static void CreatTableForQuarterYearDate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
            XWPFRun xwpfrun0 = paragraph0.CreateRun();
            xwpfrun0.SetText(wordName);
            //数据行数
            int rowDatasCount = dateTable.Rows.Count;
            int SumCount = 0;
            //添加表格
            XWPFTable table = m_Docx.CreateTable(2, 5);//2行5列
            table.Width = 5000;//设置表格宽度
            //设置表头行内容
            table.GetRow(0).GetCell(0).SetText("");
            // The quarter headers are fixed, so the data rows are mapped purely by position: rows
            // 0 to 3 become the first through fourth quarter.
            table.GetRow(0).GetCell(1).SetText("第一季度");
            table.GetRow(0).GetCell(2).SetText("第二季度");
            table.GetRow(0).GetCell(3).SetText("第三季度");
            table.GetRow(0).GetCell(4).SetText("第四季度");
            //设置数据行内容
            table.GetRow(1).GetCell(0).SetText("2020年");
            // Only the second field of each row is read, and the first field of rows 0 to 3 is not
            // used. A DataTable with fewer than four rows fails on the missing row index.
            table.GetRow(1).GetCell(1).SetText(dateTable.Rows[0].ItemArray[1].ToString());
            table.GetRow(1).GetCell(2).SetText(dateTable.Rows[1].ItemArray[1].ToString());
            table.GetRow(1).GetCell(3).SetText(dateTable.Rows[2].ItemArray[1].ToString());
            table.GetRow(1).GetCell(4).SetText(dateTable.Rows[3].ItemArray[1].ToString());
        }
        #endregion
        #region 生成表格word
        /// <summary>
        /// 护理不良事件发生类型统计word
        /// </summary>
        /// <param name="m_Docx">文档</param>
        /// <param name="wordName">标题</param>
        /// <param name="dateTable">表格数据</param>
        private static void CreatTableForEventGrate(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
            XWPFRun xwpfrun0 = paragraph0.CreateRun();
            xwpfrun0.SetText(wordName);
            //数据行数
            int rowDatasCount = dateTable.Rows.Count;
            int SumCount = 0;
            //添加表格
            XWPFTable table = m_Docx.CreateTable((rowDatasCount + 1), 3);//数据行数加1行,3列
            table.Width = 5000;//设置表格宽度
            //设置表头行内容
            table.GetRow(0).GetCell(0).SetText("护理不良事件类型 ");
            table.GetRow(0).GetCell(1).SetText("数量 ");
            table.GetRow(0).GetCell(2).SetText("占比 ");
            // This first pass only totals field 2 of every data row. The loop starts at 2 and
            // subtracts 2, so it still visits rows 0 through rowDatasCount - 1. The total must be
            // known before any percentage is written, and int.Parse throws if a count is not an
            // integer string.
            for (int i = 2; i < rowDatasCount + 2; i++)
            {
                SumCount += int.Parse(dateTable.Rows[i - 2].ItemArray[2].ToString());
            }
            // Table row i shows data row i - 1, because row 0 is the header: the name comes from
            // field 0 and the count from field 2.
            for (int i = 1; i < rowDatasCount + 1; i++)
            {
                table.GetRow(i).GetCell(0).SetText(dateTable.Rows[i - 1].ItemArray[0].ToString());
                table.GetRow(i).GetCell(1).SetText(dateTable.Rows[i - 1].ItemArray[2].ToString() + "例");
                // The percentage is count / SumCount * 100 in double arithmetic, formatted to two
                // decimals. For counts 3 and 1 the total is 4, which gives 75.00% and 25.00%. If
                // SumCount is 0, the division does not throw; it yields a non-numeric double that
                // is formatted as text.
                table.GetRow(i).GetCell(2).SetText(((double.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString()) / SumCount) * 100).ToString("0.00") + "%");
            }
            //添加总计项
            XWPFTableRow datasRow0 = table.CreateRow();//增加一行
            // The total row is appended after the data rows, so its index is rowDatasCount + 1.
            // The extra cell is created before the merge, which spans columns 0 through 3 of that
            // row.
            XWPFTableCell cel0 = datasRow0.CreateCell();//增加一列
            table.GetRow(rowDatasCount + 1).MergeCells(0, 3);//最后一行的第0列到第3列合并(合并列)
            // After the merge, cell 0 carries the whole total; for example, a sum of 4 is written
            // as 合计:4例.
            datasRow0.GetCell(0).SetText("合计:" + SumCount + "例");//在当前行的第1列写入文档 
        }
        /// <summary>
        /// 共用word生成(从其它项目移植生成) 统计关键数据生成
        /// </summary>
        /// <param name="m_Docx">文档</param>
        /// <param name="wordName">内容</param>
        /// <param name="dateTable">表格数据</param>
        private static void CreatTable(XWPFDocument m_Docx, string wordName, DataTable dateTable)
        {
            // Builds the same table as CreatTableForEventGrate: a title paragraph, a header row, a
            // count and percentage for each data row, then a merged total row.
            XWPFParagraph paragraph0 = m_Docx.CreateParagraph();
            XWPFRun xwpfrun0 = paragraph0.CreateRun();
            xwpfrun0.SetText(wordName);
            //数据行数
            int rowDatasCount = dateTable.Rows.Count;
            int SumCount = 0;
            //添加表格
            XWPFTable table = m_Docx.CreateTable((rowDatasCount + 1), 3);//数据行数加1行,3列
            table.Width = 5000;//设置表格宽度
            //设置表头行内容
            table.GetRow(0).GetCell(0).SetText("护理不良事件类型 ");
            table.GetRow(0).GetCell(1).SetText("数量 ");
            table.GetRow(0).GetCell(2).SetText("占比 ");
            for (int i = 2; i < rowDatasCount + 2; i++)
            {
                // The sum is built before any row is filled, because every percentage below
                // divides by the full total.
                SumCount += int.Parse(dateTable.Rows[i - 2].ItemArray[2].ToString());
            }
            for (int i = 1; i < rowDatasCount + 1; i++)
            {
                table.GetRow(i).GetCell(0).SetText(dateTable.Rows[i - 1].ItemArray[0].ToString());
                table.GetRow(i).GetCell(1).SetText(dateTable.Rows[i - 1].ItemArray[2].ToString() + "例");
                table.GetRow(i).GetCell(2).SetText(((double.Parse(dateTable.Rows[i - 1].ItemArray[2].ToString()) / SumCount) * 100).ToString("0.00") + "%");
            }
            //添加总计项
            XWPFTableRow datasRow0 = table.CreateRow();//增加一行
            XWPFTableCell cel0 = datasRow0.CreateCell();//增加一列
            table.GetRow(rowDatasCount + 1).MergeCells(0, 3);//最后一行的第0列到第3列合并(合并列)
            datasRow0.GetCell(0).SetText("合计:" + SumCount + "例");//在当前行的第1列写入文档 
        }


        #endregion
        #region 饼图
        private static void CreatePie(string titleName, string countName, Dictionary<string, string> head, List<ChartData> allData, ref XWPFDocument m_Docx)
        {
            // The chart data is first laid out as a two-column sheet. Column A holds category
            // labels and column B holds values; B1 holds the series name and A1 is left empty.
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow row0 = sheet.CreateRow(0);
            ICell cell0 = row0.CreateCell(0);
            cell0 = row0.CreateCell(0);
            cell0 = row0.CreateCell(1);
            cell0.SetCellValue(countName);
            for (int i = 0; i < allData.Count; i++)
            {
                row0 = sheet.CreateRow(i + 1);
                cell0 = row0.CreateCell(0);
                // The display label is looked up in head by the item's key. A key missing from
                // head makes the dictionary indexer throw KeyNotFoundException.
                cell0.SetCellValue(head[allData[i].head]);
                cell0 = row0.CreateCell(1);
                cell0.SetCellValue(allData[i].value);
            }
            // The workbook is serialized to bytes here. The chart later receives a new workbook
            // reopened from these bytes, not the book instance itself.
            MemoryStream stream = new MemoryStream();
            book.Write(stream);
            stream.Flush();
            byte[] bytes = stream.ToArray();

            // chartSpace is the DrawingML description of the chart. Its formulas point into the
            // sheet written above, and its caches copy those cells so the chart XML carries its
            // own data.
            CT_ChartSpace chartSpace = new CT_ChartSpace();
            chartSpace.date1904 = new CT_Boolean();
            chartSpace.date1904.val = 1;
            chartSpace.lang = new CT_TextLanguageID();
            chartSpace.lang.val = "zh-CN";

            CT_Chart ctChart = chartSpace.AddNewChart();
            // These plot-area assignments are replaced by CreateChartName on the next line, which
            // creates a fresh plot area with empty pie and bar lists. The pie chart is therefore
            // added only after that call.
            ctChart.plotArea = new CT_PlotArea();
            ctChart.plotArea.pieChart = new List<CT_PieChart>();
            CreateChartName(ref ctChart, titleName);

            //创建组图
            CT_PieChart ctBarChart = new CT_PieChart();
            ctBarChart.varyColors = new CT_Boolean();
            ctBarChart.varyColors.val = 1;
            ctBarChart.ser = new List<CT_PieSer>();
            //图列名
            CT_PieSer ctBarSer = new CT_PieSer();
            ctBarSer.tx = new CT_SerTx();
            ctBarSer.tx.strRef = new CT_StrRef();
            // The series name points at B1, which holds countName, and the cache holds that same
            // text as its single point.
            ctBarSer.tx.strRef.f = "Sheet1!$B$1";//图列B1格子
            ctBarSer.tx.strRef.strCache = new CT_StrData();
            ctBarSer.tx.strRef.strCache.ptCount = new CT_UnsignedInt();
            ctBarSer.tx.strRef.strCache.ptCount.val = 1;
            CT_StrVal Barval = new CT_StrVal();
            Barval.idx = 0;
            Barval.v = countName;
            ctBarSer.tx.strRef.strCache.pt = new List<CT_StrVal>();
            ctBarSer.tx.strRef.strCache.pt.Add(Barval);
            //区域
            ctBarSer.cat = new CT_AxDataSource();
            ctBarSer.cat.strRef = new CT_StrRef();
            // The category range covers the data rows only. With 3 items it becomes
            // Sheet1!$A$2:$A$4, matching sheet rows 1 to 3 written above, and ptCount is 3.
            ctBarSer.cat.strRef.f = string.Format("Sheet1!$A$2:$A${0}", allData.Count + 1);
            ctBarSer.cat.strRef.strCache = new CT_StrData();
            ctBarSer.cat.strRef.strCache.ptCount = new CT_UnsignedInt();
            ctBarSer.cat.strRef.strCache.ptCount.val = (uint)allData.Count;
            ctBarSer.cat.strRef.strCache.pt = new List<CT_StrVal>();
            //遍历
            for (int i = 0; i < allData.Count; i++)
            {
                CT_StrVal BarvalCat = new CT_StrVal();
                BarvalCat.idx = (uint)i;
                // The cached category text is the raw key allData[i].head, while the sheet cell
                // holds the label mapped through head.
                BarvalCat.v = allData[i].head;
                ctBarSer.cat.strRef.strCache.pt.Add(BarvalCat);
            }
            //值
            ctBarSer.val = new CT_NumDataSource();
            ctBarSer.val.numRef = new CT_NumRef();
            // Values use the same row span in column B. Each cached point's idx pairs it with the
            // category at the same index.
            ctBarSer.val.numRef.f = string.Format("Sheet1!$B$2:$B${0}", allData.Count + 1);
            ctBarSer.val.numRef.numCache = new CT_NumData();
            ctBarSer.val.numRef.numCache.formatCode = "General";
            ctBarSer.val.numRef.numCache.ptCount = new CT_UnsignedInt();
            ctBarSer.val.numRef.numCache.ptCount.val = (uint)allData.Count;
            ctBarSer.val.numRef.numCache.pt = new List<CT_NumVal>();


            for (int i = 0; i < allData.Count; i++)
            {
                CT_NumVal BarvalVal = new CT_NumVal();
                BarvalVal.idx = (uint)i;
                BarvalVal.v = allData[i].value.ToString();
                ctBarSer.val.numRef.numCache.pt.Add(BarvalVal);
            }
            // PieStley sets the data-label and first-slice options once the series is attached and
            // before the chart enters the plot area.
            ctBarChart.ser.Add(ctBarSer);
            PieStley(ref ctBarChart);
            ctChart.plotArea.pieChart.Add(ctBarChart);
            ctChart.legend = new CT_Legend();
            ctChart.legend.legendPos = new CT_LegendPos();
            // The legend is placed at the top right.
            ctChart.legend.legendPos.val = ST_LegendPos.tr;
            // Only visible sheet cells are plotted.
            ctChart.plotVisOnly = new CT_Boolean();
            ctChart.plotVisOnly.val = 1;

            //创建图表。
            XWPFParagraph paragraph = m_Docx.CreateParagraph();
            XWPFRun run = paragraph.CreateRun();
            //换行
            paragraph = m_Docx.CreateParagraph();
            run = paragraph.CreateRun();
            // The run receives the reopened workbook, the chart description and two fixed size
            // values.
            run.AddChartSpace(new XSSFWorkbook(new MemoryStream(bytes)), chartSpace, 5274310, 3076575);
        }
        #endregion
        #region 创建柱状图
        private static void CreateBar(string titleName, string countName, Dictionary<string, string> head, List<ChartDatas> allDatas
            , ref XWPFDocument m_Docx)
        {
            // The sheet is a grid. Row 0 holds one series title per column starting at B, and each
            // later row holds one category, with its label in column A and one value per series.
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow row0 = sheet.CreateRow(0);
            ICell cell0 = row0.CreateCell(0);
            //遍历第一行
            for (int j = 0; j < allDatas.Count; j++)
            {
                ChartDatas tempKey = allDatas[j];
                cell0 = row0.CreateCell(j + 1);
                cell0.SetCellValue(tempKey.title);
            }
            //遍历总专业
            for (int i = 0; i < head.Count; i++)
            {
                // The rows follow head.Count, not the length of any series, so every
                // allDatas[j].datas must hold at least head.Count entries.
                row0 = sheet.CreateRow(i + 1);
                cell0 = row0.CreateCell(0);
                //遍历这个专业下各个分区数据
                string headStr = "";
                for (int j = 0; j < allDatas.Count; j++)
                {
                    ICell cellData = row0.CreateCell(j + 1);
                    cellData.SetCellValue(allDatas[j].datas[i].value);
                    // headStr ends as the key that the last series has for this row, so the label
                    // in column A comes from that series. The labels are right only when every
                    // series lists its categories in the same order.
                    headStr = allDatas[j].datas[i].head;
                }
                // When allDatas is empty, headStr stays empty and column A is left blank instead
                // of being looked up with an empty key.
                if (!headStr.Equals(""))
                    cell0.SetCellValue(head[headStr]);
            }
            MemoryStream stream = new MemoryStream();
            book.Write(stream);
            stream.Flush();
            byte[] bytes = stream.ToArray();
            //创建图表表。
            CT_ChartSpace chartSpace = new CT_ChartSpace();
            chartSpace = new CT_ChartSpace();
            chartSpace.date1904 = new CT_Boolean();
            chartSpace.date1904.val = 1;
            chartSpace.lang = new CT_TextLanguageID();
            chartSpace.lang.val = "zh-CN";

            CT_Chart ctChart = chartSpace.AddNewChart();
            // CreateChartName must run before barChart.Add below, because it creates the barChart
            // list that the Add call uses.
            CreateChartName(ref ctChart, titleName);

            //创建组图
            CT_BarChart ctBarChart = new CT_BarChart();
            //开启图的上方显示
            ctBarChart.barDir = new CT_BarDir();
            // The bars are vertical columns, with the series placed side by side within each
            // category.
            ctBarChart.barDir.val = ST_BarDir.col;
            ctBarChart.grouping = new CT_BarGrouping();
            ctBarChart.grouping.val = ST_BarGrouping.clustered;
            ctBarChart.ser = new List<CT_BarSer>();

            //遍历添加。
            for (int i = 0; i < allDatas.Count; i++)
            {
                CT_BarSer ctBarSer = new CT_BarSer();
                ctBarSer.idx = new CT_UnsignedInt();
                // idx and order both equal the series position, which gives each series a unique
                // id and draws the series in list order.
                ctBarSer.idx.val = (uint)i;
                ctBarSer.order = new CT_UnsignedInt();
                //设置位置
                ctBarSer.order.val = (uint)i;
                //设置图列名
                ctBarSer.tx = new CT_SerTx();
                ctBarSer.tx.strRef = new CT_StrRef();
                ctBarSer.tx.strRef.f = "Sheet1!$B$1";
                ctBarSer.tx.strRef.strCache = new CT_StrData();
                ctBarSer.tx.strRef.strCache.ptCount = new CT_UnsignedInt();
                ctBarSer.tx.strRef.strCache.ptCount.val = 1;
                ctBarSer.tx.strRef.strCache.pt = new List<CT_StrVal>();
                CT_StrVal Barval = new CT_StrVal();
                Barval.idx = 0;
                // The cached series name is the series' own title, stored as one point per series.
                Barval.v = allDatas[i].title;

                ctBarSer.tx.strRef.strCache.pt.Add(Barval);

                ctBarSer.invertIfNegative = new CT_Boolean();
                ctBarSer.invertIfNegative.val = 0;
                //给图添加分类轴标签数据
                ctBarSer.cat = new CT_AxDataSource();
                ctBarSer.cat.strRef = new CT_StrRef();
                // The categories span A2 to A(head.Count + 1); for example, 4 categories give
                // Sheet1!$A$2:$A$5.
                ctBarSer.cat.strRef.f = string.Format("Sheet1!$A$2:$A${0}", head.Count + 1);
                ctBarSer.cat.strRef.strCache = new CT_StrData();
                ctBarSer.cat.strRef.strCache.ptCount = new CT_UnsignedInt();
                ctBarSer.cat.strRef.strCache.ptCount.val = (uint)head.Count;
                ctBarSer.cat.strRef.strCache.pt = new List<CT_StrVal>();
                //遍历cat数据
                for (int j = 0; j < head.Count; j++)
                {
                    CT_StrVal BarvalCat = new CT_StrVal();
                    BarvalCat.idx = (uint)j;
                    // The category cache again stores raw keys, taken from the current series.
                    BarvalCat.v = allDatas[i].datas[j].head;
                    ctBarSer.cat.strRef.strCache.pt.Add(BarvalCat);
                }

                //给图设置值
                ctBarSer.val = new CT_NumDataSource();
                ctBarSer.val.numRef = new CT_NumRef();
                // The format call fills in column B and the last row, for example Sheet1!$B$2:$B$5
                // for 4 categories. The cached points hold this series' own values.
                ctBarSer.val.numRef.f = string.Format("Sheet1!${0}$2:${0}${1}", "B", head.Count + 1);
                ctBarSer.val.numRef.numCache = new CT_NumData();
                ctBarSer.val.numRef.numCache.formatCode = "General";
                ctBarSer.val.numRef.numCache.ptCount = new CT_UnsignedInt();
                ctBarSer.val.numRef.numCache.ptCount.val = (uint)head.Count;
                ctBarSer.val.numRef.numCache.pt = new List<CT_NumVal>();
                //遍历val数据
                for (int j = 0; j < head.Count; j++)
                {
                    CT_NumVal BarvalVal = new CT_NumVal();
                    BarvalVal.idx = (uint)j;
                    BarvalVal.v = allDatas[i].datas[j].value.ToString();
                    ctBarSer.val.numRef.numCache.pt.Add(BarvalVal);
                }
                ctBarChart.ser.Add(ctBarSer);
            }
            // BarSetly runs once, after every series has been added to the bar chart.
            BarSetly(ref ctBarChart);
            ctChart.plotArea.barChart.Add(ctBarChart);
            // The category axis and the value axis reference each other: catAx's crossAx equals
            // valAx's axId, and valAx's crossAx equals catAx's axId. Changing one id requires
            // changing its partner.
            ctChart.plotArea.catAx = new List<CT_CatAx>();
            CT_CatAx ctCatAx1 = new CT_CatAx();
            ctCatAx1.axId = new CT_UnsignedInt();
            ctCatAx1.axId.val = 57733120;
            ctCatAx1.scaling = new CT_Scaling();
            ctCatAx1.scaling.orientation = new CT_Orientation();
            ctCatAx1.scaling.orientation.val = ST_Orientation.minMax;
            ctCatAx1.delete = new CT_Boolean();
            ctCatAx1.delete.val = 0;
            ctCatAx1.axPos = new CT_AxPos();
            // The category axis sits at the bottom, with no tick marks and with labels next to the
            // axis.
            ctCatAx1.axPos.val = ST_AxPos.b;
            ctCatAx1.majorTickMark = new CT_TickMark();
            ctCatAx1.majorTickMark.val = ST_TickMark.none;
            ctCatAx1.minorTickMark = new CT_TickMark();
            ctCatAx1.minorTickMark.val = ST_TickMark.none;
            ctCatAx1.tickLblPos = new CT_TickLblPos();
            ctCatAx1.tickLblPos.val = ST_TickLblPos.nextTo;
            ctCatAx1.crossAx = new CT_UnsignedInt();
            ctCatAx1.crossAx.val = 57734656;
            ctCatAx1.crosses = new CT_Crosses();
            ctCatAx1.crosses.val = ST_Crosses.autoZero;
            ctCatAx1.auto = new CT_Boolean();
            ctCatAx1.auto.val = 0;
            ctCatAx1.lblAlgn = new CT_LblAlgn();
            ctCatAx1.lblAlgn.val = ST_LblAlgn.ctr;
            ctCatAx1.lblOffset = new CT_LblOffset();
            ctCatAx1.lblOffset.val = 100;
            ctCatAx1.noMultiLvlLbl = new CT_Boolean();
            ctCatAx1.noMultiLvlLbl.val = 100;
            ctChart.plotArea.catAx.Add(ctCatAx1);
            ctChart.plotArea.valAx = new List<CT_ValAx>();
            CT_ValAx valAx = new CT_ValAx();
            valAx.axId = new CT_UnsignedInt();
            valAx.axId.val = 57734656;
            valAx.scaling = new CT_Scaling();
            valAx.scaling.orientation = new CT_Orientation();
            valAx.scaling.orientation.val = ST_Orientation.minMax;
            valAx.delete = new CT_Boolean();
            // delete = 1 hides the value axis, so only the category axis is displayed.
            valAx.delete.val = 1;
            valAx.axPos = new CT_AxPos();
            valAx.axPos.val = ST_AxPos.l;
            valAx.numFmt = new CT_NumFmt();
            valAx.numFmt.formatCode = "General";
            valAx.numFmt.sourceLinked = true;
            valAx.majorTickMark = new CT_TickMark();
            valAx.majorTickMark.val = ST_TickMark.none;
            valAx.minorTickMark = new CT_TickMark();
            valAx.minorTickMark.val = ST_TickMark.none;
            valAx.tickLblPos = new CT_TickLblPos();
            valAx.tickLblPos.val = ST_TickLblPos.nextTo;
            valAx.crossAx = new CT_UnsignedInt();
            valAx.crossAx.val = 57733120;
            valAx.crosses = new CT_Crosses();
            valAx.crosses.val = ST_Crosses.autoZero;
            valAx.crossBetween = new CT_CrossBetween();
            valAx.crossBetween.val = ST_CrossBetween.between;
            ctChart.plotArea.valAx.Add(valAx);
            ctChart.legend = new CT_Legend();//生成图表的图例
            ctChart.legend.legendPos = new CT_LegendPos();
            // The legend runs across the top and does not overlay the plot.
            ctChart.legend.legendPos.val = ST_LegendPos.t;
            ctChart.legend.overlay = new CT_Boolean();
            ctChart.legend.overlay.val = 0;
            ctChart.plotVisOnly = new CT_Boolean();
            ctChart.plotVisOnly.val = 1;
            ctChart.dispBlanksAs = new CT_DispBlanksAs();
            // Blank cells are shown as gaps rather than as zero bars.
            ctChart.dispBlanksAs.val = ST_DispBlanksAs.gap;
            ctChart.showDLblsOverMax = new CT_Boolean();
            ctChart.showDLblsOverMax.val = 0;
            //创建图表。
            XWPFParagraph paragraph = m_Docx.CreateParagraph();
            XWPFRun run = paragraph.CreateRun();
            run.AddChartSpace(new XSSFWorkbook(new MemoryStream(bytes)), chartSpace, 5274310, 3076575);
        }
        #endregion
        #region 设置标题
        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="m_chart"></param>
        /// <param name="titleName"></param>
        private static void CreateChartName(ref CT_Chart m_chart, string titleName)
        {
            // Builds a rich-text title with one paragraph holding a single run of titleName,
            // tagged zh-CN with en-US as the alternate language.
            m_chart.title = new CT_Title();
            m_chart.title.tx = new CT_Tx();
            m_chart.title.tx.rich = new NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody();
            m_chart.title.tx.rich.AddNewBodyPr();
            m_chart.title.tx.rich.AddNewLstStyle();
            m_chart.title.tx.rich.p = new List<CT_TextParagraph>();
            CT_TextParagraph textParagraph = new CT_TextParagraph();
            textParagraph.AddNewPPr().defRPr = new CT_TextCharacterProperties();
            CT_RegularTextRun regularTextRun = textParagraph.AddNewR();
            regularTextRun.rPr = new CT_TextCharacterProperties();
            regularTextRun.rPr.lang = "zh-CN";
            regularTextRun.rPr.altLang = "en-US";
            regularTextRun.t = titleName;
            m_chart.title.tx.rich.p.Add(textParagraph);
            // overlay = 0 keeps the title outside the plot, and autoTitleDeleted = 0 keeps the
            // title shown.
            m_chart.title.overlay = new CT_Boolean();
            m_chart.title.overlay.val = 0;
            m_chart.autoTitleDeleted = new CT_Boolean();
            m_chart.autoTitleDeleted.val = 0;
            // Side effect: the plot area is replaced with a fresh one holding empty pie and bar
            // lists, which discards any plot content set earlier. Callers must add their charts
            // only after this call.
            m_chart.plotArea = new CT_PlotArea();
            m_chart.plotArea.pieChart = new List<CT_PieChart>();
            m_chart.plotArea.barChart = new List<CT_BarChart>();
        }
        #endregion
        #region  设置样式
        /// <summary>
        /// 设置样式
        /// </summary>
        /// <param name="m_piechart"></param>
        private static void PieStley(ref CT_PieChart m_piechart)
        {
            // Each slice's data label shows only its percentage, with leader lines. The legend
            // key, value, category name, series name and bubble size are all switched off.
            m_piechart.dLbls = new CT_DLbls();
            m_piechart.dLbls.showLegendKey = new CT_Boolean();
            m_piechart.dLbls.showLegendKey.val = 0;
            m_piechart.dLbls.showVal = new CT_Boolean();
            m_piechart.dLbls.showVal.val = 0;
            m_piechart.dLbls.showCatName = new CT_Boolean();
            m_piechart.dLbls.showCatName.val = 0;
            m_piechart.dLbls.showSerName = new CT_Boolean();
            m_piechart.dLbls.showSerName.val = 0;
            m_piechart.dLbls.showPercent = new CT_Boolean();
            m_piechart.dLbls.showPercent.val = 1;
            m_piechart.dLbls.showBubbleSize = new CT_Boolean();
            m_piechart.dLbls.showBubbleSize.val = 0;
            m_piechart.dLbls.showLeaderLines = new CT_Boolean();
            m_piechart.dLbls.showLeaderLines.val = 1;
            // The first slice starts at angle 0.
            m_piechart.firstSliceAng = new CT_FirstSliceAng();
            m_piechart.firstSliceAng.val = 0;
        }
        #endregion
    }
}
