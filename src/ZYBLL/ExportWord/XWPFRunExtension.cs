/*
 * Inserts charts into a Word document built with NPOI by writing the package parts directly.
 * AddChartSpace embeds the chart's data workbook as one part and writes the chart XML as another
 * part linked to that workbook. It then relates the chart to the main document part and places an
 * inline drawing in the run that points at the chart. ChartXml re-serialises the chart, reorders
 * the children of pie and bar charts, and adds missing series indexes. Chart numbers come from the
 * count of chart parts already in the package, so each call must finish before the next one
 * starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using NPOI.OpenXml4Net.OPC;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;

namespace ZYBLL.ExportWord
{
    /// <summary>
    /// WordUtil 用到的 XWPFRun 方法：加粗、在文字处插入图表
    /// </summary>
    public static class XWPFRunExtension
    {
        private const string ChartContentType = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";
        private const string ChartRelationType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
        private const string PackageRelationType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package";
        private const string ChartNamespace = "http://schemas.openxmlformats.org/drawingml/2006/chart";
        private const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        /// <summary>
        /// Child elements are sorted into this order. Any element not listed gets -1 from
        /// Array.IndexOf and moves to the front, and it keeps its relative order because OrderBy is
        /// stable.
        /// </summary>
        private static readonly string[] PieChartOrder = { "varyColors", "ser", "dLbls", "firstSliceAng", "extLst" };
        private static readonly string[] BarChartOrder = { "barDir", "grouping", "varyColors", "ser", "dLbls", "gapWidth", "overlap", "serLines", "axId", "extLst" };

        /// <summary>
        /// 设置是否加粗
        /// </summary>
        public static void SetBold(this XWPFRun run, bool value)
        {
            run.IsBold = value;
        }

        /// <summary>
        /// 插入图表：图表存为 word/charts/chartN.xml，图表数据的工作簿嵌入为 word/embeddings/Microsoft_Excel_SheetN.xlsx
        /// </summary>
        /// <param name="run">插入图表的文字</param>
        /// <param name="workbook">图表数据</param>
        /// <param name="chartSpace">图表</param>
        /// <param name="width">宽（EMU）</param>
        /// <param name="height">高（EMU）</param>
        public static void AddChartSpace(this XWPFRun run, XSSFWorkbook workbook, CT_ChartSpace chartSpace, int width, int height)
        {
            XWPFDocument document = run.Document;
            OPCPackage package = document.Package;
            // With two chart parts already present, number is 3, which gives chart3.xml,
            // Microsoft_Excel_Sheet3.xlsx, docPr id 3 and the name "Chart 3".
            int number = package.GetPartsByContentType(ChartContentType).Count + 1;

            //图表数据
            PackagePartName workbookName = PackagingUriHelper.CreatePartName("/word/embeddings/Microsoft_Excel_Sheet" + number + ".xlsx");
            PackagePart workbookPart = package.CreatePart(workbookName, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            MemoryStream workbookStream = new MemoryStream();
            // ToArray still returns the written bytes even if Write has closed the memory stream,
            // and the complete xlsx is then copied in one write.
            workbook.Write(workbookStream);
            byte[] workbookData = workbookStream.ToArray();
            using (Stream stream = workbookPart.GetOutputStream())
            {
                stream.Write(workbookData, 0, workbookData.Length);
            }

            //图表
            PackagePartName chartName = PackagingUriHelper.CreatePartName("/word/charts/chart" + number + ".xml");
            PackagePart chartPart = package.CreatePart(chartName, ChartContentType);
            chartSpace.externalData = new CT_ExternalData();
            // The chart part gets a relationship to the embedded workbook, and externalData stores
            // that relationship's id so the chart can find its data.
            chartSpace.externalData.id = chartPart.AddRelationship(workbookName, TargetMode.Internal, PackageRelationType).Id;
            //NPOI 2.5 以前写图表时文字原样写出，先转义
            if (typeof(ChartSpaceDocument).Assembly.GetName().Version < new Version(2, 5))
            {
                EscapeChartText(chartSpace.chart);
            }
            using (Stream stream = chartPart.GetOutputStream())
            {
                // DisableFormatting writes the chart XML without indentation or added whitespace.
                ChartXml(chartSpace).Save(stream, SaveOptions.DisableFormatting);
            }
            // This relationship from the main document part to the chart gives the r:id that the
            // inline drawing refers to below.
            string chartId = document.GetPackagePart().AddRelationship(chartName, TargetMode.Internal, ChartRelationType).Id;

            //文字中的图表位置
            CT_Inline inline = run.GetCTR().AddNewDrawing().AddNewInline();
            // Setting all four dist values to zero leaves no extra spacing between the inline
            // chart and the surrounding text.
            inline.distT = 0;
            inline.distB = 0;
            inline.distL = 0;
            inline.distR = 0;
            // The full names select the WordProcessing versions of these types, because the
            // imported Dml namespace has types with the same names.
            NPOI.OpenXmlFormats.Dml.WordProcessing.CT_PositiveSize2D extent = inline.AddNewExtent();
            // Sizes are in EMUs, at 914400 per inch, so a width of 5486400 and a height of 3200400
            // make a 6 by 3.5 inch chart.
            extent.cx = width;
            extent.cy = height;
            NPOI.OpenXmlFormats.Dml.WordProcessing.CT_NonVisualDrawingProps docPr = inline.AddNewDocPr();
            docPr.id = (uint)number;
            docPr.name = "Chart " + number;
            inline.graphic = new CT_GraphicalObject();
            CT_GraphicalObjectData graphicData = inline.graphic.AddNewGraphicData();
            graphicData.uri = ChartNamespace;
            // The c:chart element is passed as text with its own namespace declarations. Its r:id
            // is the document-to-chart relationship id, which links the drawing to the chart part.
            graphicData.AddChartElement(string.Format("<c:chart xmlns:c=\"{1}\" xmlns:r=\"{2}\" r:id=\"{0}\"/>", chartId, ChartNamespace, RelationshipNamespace));
        }

        /// <summary>
        /// 图表的 XML：饼图、柱状图的子元素按架构的次序排列（NPOI 把数据标签、间距等写在系列之前），系列没有序号的补上
        /// </summary>
        private static XDocument ChartXml(CT_ChartSpace chartSpace)
        {
            MemoryStream stream = new MemoryStream();
            // The chart is saved through NPOI and then reloaded as an XDocument so its elements
            // can be moved with LINQ to XML. The new MemoryStream built from ToArray is read from
            // position 0.
            new ChartSpaceDocument(chartSpace).Save(stream);
            XDocument chart = XDocument.Load(new MemoryStream(stream.ToArray()));
            XNamespace c = ChartNamespace;
            // ToList takes a snapshot of the elements before ReplaceNodes changes the tree beneath
            // them.
            foreach (XElement element in chart.Descendants(c + "pieChart").Concat(chart.Descendants(c + "barChart")).ToList())
            {
                string[] order = element.Name.LocalName == "pieChart" ? PieChartOrder : BarChartOrder;
                // For example, if a pie chart is serialised as varyColors, dLbls, ser, the sort
                // produces varyColors, ser, dLbls.
                element.ReplaceNodes(element.Elements().OrderBy(e => Array.IndexOf(order, e.Name.LocalName)).ToList());
                //系列须有序号
                int index = 0;
                // index counts every series in order, including those that already have idx, so an
                // added idx matches the series' position. For example, with three series where
                // only the first has idx, the other two get idx and order 1 and 2.
                foreach (XElement ser in element.Elements(c + "ser"))
                {
                    if (ser.Element(c + "idx") == null)
                    {
                        // idx and order are inserted first, because the schema places them at the
                        // start of a series.
                        ser.AddFirst(new XElement(c + "idx", new XAttribute("val", index)), new XElement(c + "order", new XAttribute("val", index)));
                    }
                    index++;
                }
            }
            return chart;
        }

        /// <summary>
        /// 转义图表标题、系列名和分类名中的 XML 特殊字符
        /// </summary>
        private static void EscapeChartText(CT_Chart chart)
        {
            // Only the title runs, series names and category names are escaped. Other text in the
            // chart is left as it is.
            foreach (CT_TextParagraph paragraph in chart.title.tx.rich.p)
            {
                foreach (CT_RegularTextRun textRun in paragraph.r)
                {
                    // SecurityElement.Escape replaces <, >, ", ' and & with entity references, so
                    // "A&B" becomes "A&amp;B", and a null value stays null.
                    textRun.t = SecurityElement.Escape(textRun.t);
                }
            }
            // The string caches of both pie and bar series are collected first, so that a single
            // loop escapes every cached point.
            List<CT_StrData> texts = new List<CT_StrData>();
            foreach (CT_PieChart pieChart in chart.plotArea.pieChart)
            {
                foreach (CT_PieSer ser in pieChart.ser)
                {
                    texts.Add(ser.tx.strRef.strCache);
                    texts.Add(ser.cat.strRef.strCache);
                }
            }
            foreach (CT_BarChart barChart in chart.plotArea.barChart)
            {
                foreach (CT_BarSer ser in barChart.ser)
                {
                    texts.Add(ser.tx.strRef.strCache);
                    texts.Add(ser.cat.strRef.strCache);
                }
            }
            foreach (CT_StrData strData in texts)
            {
                foreach (CT_StrVal val in strData.pt)
                {
                    val.v = SecurityElement.Escape(val.v);
                }
            }
        }
    }
}
