// Stand-in for DevExpress (DevExpress.XtraRichEdit, .Commands, .Services): RichEditDocumentServer
// (load, save, PDF export of a document the code fills) and RichEditControl over a WinForms
// RichTextBox, with the file commands and the command factory service 003's template editor replaces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Services;
using Container = DevExpress.XtraRichEdit.Model.Container;

namespace DevExpress.XtraRichEdit
{
	public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc, FlatOpc }

	public enum RichEditViewType { Simple, Draft, PrintLayout }

	public enum DocumentLayoutUnit { Document, Twip, Pixel, Point, Millimeter }

	public enum RichEditRulerVisibility { Auto, Visible, Hidden }

	public partial class RulerOptions
	{
		public RichEditRulerVisibility Visibility { get; set; }
	}

	public partial class DocumentSaveOptions
	{
		public string CurrentFileName { get; set; } = "";
		public DocumentFormat CurrentFormat { get; set; } = DocumentFormat.Undefined;
	}

	public partial class RichEditControlOptions
	{
		public RulerOptions HorizontalRuler { get; } = new RulerOptions();
		public RulerOptions VerticalRuler { get; } = new RulerOptions();
		public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
	}

	/// <summary>Reads and writes a document in the stand-in's formats.</summary>
	internal static class DocumentIO
	{
		internal static Container Read(byte[] bytes, DocumentFormat format)
		{
			// Only text is parsed: a binary Word file throws, and OpenXml, OpenDocument and other
			// package formats reach the default branch and are decoded as text, where DevExpress
			// reads each of these formats.
			if (bytes.Length >= 4 && bytes[0] == 0xD0 && bytes[1] == 0xCF && bytes[2] == 0x11 && bytes[3] == 0xE0)
			{
				throw new NotSupportedException("A binary Word document cannot be read by the DevExpress stand-in; it keeps documents as HTML.");
			}
			string text = DecodeText(bytes);
			switch (format)
			{
				case DocumentFormat.PlainText:
					return HtmlDocument.ReadText(text);
				case DocumentFormat.Rtf:
					// RTF is reduced to its plain text here, so fonts, styles and tables are lost,
					// unlike DevExpress, which keeps them.
					return HtmlDocument.ReadText(RtfToText(text));
				default:
					if (text.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
					{
						return HtmlDocument.ReadText(RtfToText(text));
					}
					return text.IndexOf('<') >= 0 ? HtmlDocument.Read(text) : HtmlDocument.ReadText(text);
			}
		}

		internal static byte[] Write(Container body, DocumentFormat format)
		{
			switch (format)
			{
				case DocumentFormat.PlainText:
					return Encoding.UTF8.GetBytes(HtmlDocument.WriteText(body));
				case DocumentFormat.Rtf:
					return Encoding.ASCII.GetBytes(TextToRtf(HtmlDocument.WriteText(body)));
				default:
					return Encoding.UTF8.GetBytes(HtmlDocument.Write(body));
			}
		}

		private static string DecodeText(byte[] bytes)
		{
			using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
			{
				return reader.ReadToEnd();
			}
		}

		internal static string RtfToText(string rtf)
		{
			using (var box = new RichTextBox())
			{
				box.Rtf = rtf;
				return box.Text;
			}
		}

		internal static string TextToRtf(string text)
		{
			var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs22 ");
			foreach (char c in text.Replace("\r\n", "\n"))
			{
				if (c == '\n')
				{
					rtf.Append("\\par\n");
				}
				else if (c == '\\' || c == '{' || c == '}')
				{
					rtf.Append('\\').Append(c);
				}
				else if (c > 127)
				{
					rtf.Append("\\u").Append((int)(short)c).Append('?');
				}
				else
				{
					rtf.Append(c);
				}
			}
			rtf.Append('}');
			return rtf.ToString();
		}
	}

	public partial class RichEditDocumentServer : IDisposable
	{
		public RichEditDocumentServer()
		{
		}

		public Document Document { get; } = new Document();

		public string Text
		{
			get { return this.Document.Text; }
			set { this.Document.Body = HtmlDocument.ReadText(value); }
		}

		public string HtmlText
		{
			get { return HtmlDocument.Write(this.Document.Body); }
			set { this.Document.Body = HtmlDocument.Read(value); }
		}

		public bool Modified { get; set; }

		public bool LoadDocument(string fileName, DocumentFormat format)
		{
			this.Document.Body = DocumentIO.Read(File.ReadAllBytes(fileName), format);
			this.Modified = false;
			return true;
		}

		public bool LoadDocument(string fileName) => LoadDocument(fileName, FormatOf(fileName));

		public bool LoadDocument(Stream stream, DocumentFormat format)
		{
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				this.Document.Body = DocumentIO.Read(copy.ToArray(), format);
			}
			this.Modified = false;
			return true;
		}

		public void SaveDocument(string fileName, DocumentFormat format)
		{
			File.WriteAllBytes(fileName, DocumentIO.Write(this.Document.Body, format));
			this.Modified = false;
		}

		public void SaveDocument(Stream stream, DocumentFormat format)
		{
			byte[] bytes = DocumentIO.Write(this.Document.Body, format);
			stream.Write(bytes, 0, bytes.Length);
			this.Modified = false;
		}

		public void ExportToPdf(Stream stream, PdfExportOptions options) => new PdfExporter().Export(this.Document.Body, stream, options);

		public void ExportToPdf(Stream stream) => ExportToPdf(stream, new PdfExportOptions());

		public void ExportToPdf(string fileName, PdfExportOptions options)
		{
			using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				ExportToPdf(stream, options);
			}
		}

		public void ExportToPdf(string fileName) => ExportToPdf(fileName, new PdfExportOptions());

		public void BeginUpdate() => this.Document.BeginUpdate();

		public void EndUpdate() => this.Document.EndUpdate();

		public void Dispose()
		{
		}

		/// <summary>
		/// Only these six extensions are mapped; others, such as .odt or .mht, give Undefined,
		/// which Read then treats as HTML or plain text by the content it finds.
		/// </summary>
		internal static DocumentFormat FormatOf(string fileName)
		{
			switch (Path.GetExtension(fileName ?? "").ToLowerInvariant())
			{
				case ".txt":
					return DocumentFormat.PlainText;
				case ".rtf":
					return DocumentFormat.Rtf;
				case ".htm":
				case ".html":
					return DocumentFormat.Html;
				case ".doc":
					return DocumentFormat.Doc;
				case ".docx":
					return DocumentFormat.OpenXml;
				default:
					return DocumentFormat.Undefined;
			}
		}
	}

	public interface IRichEditControl
	{
	}

	/// <summary>The editor: a RichTextBox showing the document's text, with the file commands and services.</summary>
	public partial class RichEditControl : Control, IRichEditControl, ISupportInitialize
	{
		private readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public RichEditControl()
		{
			this.Controls.Add(this.box);
			this.box.TextChanged += (s, e) =>
			{
				this.Modified = true;
				OnTextChanged(e);
			};
			this.services[typeof(IRichEditCommandFactoryService)] = new RichEditCommandFactoryService(this);
			this.Size = new Size(400, 200);
		}

		public RichEditControlOptions Options { get; } = new RichEditControlOptions();
		public RichEditViewType ActiveViewType { get; set; }
		public DocumentLayoutUnit LayoutUnit { get; set; }
		public bool Modified { get; set; }

		public bool ReadOnly
		{
			get { return this.box.ReadOnly; }
			set { this.box.ReadOnly = value; }
		}

		public override string Text
		{
			get { return this.box.Text; }
			set
			{
				this.box.Text = value ?? "";
				this.Modified = false;
			}
		}

		public string RtfText
		{
			get { return this.box.Rtf; }
			set { this.box.Rtf = value ?? ""; }
		}

		/// <summary>The text as HTML, one paragraph per line.</summary>
		public string HtmlText
		{
			// Only the plain text goes out, one p element per line with an empty line as a
			// non-breaking space; DevExpress writes the document's formatting too.
			get
			{
				var html = new StringBuilder("<html><body>");
				foreach (string line in this.box.Text.Replace("\r\n", "\n").Split('\n'))
				{
					html.Append("<p>").Append(line.Length == 0 ? "&nbsp;" : WebUtility.HtmlEncode(line)).Append("</p>");
				}
				html.Append("</body></html>");
				return html.ToString();
			}
			set { ShowDocument(HtmlDocument.Read(value ?? "")); }
		}

		/// <summary>Shows a document's text (table cells separated by tabs).</summary>
		private void ShowDocument(Container body)
		{
			var document = new Document { Body = body };
			this.box.Text = document.GetText(document.Range).TrimStart('\r', '\n');
		}

		public void LoadDocument(string fileName, DocumentFormat format)
		{
			if (format == DocumentFormat.Rtf)
			{
				this.box.Rtf = File.ReadAllText(fileName);
			}
			else
			{
				ShowDocument(DocumentIO.Read(File.ReadAllBytes(fileName), format));
			}
			this.Options.DocumentSaveOptions.CurrentFileName = fileName;
			this.Options.DocumentSaveOptions.CurrentFormat = format;
			this.Modified = false;
		}

		public void LoadDocument(string fileName) => LoadDocument(fileName, RichEditDocumentServer.FormatOf(fileName));

		public void LoadDocumentTemplate(string fileName, DocumentFormat format)
		{
			LoadDocument(fileName, format);
			this.Options.DocumentSaveOptions.CurrentFileName = "";
		}

		public void SaveDocument(string fileName, DocumentFormat format)
		{
			if (format == DocumentFormat.Rtf)
			{
				File.WriteAllText(fileName, this.box.Rtf);
			}
			else
			{
				// Only the box's plain text is saved, so formatting is lost, and a Doc or OpenXml
				// format still gets HTML bytes from Write; DevExpress writes a real file of the
				// chosen format.
				File.WriteAllBytes(fileName, DocumentIO.Write(HtmlDocument.ReadText(this.box.Text), format));
			}
			this.Options.DocumentSaveOptions.CurrentFileName = fileName;
			this.Modified = false;
		}

		/// <summary>
		/// Only the command factory is registered in the constructor, so any other service type
		/// gives null unless ReplaceService stored it; DevExpress registers many built-in services.
		/// </summary>
		public T GetService<T>() where T : class => this.services.TryGetValue(typeof(T), out object service) ? (T)service : null;

		public void ReplaceService<T>(T service) where T : class => this.services[typeof(T)] = service;

		/// <summary>Runs a command made by the current command factory service.</summary>
		public void ExecuteCommand(RichEditCommandId id) => GetService<IRichEditCommandFactoryService>()?.CreateCommand(id)?.Execute();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace DevExpress.XtraRichEdit.Services
{
	public interface IRichEditCommandFactoryService
	{
		RichEditCommand CreateCommand(RichEditCommandId id);
	}

	internal sealed class RichEditCommandFactoryService : IRichEditCommandFactoryService
	{
		private readonly RichEditControl control;

		internal RichEditCommandFactoryService(RichEditControl control)
		{
			this.control = control;
		}

		public RichEditCommand CreateCommand(RichEditCommandId id)
		{
			if (id == RichEditCommandId.FileSave)
			{
				return new SaveDocumentCommand(this.control);
			}
			if (id == RichEditCommandId.FileSaveAs)
			{
				return new SaveDocumentAsCommand(this.control);
			}
			if (id == RichEditCommandId.FileOpen)
			{
				return new LoadDocumentCommand(this.control);
			}
			// Each id other than the three file commands gets the do-nothing field-code command,
			// whereas DevExpress builds the command that belongs to the id.
			return new ShowAllFieldCodesCommand(this.control);
		}
	}
}

namespace DevExpress.XtraRichEdit.Commands
{
	public partial struct RichEditCommandId : IEquatable<RichEditCommandId>
	{
		private readonly int id;

		private RichEditCommandId(int id)
		{
			this.id = id;
		}

		public static readonly RichEditCommandId None = new RichEditCommandId(0);
		public static readonly RichEditCommandId FileOpen = new RichEditCommandId(1);
		public static readonly RichEditCommandId FileSave = new RichEditCommandId(2);
		public static readonly RichEditCommandId FileSaveAs = new RichEditCommandId(3);
		public static readonly RichEditCommandId ShowAllFieldCodes = new RichEditCommandId(4);

		public bool Equals(RichEditCommandId other) => this.id == other.id;

		public override bool Equals(object obj) => obj is RichEditCommandId other && Equals(other);

		public override int GetHashCode() => this.id;

		public static bool operator ==(RichEditCommandId a, RichEditCommandId b) => a.id == b.id;

		public static bool operator !=(RichEditCommandId a, RichEditCommandId b) => a.id != b.id;
	}

	public abstract partial class RichEditCommand
	{
		protected RichEditCommand(IRichEditControl control)
		{
			this.Control = control;
		}

		public IRichEditControl Control { get; }

		public virtual void Execute() => ExecuteCore();

		protected abstract void ExecuteCore();
	}

	/// <summary>Save As: asks for a file and saves the editor's document there.</summary>
	public partial class SaveDocumentAsCommand : RichEditCommand
	{
		public SaveDocumentAsCommand(IRichEditControl control) : base(control)
		{
		}

		protected override void ExecuteCore()
		{
			using (var dialog = new SaveFileDialog())
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					((RichEditControl)this.Control).SaveDocument(dialog.FileName, RichEditDocumentServer.FormatOf(dialog.FileName));
				}
			}
		}
	}

	/// <summary>Save: writes to the current file, or asks for one.</summary>
	public partial class SaveDocumentCommand : RichEditCommand
	{
		public SaveDocumentCommand(IRichEditControl control) : base(control)
		{
		}

		protected override void ExecuteCore()
		{
			var control = (RichEditControl)this.Control;
			string fileName = control.Options.DocumentSaveOptions.CurrentFileName;
			if (string.IsNullOrEmpty(fileName))
			{
				new SaveDocumentAsCommand(control).Execute();
				return;
			}
			control.SaveDocument(fileName, control.Options.DocumentSaveOptions.CurrentFormat);
		}
	}

	/// <summary>Open: asks for a file and loads it into the editor.</summary>
	public partial class LoadDocumentCommand : RichEditCommand
	{
		public LoadDocumentCommand(IRichEditControl control) : base(control)
		{
		}

		protected override void ExecuteCore()
		{
			using (var dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					((RichEditControl)this.Control).LoadDocument(dialog.FileName);
				}
			}
		}
	}

	/// <summary>Field codes are shown as they are written in the text, so there is nothing to switch.</summary>
	public partial class ShowAllFieldCodesCommand : RichEditCommand
	{
		public ShowAllFieldCodesCommand(IRichEditControl control) : base(control)
		{
		}

		protected override void ExecuteCore()
		{
		}
	}
}

namespace DevExpress.Utils
{
	public static partial class Guard
	{
		public static void ArgumentNotNull(object value, string name)
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
		}
	}
}
