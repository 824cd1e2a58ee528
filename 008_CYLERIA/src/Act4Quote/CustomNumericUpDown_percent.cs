/*
 * A NumericUpDown that shows its value followed by a percent sign, so 15 displays as 15%.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Act4Quote
{
	public class CustomNumericUpDown_percent : NumericUpDown
	{
		protected override void UpdateEditText()
		{
			this.Text = (this.Value.ToString() + "%");
		}

		public CustomNumericUpDown_percent()
		{
		}
	}

}
