// Stand-in for DevExpress (DevExpress.XtraRichEdit): the members 003's template editor sets beyond
// the base stand-in - the mail-merge data source of the rich-edit control's options.
namespace DevExpress.XtraRichEdit
{
	public partial class RichEditControlOptions
	{
		/// <summary>Where merge fields of the document take their values from.</summary>
		public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
	}

	public partial class RichEditMailMergeOptions
	{
		/// <summary>The records (a list or a table) the merge fields are filled from.</summary>
		public object DataSource { get; set; }
	}
}
