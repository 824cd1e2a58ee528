#pragma warning disable DX0001
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CYLERIA.Utils.Quoting;
using Act.Framework;
using DevExpress.XtraPrinting;

namespace CYLERIA.UI.Forms.Quoting
{
	public partial class FormQuotingSettings : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Returns the setting with the given name, or null
		/// </summary>
		/// <param name="sName"></param>
		public QuotingSettingsObject GetSetting(string sName)
		{
			QuotingSettingsObject result = null;
			// A null list is treated like an empty one, so callers get null rather than an
			// exception.
			if (qsiList != null) {
				// Find returns the first setting whose Name equals sName exactly (case-sensitive),
				// or null when none match; duplicates after the first are never returned.
				result = qsiList.Find(x => x.Name == sName);
			}
			return result;
        }//GetSetting(sName)

	}//class
}//ns
