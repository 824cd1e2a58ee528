// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native): the document API that 008's
// FormQuoting and 003's MergeHelper fill: tables, rows, cells, positions and ranges, InsertText,
// character and paragraph properties, images, paragraphs and Delete. The document is a tree of
// paragraphs and tables; a position is a paragraph of a container (the body or a cell) and an offset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit.Model
{
	internal sealed class CharFormat
	{
		public string FontName = "Arial";
		public float FontSize = 11f;
		public bool Bold;
		public bool Italic;
		public bool Underline;
		public Color? ForeColor;
		public Color? BackColor;

		public CharFormat Clone() => (CharFormat)MemberwiseClone();
	}

	internal abstract class Block
	{
	}

	internal sealed class Run
	{
		public string Text = "";
		public CharFormat Format;
		public Image Image;

		public int Length => this.Image != null ? 1 : this.Text.Length;
	}

	internal sealed class Para : Block
	{
		public readonly List<Run> Runs = new List<Run>();
		public DevExpress.XtraRichEdit.API.Native.ParagraphAlignment Alignment;
		public CharFormat MarkFormat;

		public Para(CharFormat format)
		{
			this.MarkFormat = format.Clone();
		}

		public int Length => this.Runs.Sum(r => r.Length);

		public string Text => string.Concat(this.Runs.Select(r => r.Image != null ? "\uFFFC" : r.Text));

		/// <summary>The format that text typed at the offset takes: that of the character before it.</summary>
		public CharFormat FormatAt(int offset)
		{
			int position = 0;
			Run previous = null;
			foreach (Run run in this.Runs)
			{
				if (offset <= position + run.Length && offset > position)
				{
					return run.Format;
				}
				if (position >= offset)
				{
					return previous?.Format ?? run.Format;
				}
				previous = run;
				position += run.Length;
			}
			return previous?.Format ?? this.MarkFormat;
		}

		/// <summary>Splits runs so that a run boundary falls at the offset; returns the index of the run starting there.</summary>
		public int SplitAt(int offset)
		{
			int position = 0;
			for (int i = 0; i < this.Runs.Count; i++)
			{
				Run run = this.Runs[i];
				if (offset == position)
				{
					return i;
				}
				if (offset < position + run.Length && run.Image == null)
				{
					int cut = offset - position;
					var tail = new Run { Text = run.Text.Substring(cut), Format = run.Format.Clone() };
					run.Text = run.Text.Substring(0, cut);
					this.Runs.Insert(i + 1, tail);
					return i + 1;
				}
				position += run.Length;
			}
			return this.Runs.Count;
		}

		public void Insert(int offset, Run run)
		{
			int index = SplitAt(offset);
			this.Runs.Insert(index, run);
		}

		public void Remove(int from, int to)
		{
			if (to <= from)
			{
				return;
			}
			int first = SplitAt(from);
			int last = SplitAt(to);
			this.Runs.RemoveRange(first, last - first);
		}

		/// <summary>Cuts the paragraph at the offset; the text after it goes to the returned paragraph.</summary>
		public Para SplitOff(int offset)
		{
			var tail = new Para(FormatAt(offset)) { Alignment = this.Alignment };
			int index = SplitAt(offset);
			tail.Runs.AddRange(this.Runs.Skip(index));
			this.Runs.RemoveRange(index, this.Runs.Count - index);
			tail.MarkFormat = this.MarkFormat.Clone();
			return tail;
		}
	}

	internal sealed class BorderModel
	{
		public DevExpress.XtraRichEdit.API.Native.TableBorderLineStyle LineStyle;
		public Color LineColor = Color.Black;
		public float LineThickness = 0.5f;

		public BorderModel Clone() => (BorderModel)MemberwiseClone();
	}

	internal sealed class CellModel
	{
		public readonly Container Content;
		public Color? Background;
		public BorderModel Left = new BorderModel();
		public BorderModel Right = new BorderModel();
		public BorderModel Top = new BorderModel();
		public BorderModel Bottom = new BorderModel();
		public int ColumnSpan = 1;

		public CellModel(CharFormat format)
		{
			this.Content = new Container(format);
		}

		/// <summary>An empty cell shaped like this one (borders, background, format of its last paragraph).</summary>
		public CellModel CloneEmpty()
		{
			var last = this.Content.Blocks.OfType<Para>().LastOrDefault();
			var cell = new CellModel(last?.FormatAt(last.Length) ?? new CharFormat())
			{
				Background = this.Background,
				Left = this.Left.Clone(),
				Right = this.Right.Clone(),
				Top = this.Top.Clone(),
				Bottom = this.Bottom.Clone(),
				ColumnSpan = this.ColumnSpan,
			};
			if (last != null)
			{
				((Para)cell.Content.Blocks[0]).Alignment = last.Alignment;
			}
			return cell;
		}
	}

	internal sealed class RowModel
	{
		public readonly List<CellModel> Cells = new List<CellModel>();

		public RowModel CloneEmpty()
		{
			var row = new RowModel();
			row.Cells.AddRange(this.Cells.Select(c => c.CloneEmpty()));
			return row;
		}
	}

	internal sealed class TableBlock : Block
	{
		public readonly List<RowModel> Rows = new List<RowModel>();
		public float WidthPercent = 100f;
	}

	/// <summary>A list of blocks (the body or a cell's content); it always holds at least one paragraph.</summary>
	internal sealed class Container
	{
		public readonly List<Block> Blocks = new List<Block>();

		public Container(CharFormat format)
		{
			this.Blocks.Add(new Para(format));
		}

		public IEnumerable<Container> Descendants()
		{
			yield return this;
			foreach (TableBlock table in this.Blocks.OfType<TableBlock>())
			{
				foreach (RowModel row in table.Rows)
				{
					foreach (CellModel cell in row.Cells)
					{
						foreach (Container container in cell.Content.Descendants())
						{
							yield return container;
						}
					}
				}
			}
		}

		public IEnumerable<TableBlock> AllTables()
		{
			foreach (Block block in this.Blocks)
			{
				if (block is TableBlock table)
				{
					yield return table;
					foreach (RowModel row in table.Rows)
					{
						foreach (CellModel cell in row.Cells)
						{
							foreach (TableBlock inner in cell.Content.AllTables())
							{
								yield return inner;
							}
						}
					}
				}
			}
		}

		/// <summary>The index of the paragraph at or after a block index (a paragraph is added when none follows).</summary>
		public int ParaIndexAtOrAfter(int block)
		{
			for (int i = Math.Max(0, block); i < this.Blocks.Count; i++)
			{
				if (this.Blocks[i] is Para)
				{
					return i;
				}
			}
			this.Blocks.Add(new Para(new CharFormat()));
			return this.Blocks.Count - 1;
		}
	}
}

namespace DevExpress.XtraRichEdit.API.Native
{
	public enum ParagraphAlignment { Left, Right, Center, Justify }

	public enum TableBorderLineStyle { None, Nil, Single, Thick, Double, Dotted, Dashed, DotDash, DotDotDash, Triple }

	public enum UnderlineType { None, Single, Dotted, Dashed, Double, Thick }

	public partial class DocumentPosition : IComparable<DocumentPosition>
	{
		internal readonly Container Container;
		internal readonly int Block;
		internal readonly int Offset;

		internal DocumentPosition(Container container, int block, int offset)
		{
			this.Container = container;
			this.Block = block;
			this.Offset = offset;
		}

		/// <summary>
		/// ToInt here gives the block index times 100000 plus the offset, not the character index
		/// in the document that DevExpress returns, so its values only order positions and do not
		/// count text.
		/// </summary>
		public int ToInt() => this.Block * 100000 + this.Offset;

		public int CompareTo(DocumentPosition other)
		{
			int compare = this.Block.CompareTo(other.Block);
			return compare != 0 ? compare : this.Offset.CompareTo(other.Offset);
		}

		public override string ToString() => ToInt().ToString();
	}

	public partial class DocumentRange
	{
		internal DocumentRange(DocumentPosition start, DocumentPosition end)
		{
			this.Start = start;
			this.End = end;
		}

		public DocumentPosition Start { get; }
		public DocumentPosition End { get; }

		public int Length
		{
			get
			{
				Container container = this.Start.Container;
				int length = 0;
				for (int b = this.Start.Block; b <= this.End.Block && b < container.Blocks.Count; b++)
				{
					if (container.Blocks[b] is Para para)
					{
						int from = b == this.Start.Block ? this.Start.Offset : 0;
						int to = b == this.End.Block ? this.End.Offset : para.Length + 1;
						length += Math.Max(0, to - from);
					}
				}
				return length;
			}
		}

		public bool Contains(DocumentPosition position) => position.Container == this.Start.Container && position.CompareTo(this.Start) >= 0 && position.CompareTo(this.End) <= 0;

		internal static DocumentRange Whole(Container container)
		{
			int last = container.Blocks.Count - 1;
			int lastLength = container.Blocks[last] is Para para ? para.Length : 0;
			return new DocumentRange(new DocumentPosition(container, 0, 0), new DocumentPosition(container, last, lastLength));
		}
	}

	public partial class CharacterPropertiesBase
	{
		public string FontName { get; set; }
	}

	public partial class CharacterProperties : CharacterPropertiesBase
	{
		internal CharacterProperties(DocumentRange range)
		{
			this.Range = range;
		}

		internal DocumentRange Range { get; }
		public float? FontSize { get; set; }
		public bool? Bold { get; set; }
		public bool? Italic { get; set; }
		public UnderlineType? Underline { get; set; }
		public Color? ForeColor { get; set; }
		public Color? BackColor { get; set; }

		internal void ApplyTo(CharFormat format)
		{
			if (!string.IsNullOrEmpty(this.FontName))
			{
				format.FontName = this.FontName;
			}
			if (this.FontSize.HasValue && this.FontSize.Value > 0)
			{
				format.FontSize = this.FontSize.Value;
			}
			if (this.Bold.HasValue)
			{
				format.Bold = this.Bold.Value;
			}
			if (this.Italic.HasValue)
			{
				format.Italic = this.Italic.Value;
			}
			if (this.Underline.HasValue)
			{
				format.Underline = this.Underline.Value != UnderlineType.None;
			}
			if (this.ForeColor.HasValue)
			{
				format.ForeColor = this.ForeColor;
			}
			if (this.BackColor.HasValue)
			{
				format.BackColor = this.BackColor;
			}
		}
	}

	public partial class ParagraphProperties
	{
		internal ParagraphProperties(DocumentRange range)
		{
			this.Range = range;
		}

		internal DocumentRange Range { get; }
		public ParagraphAlignment? Alignment { get; set; }
	}

	public partial class TableBorder
	{
		internal readonly BorderModel Model;

		internal TableBorder(BorderModel model)
		{
			this.Model = model;
		}

		public TableBorderLineStyle LineStyle
		{
			get { return this.Model.LineStyle; }
			set { this.Model.LineStyle = value; }
		}

		public Color LineColor
		{
			get { return this.Model.LineColor; }
			set { this.Model.LineColor = value; }
		}

		public float LineThickness
		{
			get { return this.Model.LineThickness; }
			set { this.Model.LineThickness = value; }
		}
	}

	public partial class TableCellBorder : TableBorder
	{
		internal TableCellBorder(BorderModel model) : base(model)
		{
		}
	}

	public partial class TableCellBorders
	{
		internal TableCellBorders(CellModel cell)
		{
			this.Left = new TableCellBorder(cell.Left);
			this.Right = new TableCellBorder(cell.Right);
			this.Top = new TableCellBorder(cell.Top);
			this.Bottom = new TableCellBorder(cell.Bottom);
		}

		public TableCellBorder Left { get; }
		public TableCellBorder Right { get; }
		public TableCellBorder Top { get; }
		public TableCellBorder Bottom { get; }
	}

	public partial class TableCell
	{
		internal readonly CellModel Model;

		internal TableCell(TableRow row, CellModel model)
		{
			this.Row = row;
			this.Model = model;
		}

		public TableRow Row { get; }
		public Table Table => this.Row.Table;
		public int Index => this.Row.Model.Cells.IndexOf(this.Model);
		public DocumentRange ContentRange => DocumentRange.Whole(this.Model.Content);
		public DocumentRange Range => this.ContentRange;
		public TableCellBorders Borders => new TableCellBorders(this.Model);

		public Color BackgroundColor
		{
			get { return this.Model.Background ?? Color.Empty; }
			set { this.Model.Background = value.IsEmpty ? (Color?)null : value; }
		}
	}

	public partial class TableCellCollection : IEnumerable<TableCell>
	{
		private readonly TableRow row;

		internal TableCellCollection(TableRow row)
		{
			this.row = row;
		}

		public int Count => this.row.Model.Cells.Count;

		public TableCell this[int index] => new TableCell(this.row, this.row.Model.Cells[index]);

		public TableCell First => this.Count > 0 ? this[0] : null;

		public TableCell Last => this.Count > 0 ? this[this.Count - 1] : null;

		public IEnumerator<TableCell> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
			{
				yield return this[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class TableRow
	{
		internal readonly RowModel Model;

		internal TableRow(Table table, RowModel model)
		{
			this.Table = table;
			this.Model = model;
		}

		public Table Table { get; }
		public TableCellCollection Cells => new TableCellCollection(this);
		public int Index => this.Table.Model.Rows.IndexOf(this.Model);
		public TableCell FirstCell => this.Cells.First;
		public TableCell LastCell => this.Cells.Last;
		public DocumentRange Range => this.FirstCell?.ContentRange;

		/// <summary>Removes the row from its table.</summary>
		public void Delete() => this.Table.Model.Rows.Remove(this.Model);
	}

	public partial class TableRowCollection : IEnumerable<TableRow>
	{
		private readonly Table table;

		internal TableRowCollection(Table table)
		{
			this.table = table;
		}

		private List<RowModel> Rows => this.table.Model.Rows;

		public int Count => this.Rows.Count;

		public TableRow this[int index] => new TableRow(this.table, this.Rows[index]);

		public TableRow First => this.Count > 0 ? this[0] : null;

		public TableRow Last => this.Count > 0 ? this[this.Count - 1] : null;

		/// <summary>Adds a row at the end shaped like the last one.</summary>
		public TableRow Append()
		{
			RowModel row = this.Rows.Count > 0 ? this.Rows[this.Rows.Count - 1].CloneEmpty() : new RowModel();
			this.Rows.Add(row);
			return new TableRow(this.table, row);
		}

		/// <summary>Adds a row below the given one, shaped like it.</summary>
		public TableRow InsertAfter(int rowIndex)
		{
			RowModel row = this.Rows[rowIndex].CloneEmpty();
			this.Rows.Insert(rowIndex + 1, row);
			return new TableRow(this.table, row);
		}

		public TableRow InsertBefore(int rowIndex)
		{
			RowModel row = this.Rows[rowIndex].CloneEmpty();
			this.Rows.Insert(rowIndex, row);
			return new TableRow(this.table, row);
		}

		public void RemoveAt(int rowIndex) => this.Rows.RemoveAt(rowIndex);

		public IEnumerator<TableRow> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
			{
				yield return this[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class Table
	{
		internal readonly TableBlock Model;

		internal Table(TableBlock model)
		{
			this.Model = model;
		}

		public TableRowCollection Rows => new TableRowCollection(this);
		public TableRow FirstRow => this.Rows.First;
		public TableRow LastRow => this.Rows.Last;
		public TableCell this[int row, int column] => this.Rows[row].Cells[column];

		/// <summary>
		/// Empty in this stub; in DevExpress, BeginUpdate and EndUpdate bracket a batch of table
		/// changes, while here each edit takes effect at once and nothing checks that the calls
		/// pair up.
		/// </summary>
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}

		public override bool Equals(object obj) => obj is Table other && other.Model == this.Model;

		public override int GetHashCode() => this.Model.GetHashCode();
	}

	public partial class TableCollection : IEnumerable<Table>
	{
		private readonly SubDocument document;

		internal TableCollection(SubDocument document)
		{
			this.document = document;
		}

		private List<TableBlock> All => this.document.Body.AllTables().ToList();

		public int Count => this.All.Count;

		public Table this[int index] => new Table(this.All[index]);

		public Table First => this.Count > 0 ? this[0] : null;

		public IEnumerator<Table> GetEnumerator() => this.All.Select(t => new Table(t)).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class Paragraph
	{
		internal Paragraph(Container container, int block)
		{
			this.Container = container;
			this.Block = block;
		}

		internal Container Container { get; }
		internal int Block { get; }
		internal Para Model => (Para)this.Container.Blocks[this.Block];

		/// <summary>The paragraph with its mark: deleting it joins the next paragraph in its place.</summary>
		public DocumentRange Range
		{
			get
			{
				var start = new DocumentPosition(this.Container, this.Block, 0);
				int next = this.Block + 1;
				if (next < this.Container.Blocks.Count && this.Container.Blocks[next] is Para)
				{
					return new DocumentRange(start, new DocumentPosition(this.Container, next, 0));
				}
				return new DocumentRange(start, new DocumentPosition(this.Container, this.Block, this.Model.Length));
			}
		}

		public ParagraphAlignment Alignment
		{
			get { return this.Model.Alignment; }
			set { this.Model.Alignment = value; }
		}
	}

	public partial class ReadOnlyParagraphCollection : IEnumerable<Paragraph>
	{
		private readonly SubDocument document;

		internal ReadOnlyParagraphCollection(SubDocument document)
		{
			this.document = document;
		}

		private List<Paragraph> All => this.document.Body.Descendants().SelectMany(c => c.Blocks.Select((b, i) => new { b, i, c })).Where(x => x.b is Para).Select(x => new Paragraph(x.c, x.i)).ToList();

		public int Count => this.All.Count;

		public Paragraph this[int index] => this.All[index];

		/// <summary>The paragraph holding the position.</summary>
		public Paragraph Get(DocumentPosition position) => new Paragraph(position.Container, position.Container.ParaIndexAtOrAfter(position.Block));

		public IEnumerator<Paragraph> GetEnumerator() => this.All.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class ParagraphCollection : ReadOnlyParagraphCollection
	{
		internal ParagraphCollection(SubDocument document) : base(document)
		{
		}
	}

	public partial class DocumentImage
	{
		internal DocumentImage(Run run, DocumentRange range)
		{
			this.Run = run;
			this.Range = range;
		}

		internal Run Run { get; }
		public DocumentRange Range { get; }
		public Image Image => this.Run.Image;
		/// <summary>
		/// Setting Size changes nothing in this stub, while in DevExpress it resizes the image in
		/// the document.
		/// </summary>
		public SizeF Size { get; set; }
	}

	public partial class DocumentImageCollection : IEnumerable<DocumentImage>
	{
		private readonly SubDocument document;

		internal DocumentImageCollection(SubDocument document)
		{
			this.document = document;
		}

		/// <summary>Puts the image into the text at the position.</summary>
		public DocumentImage Insert(DocumentPosition position, Image image)
		{
			if (image == null)
			{
				throw new ArgumentNullException(nameof(image));
			}
			Container container = position.Container;
			int block = container.ParaIndexAtOrAfter(position.Block);
			var para = (Para)container.Blocks[block];
			int offset = Math.Min(position.Offset, para.Length);
			var run = new Run { Image = image, Format = para.FormatAt(offset).Clone() };
			para.Insert(offset, run);
			return new DocumentImage(run, new DocumentRange(new DocumentPosition(container, block, offset), new DocumentPosition(container, block, offset + 1)));
		}

		private IEnumerable<DocumentImage> All()
		{
			foreach (Container container in this.document.Body.Descendants())
			{
				for (int b = 0; b < container.Blocks.Count; b++)
				{
					if (container.Blocks[b] is Para para)
					{
						int offset = 0;
						foreach (Run run in para.Runs)
						{
							if (run.Image != null)
							{
								yield return new DocumentImage(run, new DocumentRange(new DocumentPosition(container, b, offset), new DocumentPosition(container, b, offset + 1)));
							}
							offset += run.Length;
						}
					}
				}
			}
		}

		public int Count => All().Count();

		public DocumentImage this[int index] => All().ElementAt(index);

		public IEnumerator<DocumentImage> GetEnumerator() => All().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>A document (body text with its tables); the edits are those the callers make.</summary>
	public partial class SubDocument
	{
		internal SubDocument()
		{
			this.Body = new Container(new CharFormat());
		}

		internal Container Body { get; set; }

		public DocumentRange Range => DocumentRange.Whole(this.Body);
		public TableCollection Tables => new TableCollection(this);
		public ParagraphCollection Paragraphs => new ParagraphCollection(this);
		public DocumentImageCollection Images => new DocumentImageCollection(this);

		public string Text => GetText(this.Range);

		/// <summary>Inserts text (line breaks start new paragraphs); returns the range of the new text.</summary>
		public DocumentRange InsertText(DocumentPosition position, string text)
		{
			Container container = position.Container;
			int block = container.ParaIndexAtOrAfter(position.Block);
			if (block != position.Block)
			{
				// The position stood on a table: the text goes into a new paragraph before it.
				var before = new Para(new CharFormat());
				container.Blocks.Insert(position.Block, before);
				block = position.Block;
			}
			var para = (Para)container.Blocks[block];
			int offset = Math.Min(position.Offset, para.Length);
			var start = new DocumentPosition(container, block, offset);
			string[] lines = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					Para tail = para.SplitOff(offset);
					container.Blocks.Insert(block + 1, tail);
					block++;
					para = tail;
					offset = 0;
				}
				if (lines[i].Length > 0)
				{
					para.Insert(offset, new Run { Text = lines[i], Format = para.FormatAt(offset).Clone() });
					offset += lines[i].Length;
				}
			}
			return new DocumentRange(start, new DocumentPosition(container, block, offset));
		}

		public DocumentRange AppendText(string text)
		{
			DocumentRange whole = this.Range;
			return InsertText(whole.End, text);
		}

		public DocumentRange InsertParagraph(DocumentPosition position) => InsertText(position, "\n");

		public string GetText(DocumentRange range)
		{
			var text = new StringBuilder();
			Container container = range.Start.Container;
			for (int b = range.Start.Block; b <= range.End.Block && b < container.Blocks.Count; b++)
			{
				if (container.Blocks[b] is Para para)
				{
					string paraText = para.Text;
					int from = b == range.Start.Block ? Math.Min(range.Start.Offset, paraText.Length) : 0;
					int to = b == range.End.Block ? Math.Min(range.End.Offset, paraText.Length) : paraText.Length;
					if (b > range.Start.Block)
					{
						text.Append("\r\n");
					}
					text.Append(paraText.Substring(from, Math.Max(0, to - from)));
				}
				else if (container.Blocks[b] is TableBlock table)
				{
					foreach (RowModel row in table.Rows)
					{
						text.Append("\r\n");
						text.Append(string.Join("\t", row.Cells.Select(c => GetText(DocumentRange.Whole(c.Content))).ToArray()));
					}
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// The returned properties all start null in this stub, rather than holding the range's
		/// current values as DevExpress reports them; nothing changes until EndUpdateCharacters
		/// applies them.
		/// </summary>
		public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties(range);

		/// <summary>Applies the character properties to their range (the text in it, and the cells of the tables in it).</summary>
		public void EndUpdateCharacters(CharacterProperties properties)
		{
			ForEachSpan(properties.Range, (para, from, to, whole) =>
			{
				int first = para.SplitAt(from);
				int last = para.SplitAt(to);
				for (int i = first; i < last; i++)
				{
					properties.ApplyTo(para.Runs[i].Format);
				}
				if (to >= para.Length)
				{
					properties.ApplyTo(para.MarkFormat);
				}
			});
		}

		public ParagraphProperties BeginUpdateParagraphs(DocumentRange range) => new ParagraphProperties(range);

		public void EndUpdateParagraphs(ParagraphProperties properties)
		{
			ForEachSpan(properties.Range, (para, from, to, whole) =>
			{
				if (properties.Alignment.HasValue)
				{
					para.Alignment = properties.Alignment.Value;
				}
			});
		}

		/// <summary>Calls back for each paragraph part in the range, going into the tables it holds.</summary>
		private static void ForEachSpan(DocumentRange range, Action<Para, int, int, bool> action)
		{
			Container container = range.Start.Container;
			for (int b = range.Start.Block; b <= range.End.Block && b < container.Blocks.Count; b++)
			{
				if (container.Blocks[b] is Para para)
				{
					int from = b == range.Start.Block ? range.Start.Offset : 0;
					int to = b == range.End.Block ? range.End.Offset : para.Length;
					action(para, Math.Min(from, para.Length), Math.Min(to, para.Length), false);
				}
				else if (container.Blocks[b] is TableBlock table)
				{
					foreach (CellModel cell in table.Rows.SelectMany(r => r.Cells))
					{
						ForEachSpan(DocumentRange.Whole(cell.Content), action);
					}
				}
			}
		}

		/// <summary>Removes the range; a removed paragraph mark joins the next paragraph to this one.</summary>
		public void Delete(DocumentRange range)
		{
			Container container = range.Start.Container;
			int startBlock = range.Start.Block;
			int endBlock = Math.Min(range.End.Block, container.Blocks.Count - 1);
			// In this stub a range that starts on a table is left as it is, whereas DevExpress
			// deletes the table with the range.
			if (!(container.Blocks[startBlock] is Para first))
			{
				return;
			}
			if (startBlock == endBlock)
			{
				first.Remove(Math.Min(range.Start.Offset, first.Length), Math.Min(range.End.Offset, first.Length));
				return;
			}
			first.Remove(Math.Min(range.Start.Offset, first.Length), first.Length);
			var last = container.Blocks[endBlock] as Para;
			if (last != null)
			{
				last.Remove(0, Math.Min(range.End.Offset, last.Length));
				first.Runs.AddRange(last.Runs);
				first.MarkFormat = last.MarkFormat;
			}
			container.Blocks.RemoveRange(startBlock + 1, endBlock - startBlock);
		}

		/// <summary>
		/// In this stub tables in the body add no characters to the count, unlike DevExpress, whose
		/// positions also run through the text of table cells.
		/// </summary>
		public DocumentPosition CreatePosition(int start)
		{
			// Positions count characters through the body's paragraphs, each mark counting one.
			int remaining = start;
			for (int b = 0; b < this.Body.Blocks.Count; b++)
			{
				if (this.Body.Blocks[b] is Para para)
				{
					if (remaining <= para.Length)
					{
						return new DocumentPosition(this.Body, b, remaining);
					}
					remaining -= para.Length + 1;
				}
			}
			return this.Range.End;
		}

		public DocumentRange CreateRange(DocumentPosition start, int length)
		{
			Container container = start.Container;
			int block = start.Block;
			int offset = start.Offset + length;
			while (block < container.Blocks.Count && container.Blocks[block] is Para para && offset > para.Length && block + 1 < container.Blocks.Count)
			{
				offset -= para.Length + 1;
				block++;
			}
			return new DocumentRange(start, new DocumentPosition(container, block, Math.Max(0, offset)));
		}

		/// <summary>
		/// Empty in this stub, unlike DevExpress, where these bracket a batch of document edits;
		/// here each edit applies at once.
		/// </summary>
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}
	}

	public partial class Document : SubDocument
	{
		internal Document()
		{
		}

		/// <summary>
		/// In this stub each read gives a fresh object that nothing applies, so setting a property
		/// on it changes no defaults, unlike DevExpress, where it sets the document's default
		/// character format.
		/// </summary>
		public CharacterProperties DefaultCharacterProperties => new CharacterProperties(this.Range);
	}
}
