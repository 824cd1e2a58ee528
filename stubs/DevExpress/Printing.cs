// Stand-in for DevExpress (DevExpress.XtraPrinting, DevExpress.Export): the export options of 003 and
// 008, and the .xlsx export of a grid view, handed on to ClosedXML.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Export
{
	public enum ExportType { Default, DataAware, WYSIWYG }

	public static partial class ExportSettings
	{
		public static ExportType DefaultExportType { get; set; } = ExportType.Default;
	}
}

namespace DevExpress.XtraPrinting
{
	public enum TextExportMode { Value, Text }

	public enum PdfJpegImageQuality { Lowest = 10, Low = 25, Medium = 50, High = 75, Highest = 100 }

	public partial class ExportOptionsBase
	{
	}

	public partial class XlsxExportOptions : ExportOptionsBase
	{
		public TextExportMode TextExportMode { get; set; } = TextExportMode.Value;
		public string SheetName { get; set; } = "Sheet";
		public bool ShowGridLines { get; set; } = true;
	}

	public partial class XlsxExportOptionsEx : XlsxExportOptions
	{
		public DevExpress.Export.ExportType ExportType { get; set; }
	}

	public partial class PdfDocumentOptions
	{
		public string Author { get; set; } = "";
		public string Title { get; set; } = "";
		public string Subject { get; set; } = "";
		public string Keywords { get; set; } = "";
		public string Application { get; set; } = "";
		public string Producer { get; set; } = "";
	}

	public partial class PdfExportOptions : ExportOptionsBase
	{
		public PdfDocumentOptions DocumentOptions { get; } = new PdfDocumentOptions();
		public PdfJpegImageQuality ImageQuality { get; set; } = PdfJpegImageQuality.Highest;
		public bool ConvertImagesToJpeg { get; set; } = true;
		public string PageRange { get; set; } = "";
	}

	/// <summary>Writes the visible columns and rows of a view, in view order, to a workbook.</summary>
	internal static class XlsxWriter
	{
		internal static void Write(ColumnView view, string filePath, XlsxExportOptions options)
		{
			bool asText = options != null && options.TextExportMode == TextExportMode.Text;
			List<GridColumn> columns = view.Columns.Cast<GridColumn>().Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
			using (var workbook = new XLWorkbook())
			{
				string sheetName = options?.SheetName;
				IXLWorksheet sheet = workbook.Worksheets.Add(string.IsNullOrEmpty(sheetName) ? "Sheet" : sheetName);
				for (int c = 0; c < columns.Count; c++)
				{
					IXLCell header = sheet.Cell(1, c + 1);
					header.Value = columns[c].Caption ?? "";
					header.Style.Font.Bold = true;
				}
				// Only a bold, frozen caption row and one row of values per view row are written,
				// with no number formats, grouping or summaries; DevExpress's data-aware export
				// also carries the view's grouping, totals and cell formats.
				for (int r = 0; r < view.RowCount; r++)
				{
					for (int c = 0; c < columns.Count; c++)
					{
						IXLCell cell = sheet.Cell(r + 2, c + 1);
						if (asText)
						{
							cell.Value = view.GetRowCellDisplayText(r, columns[c]) ?? "";
							continue;
						}
						SetValue(cell, view.GetRowCellValue(r, columns[c]));
					}
				}
				sheet.SheetView.FreezeRows(1);
				workbook.SaveAs(filePath);
			}
		}

		private static void SetValue(IXLCell cell, object value)
		{
			switch (value)
			{
				case null:
				case DBNull _:
					return;
				case bool b:
					cell.Value = b;
					return;
				case DateTime d:
					cell.Value = d;
					return;
				case TimeSpan t:
					cell.Value = t;
					return;
				case string s:
					cell.Value = s;
					return;
				case byte _:
				case sbyte _:
				case short _:
				case ushort _:
				case int _:
				case uint _:
				case long _:
				case ulong _:
				case float _:
				case double _:
				case decimal _:
					cell.Value = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
					return;
				default:
					cell.Value = value.ToString();
					return;
			}
		}
	}
}
