// Stand-in for DevExpress WinForms (XtraBars): members the 003 plug-in's forms set beyond the
// base stand-in (the ribbon's application caption the template editor extends).
namespace DevExpress.XtraBars.Ribbon
{
	public partial class RibbonControl
	{
		/// <summary>Caption shown for the application in the ribbon's title.</summary>
		public string ApplicationCaption { get; set; }
	}
}

namespace DevExpress.XtraTab
{
	public partial class XtraTabControl
	{
		/// <summary>The tab control's own appearance (back colour and its use flag), as the settings form sets it.</summary>
		public new DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
	}
}
