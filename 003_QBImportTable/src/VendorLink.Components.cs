/*
 * Part of the VendorLink form: a button handler fills the fourth cell of every grid row with one
 * looked-up value, and disposal releases the form's component container.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Act.UI;

namespace QBImportTable
{
	public partial class VendorLink : DevExpress.XtraEditors.XtraForm
	{
		public IContainer components;

		public DataGridView grid_QBBuild;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_SkipCreate_Click(object sender, EventArgs e)
		{
			// Any exception ends the loop silently, so rows after a failing one keep their old
			// values.
			try
			{
				for (int num = 0; num < grid_QBBuild.Rows.Count; num++)
				{
					grid_QBBuild.Rows[num].Cells[3].Value = GetLookupValue(21488);
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
