// Stand-in for DevExpress (DevExpress.XtraRichEdit PDF export): lays the document out on Letter pages
// and writes a PDF with the standard Type 1 fonts (Helvetica, Times, Courier; WinAnsi text), tables
// with their borders and cell colours, and images as JPEG. The page text stays searchable.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit
{
	/// <summary>
	/// Lays the blocks out from the top margin down, moving a y cursor and appending drawing
	/// operators to one content stream per page, and starts a new page when a line or row would
	/// cross the bottom margin. A table row is first measured with a layout that draws nothing and
	/// then drawn. WriteFile then emits the catalog, fonts, images and pages with their byte
	/// offsets in an xref table. Text uses the standard fonts, so characters outside Windows-1252
	/// print as question marks, whereas the DevExpress exporter embeds the document's own fonts.
	/// </summary>
	internal sealed class PdfExporter
	{
		/// <summary>
		/// The page size and the 54-point margins are fixed. The section's page size, orientation
		/// and margins, which DevExpress uses, are not read.
		/// </summary>
		private const float PageWidth = 612f;
		private const float PageHeight = 792f;
		private const float Margin = 54f;
		private const float CellPadding = 3f;

		// Advance widths (1/1000 em) of Helvetica for the characters 32..126.
		private static readonly int[] HelveticaWidths =
		{
			278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
			556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
			1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
			667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
			333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
			556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584,
		};

		// Advance widths (1/1000 em) of Times-Roman for the characters 32..126.
		private static readonly int[] TimesWidths =
		{
			250, 333, 408, 500, 500, 833, 778, 180, 333, 333, 500, 564, 250, 333, 250, 278,
			500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 278, 278, 564, 564, 564, 444,
			921, 722, 667, 667, 722, 611, 556, 722, 722, 333, 389, 722, 611, 889, 722, 722,
			556, 722, 667, 556, 611, 722, 722, 944, 722, 722, 611, 333, 278, 333, 469, 500,
			333, 444, 500, 444, 500, 444, 333, 500, 500, 278, 278, 500, 278, 778, 500, 500,
			500, 500, 333, 389, 278, 500, 500, 722, 500, 500, 444, 480, 200, 480, 541,
		};

		private static readonly string[] FontNames =
		{
			"Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
			"Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic",
			"Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique",
		};

		private readonly List<StringBuilder> pages = new List<StringBuilder>();
		private readonly List<byte[]> images = new List<byte[]>();
		private readonly List<Size> imageSizes = new List<Size>();
		private readonly Dictionary<Image, int> imageIndex = new Dictionary<Image, int>();
		private StringBuilder page;
		private float y;

		private float Top => PageHeight - Margin;

		private float Bottom => Margin;

		internal void Export(Container body, Stream stream, PdfExportOptions options)
		{
			NewPage();
			LayoutBlocks(body, Margin, PageWidth - 2 * Margin, true, true);
			WriteFile(stream, options ?? new PdfExportOptions());
		}

		private void NewPage()
		{
			this.page = new StringBuilder();
			this.pages.Add(this.page);
			this.y = this.Top;
		}

		// ---- layout ----

		private sealed class Piece
		{
			public string Text;
			public Image Image;
			public CharFormat Format;
			public float Width;
			public float Height;
		}

		/// <summary>Lays out blocks from the cursor down; draws when draw is set; returns the height used.</summary>
		private float LayoutBlocks(Container container, float x, float width, bool draw, bool mayBreak)
		{
			float start = this.y;
			foreach (Block block in container.Blocks)
			{
				if (block is Para para)
				{
					LayoutParagraph(para, x, width, draw, mayBreak);
				}
				else if (block is TableBlock table)
				{
					LayoutTable(table, x, width, draw, mayBreak);
				}
			}
			return start - this.y;
		}

		private static IEnumerable<Piece> Pieces(Para para)
		{
			foreach (Run run in para.Runs)
			{
				if (run.Image != null)
				{
					float w = run.Image.Width * 0.75f;
					float h = run.Image.Height * 0.75f;
					yield return new Piece { Image = run.Image, Format = run.Format, Width = w, Height = h };
					continue;
				}
				// Words keep their trailing spaces so that lines break between words.
				int i = 0;
				string text = run.Text.Replace('\t', ' ');
				while (i < text.Length)
				{
					int j = i;
					while (j < text.Length && text[j] != ' ')
					{
						j++;
					}
					while (j < text.Length && text[j] == ' ')
					{
						j++;
					}
					string word = text.Substring(i, j - i);
					yield return new Piece { Text = word, Format = run.Format, Width = TextWidth(word, run.Format), Height = run.Format.FontSize * 1.2f };
					i = j;
				}
			}
		}

		private void LayoutParagraph(Para para, float x, float width, bool draw, bool mayBreak)
		{
			var lines = new List<List<Piece>>();
			var line = new List<Piece>();
			float lineWidth = 0;
			foreach (Piece piece in Pieces(para))
			{
				if (piece.Image != null && piece.Width > width)
				{
					float scale = width / piece.Width;
					piece.Width *= scale;
					piece.Height *= scale;
				}
				if (line.Count > 0 && lineWidth + TrimmedWidth(piece) > width)
				{
					lines.Add(line);
					line = new List<Piece>();
					lineWidth = 0;
				}
				line.Add(piece);
				lineWidth += piece.Width;
			}
			lines.Add(line);
			foreach (List<Piece> current in lines)
			{
				float height = current.Count == 0 ? para.MarkFormat.FontSize * 1.2f : current.Max(p => p.Height);
				// A line moves whole to a new page and is never split, and a table row does the
				// same in LayoutTable. A row taller than a page runs past the bottom margin,
				// whereas DevExpress can split a row across pages.
				if (mayBreak && this.y - height < this.Bottom && this.y < this.Top)
				{
					NewPage();
				}
				if (draw)
				{
					float used = current.Sum(p => p.Width) - (current.Count > 0 ? TrailingSpaceWidth(current[current.Count - 1]) : 0);
					float left = x;
					// Justify is drawn as left-aligned here; DevExpress stretches justified lines
					// to the full width.
					if (para.Alignment == ParagraphAlignment.Center)
					{
						left = x + Math.Max(0, (width - used) / 2);
					}
					else if (para.Alignment == ParagraphAlignment.Right)
					{
						left = x + Math.Max(0, width - used);
					}
					DrawLine(current, left, this.y - height, height);
				}
				this.y -= height;
			}
		}

		private static float TrimmedWidth(Piece piece) => piece.Width - TrailingSpaceWidth(piece);

		private static float TrailingSpaceWidth(Piece piece)
		{
			if (piece.Text == null)
			{
				return 0;
			}
			int spaces = piece.Text.Length - piece.Text.TrimEnd(' ').Length;
			return spaces * TextWidth(" ", piece.Format);
		}

		private void DrawLine(List<Piece> line, float x, float baseY, float height)
		{
			float descent = height * 0.2f;
			foreach (Piece piece in line)
			{
				if (piece.Image != null)
				{
					int index = ImageIndex(piece.Image);
					this.page.AppendFormat(CultureInfo.InvariantCulture, "q {0:0.##} 0 0 {1:0.##} {2:0.##} {3:0.##} cm /Im{4} Do Q\n", piece.Width, piece.Height, x, baseY, index);
				}
				else
				{
					CharFormat format = piece.Format;
					if (format.BackColor.HasValue && format.BackColor.Value.A > 0)
					{
						SetFill(format.BackColor.Value);
						this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##} {3:0.##} re f\n", x, baseY, piece.Width, height);
					}
					Color color = format.ForeColor.HasValue && format.ForeColor.Value.A > 0 ? format.ForeColor.Value : Color.Black;
					SetFill(color);
					this.page.AppendFormat(CultureInfo.InvariantCulture, "BT /F{0} {1:0.##} Tf {2:0.##} {3:0.##} Td (", FontIndex(format) + 1, format.FontSize, x, baseY + descent);
					this.page.Append(Escape(piece.Text));
					this.page.Append(") Tj ET\n");
					if (format.Underline)
					{
						SetStroke(color, 0.5f);
						this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {2:0.##} {1:0.##} l S\n", x, baseY + descent - 1.5f, x + TrimmedWidth(piece));
					}
				}
				x += piece.Width;
			}
		}

		private void LayoutTable(TableBlock table, float x, float width, bool draw, bool mayBreak)
		{
			int columns = Math.Max(1, table.Rows.Count == 0 ? 1 : table.Rows.Max(r => r.Cells.Sum(c => c.ColumnSpan)));
			float columnWidth = width / columns;
			foreach (RowModel row in table.Rows)
			{
				// Measure the row with a trial layout of each cell.
				float rowHeight = 0;
				StringBuilder saved = this.page;
				float savedY = this.y;
				int column = 0;
				foreach (CellModel cell in row.Cells)
				{
					float cellWidth = columnWidth * cell.ColumnSpan;
					this.y = savedY - CellPadding;
					float used = LayoutBlocks(cell.Content, x + column * columnWidth + CellPadding, cellWidth - 2 * CellPadding, false, false);
					rowHeight = Math.Max(rowHeight, used + 2 * CellPadding);
					column += cell.ColumnSpan;
				}
				this.page = saved;
				this.y = savedY;
				if (mayBreak && this.y - rowHeight < this.Bottom && this.y < this.Top)
				{
					NewPage();
				}
				float rowTop = this.y;
				if (draw)
				{
					column = 0;
					foreach (CellModel cell in row.Cells)
					{
						float left = x + column * columnWidth;
						float cellWidth = columnWidth * cell.ColumnSpan;
						if (cell.Background.HasValue && cell.Background.Value.A > 0)
						{
							SetFill(cell.Background.Value);
							this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##} {3:0.##} re f\n", left, rowTop - rowHeight, cellWidth, rowHeight);
						}
						this.y = rowTop - CellPadding;
						LayoutBlocks(cell.Content, left + CellPadding, cellWidth - 2 * CellPadding, true, false);
						DrawBorder(cell.Top, left, rowTop, left + cellWidth, rowTop);
						DrawBorder(cell.Bottom, left, rowTop - rowHeight, left + cellWidth, rowTop - rowHeight);
						DrawBorder(cell.Left, left, rowTop, left, rowTop - rowHeight);
						DrawBorder(cell.Right, left + cellWidth, rowTop, left + cellWidth, rowTop - rowHeight);
						column += cell.ColumnSpan;
					}
				}
				this.y = rowTop - rowHeight;
			}
		}

		private void DrawBorder(BorderModel border, float x1, float y1, float x2, float y2)
		{
			if (border.LineStyle == TableBorderLineStyle.None || border.LineStyle == TableBorderLineStyle.Nil)
			{
				return;
			}
			SetStroke(border.LineColor.IsEmpty ? Color.Black : border.LineColor, Math.Max(0.25f, border.LineThickness));
			this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {2:0.##} {3:0.##} l S\n", x1, y1, x2, y2);
		}

		private void SetFill(Color color) => this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} rg\n", color.R / 255f, color.G / 255f, color.B / 255f);

		private void SetStroke(Color color, float width) => this.page.AppendFormat(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} RG {3:0.##} w\n", color.R / 255f, color.G / 255f, color.B / 255f, width);

		// ---- fonts and text ----

		private static int FontIndex(CharFormat format)
		{
			string name = (format.FontName ?? "").ToLowerInvariant();
			int family = name.Contains("courier") || name.Contains("mono") || name.Contains("consol") ? 2 : name.Contains("times") || name.Contains("serif") && !name.Contains("sans") || name.Contains("georgia") || name.Contains("garamond") || name.Contains("cambria") ? 1 : 0;
			return family * 4 + (format.Bold ? 1 : 0) + (format.Italic ? 2 : 0);
		}

		/// <summary>
		/// Widths come from fixed tables: bold is the regular width times 1.08, italic equals
		/// regular, and Courier-like names give 600 per character. DevExpress measures the real
		/// fonts, so lines may break at other words than here.
		/// </summary>
		private static float TextWidth(string text, CharFormat format)
		{
			int font = FontIndex(format);
			float total = 0;
			foreach (char c in text)
			{
				float w;
				if (font >= 8)
				{
					w = 600;
				}
				else
				{
					int[] widths = font >= 4 ? TimesWidths : HelveticaWidths;
					w = c >= 32 && c <= 126 ? widths[c - 32] : 556;
					// The bold faces run a little wider than the regular ones.
					if (format.Bold)
					{
						w *= 1.08f;
					}
				}
				total += w;
			}
			return total * format.FontSize / 1000f;
		}

		private static readonly Encoding WinAnsi = Encoding.GetEncoding(1252, new EncoderReplacementFallback("?"), new DecoderReplacementFallback("?"));

		private static string Escape(string text)
		{
			// The text is written as Windows-1252 bytes; each byte stands as one char of the content.
			byte[] bytes = WinAnsi.GetBytes(text);
			var escaped = new StringBuilder(bytes.Length);
			foreach (byte b in bytes)
			{
				char c = (char)b;
				if (c == '(' || c == ')' || c == '\\')
				{
					escaped.Append('\\').Append(c);
				}
				else if (b < 32)
				{
					escaped.Append(' ');
				}
				else
				{
					escaped.Append(c);
				}
			}
			return escaped.ToString();
		}

		private int ImageIndex(Image image)
		{
			if (this.imageIndex.TryGetValue(image, out int index))
			{
				return index;
			}
			index = this.images.Count + 1;
			this.images.Add(HtmlDocument.ImageBytes(image, ImageFormat.Jpeg));
			this.imageSizes.Add(image.Size);
			this.imageIndex[image] = index;
			return index;
		}

		// ---- file ----

		private void WriteFile(Stream stream, PdfExportOptions options)
		{
			// Of the options only DocumentOptions Producer, Author and Title are read. Other
			// settings such as compression or image quality have no effect, and every content
			// stream is written uncompressed.
			Encoding latin1 = Encoding.GetEncoding(28591);
			var offsets = new List<long>();
			var output = new MemoryStream();
			Action<string> write = text =>
			{
				byte[] bytes = latin1.GetBytes(text);
				output.Write(bytes, 0, bytes.Length);
			};
			Action<int> begin = number =>
			{
				while (offsets.Count < number)
				{
					offsets.Add(0);
				}
				offsets[number - 1] = output.Position;
				write(number + " 0 obj\n");
			};

			// 1 catalog, 2 pages, 3 info, 4..15 fonts, then images, then page and content pairs.
			int fontBase = 4;
			int imageBase = fontBase + FontNames.Length;
			int pageBase = imageBase + this.images.Count;
			write("%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n");
			begin(1);
			write("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
			begin(2);
			write("<< /Type /Pages /Count " + this.pages.Count + " /Kids [" + string.Join(" ", Enumerable.Range(0, this.pages.Count).Select(i => (pageBase + 2 * i) + " 0 R").ToArray()) + "] >>\nendobj\n");
			begin(3);
			write("<< /Producer (" + Escape(string.IsNullOrEmpty(options.DocumentOptions.Producer) ? "Enterprise document export" : options.DocumentOptions.Producer) + ")");
			if (!string.IsNullOrEmpty(options.DocumentOptions.Author))
			{
				write(" /Author (" + Escape(options.DocumentOptions.Author) + ")");
			}
			if (!string.IsNullOrEmpty(options.DocumentOptions.Title))
			{
				write(" /Title (" + Escape(options.DocumentOptions.Title) + ")");
			}
			write(" /CreationDate (D:" + DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "Z) >>\nendobj\n");
			for (int i = 0; i < FontNames.Length; i++)
			{
				begin(fontBase + i);
				write("<< /Type /Font /Subtype /Type1 /BaseFont /" + FontNames[i] + " /Encoding /WinAnsiEncoding >>\nendobj\n");
			}
			for (int i = 0; i < this.images.Count; i++)
			{
				begin(imageBase + i);
				write("<< /Type /XObject /Subtype /Image /Width " + this.imageSizes[i].Width + " /Height " + this.imageSizes[i].Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + this.images[i].Length + " >>\nstream\n");
				output.Write(this.images[i], 0, this.images[i].Length);
				write("\nendstream\nendobj\n");
			}
			string fonts = string.Join(" ", Enumerable.Range(0, FontNames.Length).Select(i => "/F" + (i + 1) + " " + (fontBase + i) + " 0 R").ToArray());
			string xobjects = string.Join(" ", Enumerable.Range(0, this.images.Count).Select(i => "/Im" + (i + 1) + " " + (imageBase + i) + " 0 R").ToArray());
			for (int i = 0; i < this.pages.Count; i++)
			{
				int pageObject = pageBase + 2 * i;
				begin(pageObject);
				write("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << " + fonts + " >>" + (this.images.Count > 0 ? " /XObject << " + xobjects + " >>" : "") + " >> /Contents " + (pageObject + 1) + " 0 R >>\nendobj\n");
				byte[] content = latin1.GetBytes(this.pages[i].ToString());
				begin(pageObject + 1);
				write("<< /Length " + content.Length + " >>\nstream\n");
				output.Write(content, 0, content.Length);
				write("\nendstream\nendobj\n");
			}
			long xref = output.Position;
			write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long offset in offsets)
			{
				write(offset.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
			}
			write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			output.Position = 0;
			output.CopyTo(stream);
		}
	}
}
