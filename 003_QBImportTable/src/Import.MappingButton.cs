/*
 * Opens the SetMapping dialog only while actApplication is running, then passes it to
 * StartMapping.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable
{
	public partial class Import : System.Windows.Forms.Form
	{

		public void btn_Mapping_Click(object sender, EventArgs e)
		{            
            if(!actApplication.IsRunning())
                return;

            SetMapping setMap = new SetMapping();

            setMap.ShowDialog();

            // Runs once the modal dialog closes, whatever its result.
            StartMapping(setMap);
        }

    }
}
