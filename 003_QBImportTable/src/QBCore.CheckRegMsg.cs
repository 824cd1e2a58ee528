/*
 * Shows the license reminder button in red, with the whole days remaining until the expiry date
 * fetched from the class object.
 */
using System;
using System.Drawing;
using Act.UI;

namespace QBImportTable
{
	public partial class QBCore : IPlugin 
	{
        private void CheckRegMsg()
        {
            m_qbmgr.ClassObject.GetExpiryDay(out DateTime dtExpiry);
            DateTime dtNow = DateTime.Now;

            btnLicenseReminder.Visible = true;
            // TimeSpan.Days truncates toward zero, so 1.9 days shows 1, and an already-past expiry
            // shows 0 or a negative count.
            btnLicenseReminder.Text = string.Format("License will expire in {0} Day(s).", (dtExpiry - dtNow).Days);
            btnLicenseReminder.ForeColor = Color.Red;
        }
    }
}
