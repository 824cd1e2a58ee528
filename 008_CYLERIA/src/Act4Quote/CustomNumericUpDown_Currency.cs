/*
 * A NumericUpDown that shows its value with a leading dollar sign, so 5 displays as $5.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Act4Quote
{
	public class CustomNumericUpDown_Currency : NumericUpDown
	{
		protected override void UpdateEditText()
		{
			this.Text = ("$" + this.Value.ToString());
		}
		public CustomNumericUpDown_Currency()
		{
		}
	}

}
