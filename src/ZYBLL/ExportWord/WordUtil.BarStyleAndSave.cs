/*
 * Holds small containers for chart data and two helpers used when exporting to Word. One helper
 * fills a bar chart's data-label, spacing and axis settings in place. The other writes a memory
 * stream's contents to a file on disk.
 */
using System.Collections.Generic;
using System.IO;
using NPOI.OpenXmlFormats.Dml.Chart;

namespace ZYBLL.ExportWord
{
    public partial class WordUtil
    {
        /// <summary>
        /// One bar: the category text in head and its numeric value.
        /// </summary>
        private class ChartData
        {
            public string head;
            public double value;
        }

        /// <summary>
        /// A titled series of ChartData points; the list starts empty rather than null, so callers
        /// can Add to it at once.
        /// </summary>
        private class ChartDatas
        {
            public string title;
            public List<ChartData> datas = new List<ChartData>();
        }



        /// <summary>
        /// Sets every label flag explicitly so each bar prints only its value; legend key,
        /// category, series name, percent, bubble size and leader lines are all switched off.
        /// </summary>
        private static void BarSetly(ref CT_BarChart m_barchart)
        {

            //显示条形上的文字
            m_barchart.dLbls = new CT_DLbls();
            m_barchart.dLbls.showLegendKey = new CT_Boolean();
            m_barchart.dLbls.showLegendKey.val = 0;

            m_barchart.dLbls.showVal = new CT_Boolean();
            m_barchart.dLbls.showVal.val = 1;

            m_barchart.dLbls.showCatName = new CT_Boolean();
            m_barchart.dLbls.showCatName.val = 0;

            m_barchart.dLbls.showSerName = new CT_Boolean();
            m_barchart.dLbls.showSerName.val = 0;

            m_barchart.dLbls.showPercent = new CT_Boolean();
            m_barchart.dLbls.showPercent.val = 0;

            m_barchart.dLbls.showBubbleSize = new CT_Boolean();
            m_barchart.dLbls.showBubbleSize.val = 0;

            m_barchart.dLbls.showLeaderLines = new CT_Boolean();
            m_barchart.dLbls.showLeaderLines.val = 0;

            //条形图宽度
            m_barchart.gapWidth = new CT_GapAmount();
            // In the DrawingML chart schema gapWidth is a percentage of the bar width (0 to 500),
            // so 150 leaves a gap one and a half bars wide between categories.
            m_barchart.gapWidth.val = (ushort)150;
            //重叠比例
            m_barchart.overlap = new CT_Overlap();
            // A negative overlap (range -100 to 100) spaces bars of different series apart within
            // a category instead of overlapping them.
            m_barchart.overlap.val = (sbyte)-25;

            //轴
            m_barchart.axId = new List<CT_UnsignedInt>();
            // The chart schema links a bar chart to its axes by ID, so these two IDs must match
            // axis elements in the same plot area, or the bars have no axes to bind to.
            CT_UnsignedInt m_uint = new CT_UnsignedInt();
            m_uint.val = (uint)57733120;
            m_barchart.axId.Add(m_uint);
            m_uint = new CT_UnsignedInt();
            m_uint.val = (uint)57734656;
            m_barchart.axId.Add(m_uint);
        }

        private static void SaveToFile(MemoryStream ms, string fileName)
        {
            // Backslashes are turned into the platform separator so a Windows-style path also
            // works elsewhere; FileMode.Create overwrites any existing file.
            using (FileStream fs = new FileStream(fileName.Replace('\\', Path.DirectorySeparatorChar), FileMode.Create, FileAccess.Write))
            {
                // ToArray copies the stream's whole content regardless of its Position, so the
                // caller need not rewind the stream first.
                byte[] data = ms.ToArray();
                fs.Write(data, 0, data.Length);
                fs.Flush();
                data = null;
            }
        }
    }
}
