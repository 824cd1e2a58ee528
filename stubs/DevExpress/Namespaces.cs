// Stand-in for DevExpress: namespaces that files of 003 and 008 name in using lines without using a
// type from them. A namespace exists for the compiler only through a public type, so each holds one
// empty marker class; nothing calls these.

namespace DevExpress.Data.Filtering
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Data.Mask.Internal
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Export.Xl
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Printing
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Skins
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Utils.Drawing
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Utils.Editors
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.Utils.Extensions
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraBars.Alerter
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraBars.Docking
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraBars.ViewInfo
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.ButtonPanel
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Filter
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Filtering.ExpressionEditorForms
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Filtering.Templates.CriteriaToControlConverters
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Internal
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.Registrator
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Columns.Serializer
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Editors
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Filter
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Menu
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Registrator
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Scrolling
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraLayout
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraPrinting.Native.LayoutAdjustment
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraPrintingLinks
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraRichEdit.Model
{
	public static partial class DevExpressStandInNamespace
	{
	}
}

namespace DevExpress.XtraSplashScreen
{
	public static partial class DevExpressStandInNamespace
	{
	}
}
