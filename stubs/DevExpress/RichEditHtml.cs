// Stand-in for DevExpress (DevExpress.XtraRichEdit): reading and writing the document. The stand-in
// keeps documents as HTML (paragraphs, tables, fonts, colours, images as data URIs) whatever the
// format named, since Word's binary .doc cannot be read here; plain text and RTF text are read too.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit
{
	/// <summary>
	/// Turns HTML into a tree of paragraphs, runs and tables in one pass over comment, tag and text
	/// tokens, and writes that tree back out as HTML with inline styles; plain text is read and
	/// written through Document. While reading, stacks of formats, containers and tables let each
	/// closing tag put back the outer state, and the text is collapsed to single spaces as in a
	/// browser.
	/// </summary>
	internal static class HtmlDocument
	{
		private static readonly Regex Token = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|([^<]+)", RegexOptions.Singleline | RegexOptions.Compiled);
		private static readonly Regex Attribute = new Regex(@"([a-zA-Z\-:]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);

		/// <summary>Builds the document tree from HTML.</summary>
		internal static Container Read(string html)
		{
			var body = new Container(new CharFormat());
			var containers = new Stack<Container>();
			var formats = new Stack<CharFormat>();
			var tables = new Stack<TableBlock>();
			var tableBorders = new Stack<bool>();
			Container current = body;
			CharFormat format = new CharFormat();
			Para para = (Para)body.Blocks[0];
			bool paraUsed = false;
			int skip = 0;
			RowModel row = null;

			Action newPara = () =>
			{
				if (!paraUsed && para.Runs.Count == 0 && current.Blocks.LastOrDefault() == para)
				{
					para.MarkFormat = format.Clone();
					return;
				}
				para = new Para(format);
				current.Blocks.Add(para);
				paraUsed = false;
			};

			foreach (Match match in Token.Matches(html ?? ""))
			{
				if (match.Value.StartsWith("<!--", StringComparison.Ordinal))
				{
					continue;
				}
				if (match.Groups[4].Success)
				{
					if (skip > 0)
					{
						continue;
					}
					string text = WebUtility.HtmlDecode(Regex.Replace(match.Groups[4].Value, @"[\r\n\t ]+", " ")).Replace('\u00A0', ' ');
					if (text.Trim().Length == 0 && para.Runs.Count == 0)
					{
						continue;
					}
					if (current.Blocks.LastOrDefault() != para)
					{
						newPara();
					}
					para.Runs.Add(new Run { Text = text, Format = format.Clone() });
					paraUsed = true;
					continue;
				}
				bool closing = match.Groups[1].Value == "/";
				string tag = match.Groups[2].Value.ToLowerInvariant();
				Dictionary<string, string> attributes = ReadAttributes(match.Groups[3].Value);
				switch (tag)
				{
					case "head":
					case "style":
					case "script":
					case "title":
						skip += closing ? -1 : 1;
						skip = Math.Max(0, skip);
						continue;
				}
				if (skip > 0)
				{
					continue;
				}
				switch (tag)
				{
					case "p":
					case "div":
					case "h1":
					case "h2":
					case "h3":
					case "h4":
					case "h5":
					case "h6":
					// An li becomes a plain paragraph, and ul and ol are ignored, so no bullet or
					// number is made; the DevExpress HTML importer builds list paragraphs with
					// numbering instead.
					case "li":
						if (!closing)
						{
							formats.Push(format);
							format = format.Clone();
							if (tag[0] == 'h' && tag.Length == 2)
							{
								format.Bold = true;
								format.FontSize = 24f - 2f * (tag[1] - '0');
							}
							ApplyStyle(format, attributes);
							newPara();
							para.Alignment = ReadAlignment(attributes, para.Alignment);
							para.MarkFormat = format.Clone();
						}
						else
						{
							format = formats.Count > 0 ? formats.Pop() : new CharFormat();
							paraUsed = true;
							newPara();
						}
						break;
					case "br":
						if (current.Blocks.LastOrDefault() != para)
						{
							newPara();
						}
						paraUsed = true;
						newPara();
						paraUsed = true;
						break;
					case "b":
					case "strong":
					case "i":
					case "em":
					case "u":
					case "span":
					case "font":
					case "a":
						if (!closing)
						{
							formats.Push(format);
							format = format.Clone();
							if (tag == "b" || tag == "strong")
							{
								format.Bold = true;
							}
							else if (tag == "i" || tag == "em")
							{
								format.Italic = true;
							}
							else if (tag == "u")
							{
								format.Underline = true;
							}
							ApplyStyle(format, attributes);
						}
						else if (formats.Count > 0)
						{
							format = formats.Pop();
						}
						break;
					case "img":
						{
							Image image = ReadImage(attributes);
							if (image != null)
							{
								if (current.Blocks.LastOrDefault() != para)
								{
									newPara();
								}
								para.Runs.Add(new Run { Image = image, Format = format.Clone() });
								paraUsed = true;
							}
						}
						break;
					case "table":
						if (!closing)
						{
							var table = new TableBlock();
							bool bordered = attributes.TryGetValue("border", out string border) && border != "0";
							current.Blocks.Add(table);
							tables.Push(table);
							containers.Push(current);
							formats.Push(format);
							tableBorders.Push(bordered || Style(attributes, "border") != null);
						}
						else if (tables.Count > 0)
						{
							tables.Pop();
							tableBorders.Pop();
							current = containers.Pop();
							format = formats.Pop();
							para = new Para(format);
							current.Blocks.Add(para);
							paraUsed = false;
							row = null;
						}
						break;
					case "tr":
						if (!closing && tables.Count > 0)
						{
							row = new RowModel();
							tables.Peek().Rows.Add(row);
						}
						break;
					// Of the span attributes only colspan is read: rowspan and cell widths are
					// ignored, so every cell takes one row. The DevExpress importer keeps row
					// spans as vertically merged cells.
					case "td":
					case "th":
						if (!closing && tables.Count > 0)
						{
							if (row == null)
							{
								row = new RowModel();
								tables.Peek().Rows.Add(row);
							}
							CharFormat cellFormat = formats.Peek().Clone();
							if (tag == "th")
							{
								cellFormat.Bold = true;
							}
							ApplyStyle(cellFormat, attributes);
							var cell = new CellModel(cellFormat);
							if (attributes.TryGetValue("colspan", out string span) && int.TryParse(span, out int spanValue))
							{
								cell.ColumnSpan = Math.Max(1, spanValue);
							}
							Color? background = ReadColor(Style(attributes, "background-color") ?? Get(attributes, "bgcolor"));
							cell.Background = background;
							bool bordered = tableBorders.Peek() || Style(attributes, "border") != null;
							foreach (BorderModel b in new[] { cell.Left, cell.Right, cell.Top, cell.Bottom })
							{
								b.LineStyle = bordered ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
							}
							row.Cells.Add(cell);
							current = cell.Content;
							format = cellFormat;
							para = (Para)cell.Content.Blocks[0];
							para.Alignment = ReadAlignment(attributes, ParagraphAlignment.Left);
							paraUsed = false;
						}
						else if (closing && tables.Count > 0)
						{
							current = containers.Peek();
							format = formats.Peek();
						}
						break;
				}
			}
			// Trailing empty paragraphs that only closing tags made are dropped.
			while (body.Blocks.Count > 1 && body.Blocks[body.Blocks.Count - 1] is Para last && last.Runs.Count == 0 && body.Blocks[body.Blocks.Count - 2] is Para)
			{
				body.Blocks.RemoveAt(body.Blocks.Count - 1);
			}
			return body;
		}

		private static Dictionary<string, string> ReadAttributes(string text)
		{
			var attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (Match match in Attribute.Matches(text))
			{
				string value = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
				attributes[match.Groups[1].Value] = WebUtility.HtmlDecode(value);
			}
			return attributes;
		}

		private static string Get(Dictionary<string, string> attributes, string name) => attributes.TryGetValue(name, out string value) ? value : null;

		private static string Style(Dictionary<string, string> attributes, string property)
		{
			string style = Get(attributes, "style");
			if (style == null)
			{
				return null;
			}
			foreach (string part in style.Split(';'))
			{
				int colon = part.IndexOf(':');
				if (colon > 0 && part.Substring(0, colon).Trim().Equals(property, StringComparison.OrdinalIgnoreCase))
				{
					return part.Substring(colon + 1).Trim();
				}
			}
			return null;
		}

		private static void ApplyStyle(CharFormat format, Dictionary<string, string> attributes)
		{
			string family = Style(attributes, "font-family") ?? Get(attributes, "face");
			if (!string.IsNullOrEmpty(family))
			{
				format.FontName = family.Split(',')[0].Trim().Trim('\'', '"');
			}
			string size = Style(attributes, "font-size");
			if (size != null)
			{
				Match number = Regex.Match(size, @"[\d.]+");
				if (number.Success && float.TryParse(number.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
				{
					format.FontSize = size.EndsWith("px", StringComparison.OrdinalIgnoreCase) ? value * 0.75f : value;
				}
			}
			string weight = Style(attributes, "font-weight");
			if (weight != null)
			{
				format.Bold = weight.Equals("bold", StringComparison.OrdinalIgnoreCase) || (int.TryParse(weight, out int w) && w >= 600);
			}
			string style = Style(attributes, "font-style");
			if (style != null)
			{
				format.Italic = style.Equals("italic", StringComparison.OrdinalIgnoreCase);
			}
			string decoration = Style(attributes, "text-decoration");
			if (decoration != null)
			{
				format.Underline = decoration.IndexOf("underline", StringComparison.OrdinalIgnoreCase) >= 0;
			}
			Color? color = ReadColor(Style(attributes, "color") ?? Get(attributes, "color"));
			if (color.HasValue)
			{
				format.ForeColor = color;
			}
			Color? back = ReadColor(Style(attributes, "background-color"));
			if (back.HasValue && !attributes.ContainsKey("colspan"))
			{
				format.BackColor = back;
			}
		}

		private static ParagraphAlignment ReadAlignment(Dictionary<string, string> attributes, ParagraphAlignment fallback)
		{
			string align = Style(attributes, "text-align") ?? Get(attributes, "align");
			switch (align?.ToLowerInvariant())
			{
				case "center":
					return ParagraphAlignment.Center;
				case "right":
					return ParagraphAlignment.Right;
				case "justify":
					return ParagraphAlignment.Justify;
				case "left":
					return ParagraphAlignment.Left;
				default:
					return fallback;
			}
		}

		private static Color? ReadColor(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			text = text.Trim();
			try
			{
				Match rgb = Regex.Match(text, @"rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)");
				if (rgb.Success)
				{
					return Color.FromArgb(int.Parse(rgb.Groups[1].Value), int.Parse(rgb.Groups[2].Value), int.Parse(rgb.Groups[3].Value));
				}
				return ColorTranslator.FromHtml(text);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static Image ReadImage(Dictionary<string, string> attributes)
		{
			string source = Get(attributes, "src");
			if (string.IsNullOrEmpty(source))
			{
				return null;
			}
			try
			{
				int comma = source.IndexOf(',');
				if (source.StartsWith("data:", StringComparison.OrdinalIgnoreCase) && comma > 0)
				{
					byte[] bytes = Convert.FromBase64String(source.Substring(comma + 1));
					using (var stream = new MemoryStream(bytes))
					{
						return new Bitmap(Image.FromStream(stream));
					}
				}
				if (File.Exists(source))
				{
					return new Bitmap(source);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>Writes the document tree as HTML.</summary>
		internal static string Write(Container body)
		{
			var html = new StringBuilder();
			html.Append("<html><head><meta charset=\"utf-8\"></head><body>\r\n");
			WriteBlocks(html, body);
			html.Append("</body></html>\r\n");
			return html.ToString();
		}

		private static void WriteBlocks(StringBuilder html, Container container)
		{
			foreach (Block block in container.Blocks)
			{
				if (block is Para para)
				{
					// Each paragraph is written with zero margins and only its alignment and mark
					// format. Spacing, indents, line spacing and list numbering are not written
					// here, while the DevExpress HTML exporter writes them.
					html.Append("<p style=\"margin:0;text-align:").Append(para.Alignment.ToString().ToLowerInvariant()).Append(';').Append(StyleOf(para.MarkFormat)).Append("\">");
					foreach (Run run in para.Runs)
					{
						if (run.Image != null)
						{
							html.Append("<img src=\"data:image/png;base64,").Append(Convert.ToBase64String(ImageBytes(run.Image, ImageFormat.Png))).Append("\">");
							continue;
						}
						html.Append("<span style=\"").Append(StyleOf(run.Format)).Append("\">").Append(WebUtility.HtmlEncode(run.Text)).Append("</span>");
					}
					html.Append("</p>\r\n");
				}
				else if (block is TableBlock table)
				{
					html.Append("<table style=\"border-collapse:collapse;width:100%\">\r\n");
					foreach (RowModel row in table.Rows)
					{
						html.Append("<tr>");
						foreach (CellModel cell in row.Cells)
						{
							html.Append("<td");
							if (cell.ColumnSpan > 1)
							{
								html.Append(" colspan=\"").Append(cell.ColumnSpan).Append('"');
							}
							html.Append(" style=\"");
							if (cell.Top.LineStyle != TableBorderLineStyle.None && cell.Top.LineStyle != TableBorderLineStyle.Nil)
							{
								html.Append("border:1px solid black;");
							}
							if (cell.Background.HasValue)
							{
								html.Append("background-color:").Append(ColorTranslator.ToHtml(cell.Background.Value)).Append(';');
							}
							html.Append("\">");
							WriteBlocks(html, cell.Content);
							html.Append("</td>");
						}
						html.Append("</tr>\r\n");
					}
					html.Append("</table>\r\n");
				}
			}
		}

		private static string StyleOf(CharFormat format)
		{
			var style = new StringBuilder();
			style.Append("font-family:'").Append(format.FontName).Append("';font-size:").Append(format.FontSize.ToString(CultureInfo.InvariantCulture)).Append("pt;");
			if (format.Bold)
			{
				style.Append("font-weight:bold;");
			}
			if (format.Italic)
			{
				style.Append("font-style:italic;");
			}
			if (format.Underline)
			{
				style.Append("text-decoration:underline;");
			}
			if (format.ForeColor.HasValue)
			{
				style.Append("color:").Append(ColorTranslator.ToHtml(Color.FromArgb(format.ForeColor.Value.ToArgb()))).Append(';');
			}
			if (format.BackColor.HasValue)
			{
				style.Append("background-color:").Append(ColorTranslator.ToHtml(Color.FromArgb(format.BackColor.Value.ToArgb()))).Append(';');
			}
			return style.ToString();
		}

		internal static byte[] ImageBytes(Image image, ImageFormat format)
		{
			using (var stream = new MemoryStream())
			{
				using (var copy = new Bitmap(image.Width, image.Height))
				{
					using (Graphics graphics = Graphics.FromImage(copy))
					{
						graphics.Clear(Color.White);
						graphics.DrawImage(image, 0, 0, image.Width, image.Height);
					}
					copy.Save(stream, format);
				}
				return stream.ToArray();
			}
		}

		/// <summary>Plain text: one paragraph per line.</summary>
		internal static Container ReadText(string text)
		{
			var body = new Container(new CharFormat());
			var document = new Document { Body = body };
			document.InsertText(document.Range.Start, text ?? "");
			return body;
		}

		internal static string WriteText(Container body)
		{
			var document = new Document { Body = body };
			return document.GetText(document.Range);
		}
	}
}
