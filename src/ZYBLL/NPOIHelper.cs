/*
 * Builds an .xls workbook from a DataTable with NPOI and sends it to the current HTTP response as
 * a download. GetPrintColumns turns a comma-separated column spec into a SortedList whose sorted
 * keys fix each output column's position. ModifyDataTableForPrintColumns then renames matching
 * table columns to those keys and drops the rest, which changes the caller's own table. One export
 * path writes a single header row and maps coded values to labels by header text. The other is
 * driven by a string array, can add merged multi-row headers through SetHeadColumns, and writes
 * values as they are.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ZYBLL
{
	public class NPOIHelper
	{
		/// <summary>
		/// Header cells get a bold, centred, thin-bordered style; all data cells share one
		/// text-format ("@") style, so values are stored as text rather than numbers.
		/// </summary>
		private static MemoryStream ExportDataTableToExcel(DataTable sourceTable, SortedList listColumnsName, string sheetName)
		{
			var workbook = new HSSFWorkbook();
			DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
			dsi.Company = "示例软件";
			workbook.DocumentSummaryInformation = dsi;
			ICellStyle HeadercellStyle = workbook.CreateCellStyle();
			HeadercellStyle.BorderBottom = BorderStyle.Thin;
			HeadercellStyle.BorderLeft = BorderStyle.Thin;
			HeadercellStyle.BorderRight = BorderStyle.Thin;
			HeadercellStyle.BorderTop = BorderStyle.Thin;
			HeadercellStyle.IsLocked = true;
			HeadercellStyle.Alignment = HorizontalAlignment.Center;
			HeadercellStyle.VerticalAlignment = VerticalAlignment.Top;
			IFont font = workbook.CreateFont();
			font.Boldweight = 700;
			font.FontName = "宋体";
			font.FontHeightInPoints = 10;
			HeadercellStyle.SetFont(font);
			ICellStyle cellStyle = workbook.CreateCellStyle();
			cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("@");
			cellStyle.BorderBottom = BorderStyle.Thin;
			cellStyle.BorderLeft = BorderStyle.Thin;
			cellStyle.BorderRight = BorderStyle.Thin;
			cellStyle.BorderTop = BorderStyle.Thin;
			cellStyle.Alignment = HorizontalAlignment.Left;
			cellStyle.VerticalAlignment = VerticalAlignment.Top;
			var font0 = workbook.CreateFont();
			font0.Boldweight = 400;
			cellStyle.SetFont(font0);

			var ms = new MemoryStream();
			ISheet sheet = workbook.CreateSheet(sheetName);
			// Must run before the header loop: the loops find each column's position by its new
			// key name, which exists only after renaming.
			sourceTable = ModifyDataTableForPrintColumns(sourceTable, listColumnsName);
			IRow headerRow = sheet.CreateRow(0);
			foreach (DataColumn column in sourceTable.Columns)
			{
				// The cell position is the key's rank in the sorted list, not the table's column
				// order; with spec "姓名/NAME,性别/SEX" the key "11/性别" gets index 1 and its header
				// text is "性别", the part after the first slash. A configured column missing from
				// the table still holds its index, leaving an empty column.
				ICell cell = headerRow.CreateCell(listColumnsName.IndexOfKey(column.ColumnName));
				//根据excelColumns配置来输出列名
				cell.SetCellValue(column.ColumnName.Split('/')[1]);
				headerRow.GetCell(listColumnsName.IndexOfKey(column.ColumnName)).CellStyle = HeadercellStyle;

				// Widths are in 1/256 of a character: a 4-byte header gets (4+2)*256 = 1536, six
				// characters. Bytes under Encoding.Default are counted, so multi-byte characters
				// widen the column more than single-byte ones.
				int len2 = Encoding.Default.GetBytes(column.ColumnName.Split('/')[1]).Length;
				sheet.SetColumnWidth(headerRow.GetCell(listColumnsName.IndexOfKey(column.ColumnName)).ColumnIndex, (len2 + 2) * 256);
			}

			int rowIndex = 1;
			foreach (DataRow row in sourceTable.Rows)
			{
				IRow dataRow = sheet.CreateRow(rowIndex);
				foreach (DataColumn column in sourceTable.Columns)
				{
					int listColumnsNameIndex = listColumnsName.IndexOfKey(column.ColumnName);
					ICell cell = dataRow.CreateCell(listColumnsNameIndex);
					cell.CellStyle = cellStyle;
					// Every data cell shares cellStyle, so this sets wrapping on that one shared
					// style rather than per cell.
					cell.CellStyle.WrapText = true;

					int len1 = Encoding.Default.GetBytes(row[column].ToString()).Length;
					// A value longer than the current width widens the column to its byte length,
					// capped at 80 characters once it exceeds 100 bytes (120 bytes gives 80*256).
					// A value that fits and has at least 15 bytes sets the width to its own
					// length, so a 20-byte value in a 30-wide column narrows it to 20. Shorter
					// values leave the width as is.
					if (len1 > sheet.GetColumnWidth(listColumnsNameIndex) / 256)
					{
						sheet.SetColumnWidth(listColumnsNameIndex, (len1 > 100 ? 80 : len1) * 256);
					}
					else
					{
						if (len1 < 15)
						{
							sheet.SetColumnWidth(listColumnsNameIndex, sheet.GetColumnWidth(listColumnsNameIndex));
						}
						else
						{
							sheet.SetColumnWidth(listColumnsNameIndex, len1 * 256);
						}
					}
					// The header text picks the code-to-label mapping; codes are compared as exact
					// strings, and only processing status is trimmed first. Unknown codes become a
					// fixed label for reporter title, first/return visit, review status, outcome
					// and print status, or stay as the raw value for sex, inpatient status,
					// processing status and time slot.
					switch (column.ColumnName.Split('/')[1])
					{
						case "报告人职称":
							if (row[column].ToString() == "1")
							{
								cell.SetCellValue("医生");
							}
							else if (row[column].ToString() == "2")
							{
								cell.SetCellValue("护士");
							}
							else
							{
								cell.SetCellValue("其他");
							}
							break;
						case "初\\复诊":
							cell.SetCellValue(row[column].ToString() == "0" ? "初诊" : "复诊");
							break;
						case "审核状态":
							switch (row[column].ToString())
							{
								case "1":
									cell.SetCellValue("通过");
									break;
								case "2":
									cell.SetCellValue("未通过");
									break;
								case "3":
									cell.SetCellValue("修改后待审核");
									break;
								case "4":
									cell.SetCellValue("关闭");
									break;
								default:
									cell.SetCellValue("未审核");
									break;
							}
							break;
						case "性别":
							switch (row[column].ToString())
							{
								case "1":
									cell.SetCellValue("男");
									break;
								case "2":
									cell.SetCellValue("女");
									break;
								default:
									cell.SetCellValue(row[column].ToString());
									break;
							}
							break;
						case "患者住院状态":
							if (row[column].ToString() == "1")
							{
								cell.SetCellValue("在院");
							}
							else
							{
								cell.SetCellValue(row[column].ToString() == "2" ? "出院" : row[column].ToString());
							}
							break;
						case "转归":
							switch (row[column].ToString())
							{
								case "1":
									cell.SetCellValue("治愈");
									break;
								case "2":
									cell.SetCellValue("好转");
									break;
								case "3":
									cell.SetCellValue("未愈");
									break;
								case "4":
									cell.SetCellValue("死亡");
									break;
								default:
									cell.SetCellValue("其他");
									break;
							}
							break;
						// A zero outpatient or inpatient number is written as an empty cell.
						case "门诊号":
						case "住院号":
							cell.SetCellValue(row[column].ToString() == "0" ? "" : row[column].ToString());
							break;
						case "是否打印":
							cell.SetCellValue(row[column].ToString() == "已打印" ? "已打印" : "未打印");
							break;
						case "处理状态":
							var result = row[column].ToString().Trim();
							switch (result)
							{
								case "10":
									cell.SetCellValue("暂存未提交");
									break;
								case "0":
									cell.SetCellValue("拟制");
									break;
								case "1":
									cell.SetCellValue("补充拟制");
									break;
								case "2":
									cell.SetCellValue("初审");
									break;
								case "3":
									cell.SetCellValue("通过并完成");
									break;
								case "4":
									cell.SetCellValue("处理中");
									break;
								case "41":
									cell.SetCellValue("修改后待处理");
									break;
								case "42":
									cell.SetCellValue("责任科室处理");
									break;
								case "5":
									cell.SetCellValue("复审");
									break;
								case "6":
									cell.SetCellValue("完成");
									break;
								case "20":
									cell.SetCellValue("拟制");
									break;
								case "21":
									cell.SetCellValue("补充拟制");
									break;
								case "22":
									cell.SetCellValue("审核");
									break;
								case "23":
									cell.SetCellValue("退回修改");
									break;
								case "30":
									cell.SetCellValue("非不良事件");
									break;
								case "43":
									cell.SetCellValue("临床科主任审核");
									break;
								case "44":
									cell.SetCellValue("补充拟制");
									break;
								default:
									cell.SetCellValue(row[column].ToString());
									break;
							}
							break;
						case "发生时段":
							if (row[column].ToString() == "0")
							{
								cell.SetCellValue("08:00-11:30");
							}
							else
							{
								if (row[column].ToString() == "1")
								{
									cell.SetCellValue("11:30-14:30");
								}
								else if (row[column].ToString() == "2")
								{
									cell.SetCellValue("14:30-17:00");
								}
								else if (row[column].ToString() == "3")
								{
									cell.SetCellValue("17:00-23:00");
								}
								else if (row[column].ToString() == "4")
								{
									cell.SetCellValue("23:00-08:00");
								}
								else
								{
									cell.SetCellValue(row[column].ToString());
								}
							}
							break;
						default:
							cell.SetCellValue(row[column].ToString());
							break;
					}
				}
				rowIndex++;
			}

			workbook.Write(ms);
			ms.Flush();
			// Rewound so a caller reading the returned stream starts at its first byte.
			ms.Position = 0;

			sheet = null;
			headerRow = null;
			workbook = null;

			return ms;
		}

		private static MemoryStream ExportDataTableToExcel(DataTable sourceTable, string sheetName, string[] excelColumns)
		{
			var workbook = new HSSFWorkbook();
			DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
			dsi.Company = "示例软件";
			workbook.DocumentSummaryInformation = dsi;
			ICellStyle HeadercellStyle = workbook.CreateCellStyle();
			HeadercellStyle.BorderBottom = BorderStyle.Thin;
			HeadercellStyle.BorderLeft = BorderStyle.Thin;
			HeadercellStyle.BorderRight = BorderStyle.Thin;
			HeadercellStyle.BorderTop = BorderStyle.Thin;
			HeadercellStyle.IsLocked = true;
			HeadercellStyle.Alignment = HorizontalAlignment.Center;
			HeadercellStyle.VerticalAlignment = VerticalAlignment.Top;
			IFont font = workbook.CreateFont();
			font.Boldweight = 700;
			font.FontName = "宋体";
			font.FontHeightInPoints = 10;
			HeadercellStyle.SetFont(font);
			ICellStyle cellStyle = workbook.CreateCellStyle();
			cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("@");
			cellStyle.BorderBottom = BorderStyle.Thin;
			cellStyle.BorderLeft = BorderStyle.Thin;
			cellStyle.BorderRight = BorderStyle.Thin;
			cellStyle.BorderTop = BorderStyle.Thin;
			cellStyle.Alignment = HorizontalAlignment.Left;
			cellStyle.VerticalAlignment = VerticalAlignment.Top;
			var font0 = workbook.CreateFont();
			font0.Boldweight = 400;
			cellStyle.SetFont(font0);

			var ms = new MemoryStream();
			ISheet sheet = workbook.CreateSheet(sheetName);

			// Entry 2 of excelColumns holds the same kind of column spec that the string overload
			// parses; entry 3, if present, is read by SetHeadColumns for merged header rows.
			SortedList listColumnsName = GetPrintColumns(excelColumns[2]);
			sourceTable = ModifyDataTableForPrintColumns(sourceTable, listColumnsName);

			// Data rows start right after whatever header rows SetHeadColumns wrote; values here
			// are written as text without the other overload's code-to-label mapping.
			int rowIndex = SetHeadColumns(sourceTable, listColumnsName, sheet, excelColumns, HeadercellStyle);

			foreach (DataRow row in sourceTable.Rows)
			{
				IRow dataRow = sheet.CreateRow(rowIndex);
				foreach (DataColumn column in sourceTable.Columns)
				{
					int listColumnsNameIndex = listColumnsName.IndexOfKey(column.ColumnName);
					ICell cell = dataRow.CreateCell(listColumnsNameIndex);
					cell.CellStyle = cellStyle;
					cell.CellStyle.WrapText = true;

					int len1 = Encoding.Default.GetBytes(row[column].ToString()).Length;
					if (len1 > sheet.GetColumnWidth(listColumnsNameIndex) / 256)
					{
						sheet.SetColumnWidth(listColumnsNameIndex, (len1 > 100 ? 80 : len1) * 256);
					}
					else
					{
						if (len1 < 15)
						{
							sheet.SetColumnWidth(listColumnsNameIndex, sheet.GetColumnWidth(listColumnsNameIndex));
						}
						else
						{
							sheet.SetColumnWidth(listColumnsNameIndex, len1 * 256);
						}
					}
					cell.SetCellValue(row[column].ToString());
				}
				rowIndex++;
			}

			workbook.Write(ms);
			ms.Flush();
			ms.Position = 0;

			sheet = null;
			workbook = null;

			return ms;
		}

		/// <summary>
		/// The spec is parsed before the try, so an entry without '/' throws to the caller instead
		/// of having its error written into the response.
		/// </summary>
		public void ExportExcel(DataTable sourceTable, string excelColumns)
		{
			string fileName = "导出文件.xls";
			string sheetName = "报告";//指定导出的sheet名称
			SortedList listColumnsName = GetPrintColumns(excelColumns);

			try
			{
				MemoryStream ms = ExportDataTableToExcel(sourceTable, listColumnsName, sheetName);

				//设置下载的类型
				HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
				HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
				HttpContext.Current.Response.AppendHeader("Content-Disposition",
				    "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
				// Clear drops content already buffered for the page but keeps the headers just
				// set, so only the workbook bytes are sent; CompleteRequest then skips the
				// remaining pipeline events and ends the request.
				HttpContext.Current.Response.Clear();
				HttpContext.Current.Response.BinaryWrite(ms.ToArray());
				HttpContext.Current.ApplicationInstance.CompleteRequest();
				ms.Close();
				ms = null;
			}
			catch (Exception e)
			{
				// On failure the exception text is written into the response in place of a file.
				HttpContext.Current.Response.Write(e);
			}
		}

		private static DataTable ModifyDataTableForPrintColumns(DataTable sourceTable, SortedList listColumnsName)
		{
			// Removing a column shifts the next one into slot i, so i is stepped back to examine
			// that slot again.
			for (int i = 0; i < sourceTable.Columns.Count; i++)
			{
				DataColumn column = sourceTable.Columns[i];

				if (listColumnsName.GetValueList().Contains(column.ColumnName))
				{
					// Renamed to its key so later IndexOfKey lookups find it; if the spec names
					// the same table column twice, IndexOfValue matches only the first entry.
					column.ColumnName = listColumnsName.GetKey(listColumnsName.IndexOfValue(column.ColumnName)).ToString();
				}
				else
				{
					sourceTable.Columns.Remove(column.ColumnName);
					i--;
				}
			}

			return sourceTable;
		}

		private static SortedList GetPrintColumns(string excelColumns)
		{
			string[] arrExcelColumns = excelColumns.Split(',');
			var listColumnsName = new SortedList();
			for (int i = 0; i < arrExcelColumns.Length; i++)
			{
				string[] item = arrExcelColumns[i].Split('/');
				// The i+10 prefix keeps keys unique and, while it stays two digits (up to 90
				// entries), keeps their sorted order equal to the spec order; for "姓名/NAME" at i=0
				// the key is "10/姓名" and the value "NAME".
				listColumnsName.Add((i + 10) + "/" + item[0], item[1]);
			}

			return listColumnsName;
		}

		/// <summary>
		/// Same response handling as the string overload, except that spec parsing happens inside
		/// the try.
		/// </summary>
		public void ExportExcel(DataTable sourceTable, string[] excelColumns)
		{
			string fileName = "导出文件.xls";
			string sheetName = "报告";//指定导出的sheet名称

			try
			{
				MemoryStream ms = ExportDataTableToExcel(sourceTable, sheetName, excelColumns);

				//设置下载的类型
				HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
				HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
				HttpContext.Current.Response.AppendHeader("Content-Disposition",
					"attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
				HttpContext.Current.Response.Clear();
				HttpContext.Current.Response.BinaryWrite(ms.ToArray());
				HttpContext.Current.ApplicationInstance.CompleteRequest();
				ms.Close();
				ms = null;
			}
			catch (Exception e)
			{
				HttpContext.Current.Response.Write(e);
			}
		}

		/// <summary>
		/// Writes optional merged header rows, then one row of column titles, and returns the index
		/// of the first row left for data.
		/// </summary>
		private static int SetHeadColumns(DataTable sourceTable, SortedList listColumnsName, ISheet sheet, string[] excelColumns, ICellStyle HeadercellStyle)
		{
			string[] arrExcelColumns = excelColumns[0].Split(',');
			int rowIndex = 0;

			//多格头列输出
			if (excelColumns.Length > 3)
			{
				// An empty entry 3 returns 0 before any row is made, so neither merged rows nor
				// column titles are written and data starts on the first row.
				if (string.IsNullOrEmpty(excelColumns[3]))
				{
					return 0;
				}

				// Header rows are separated by ';'; each row lists comma-separated
				// "colspan/rowspan/text" cells ending with the starting column index. For
				// "2/1/A,1/2/B,3", row 0 merges columns 3–4 for A, then column 5 over rows 0–1 for
				// B.
				string[] headerItems = excelColumns[3].Split(';');
				foreach (string item in headerItems)
				{
					string[] arrheaderItems = item.Split(',');
					int cellIndex = Convert.ToInt32(arrheaderItems[arrheaderItems.Length - 1]);
					IRow headerRow = sheet.CreateRow(rowIndex);

					for (int i = 0; i < arrheaderItems.Length - 1; i++)
					{
						string[] headerItem = arrheaderItems[i].Split('/');
						sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowIndex, rowIndex + (Convert.ToInt32(headerItem[1]) - 1), cellIndex, cellIndex + (Convert.ToInt32(headerItem[0]) - 1)));
						headerRow.CreateCell(cellIndex).SetCellValue(headerItem[2]);
						ICell cell = headerRow.CreateCell(cellIndex);
						cell.SetCellValue(headerItem[2]);
						cell.CellStyle = HeadercellStyle;
						int len2 = Encoding.Default.GetBytes(headerItem[2]).Length;
						sheet.SetColumnWidth(cellIndex, (len2 + 2) * 256);

						// Moves to the first column after this merged span.
						cellIndex = cellIndex + Convert.ToInt32(headerItem[0]);
					}

					headerRow.GetCell(Convert.ToInt32(arrheaderItems[arrheaderItems.Length - 1])).CellStyle.Alignment = HorizontalAlignment.Center;
					rowIndex++;
				}
			}

			// Column titles go below any merged rows and, unlike in the other export path, get no
			// header style.
			IRow row = sheet.CreateRow(rowIndex);
			foreach (DataColumn column in sourceTable.Columns)
			{
				ICell cell = row.CreateCell(listColumnsName.IndexOfKey(column.ColumnName));
				//根据excelColumns配置来输出列名
				cell.SetCellValue(column.ColumnName.Split('/')[1]);
			}
			// With two merged header rows the titles land on row 2, and data starts on row 3.
			rowIndex++;

			return rowIndex;
		}

	}
}
