/*
 * Holds a currency's name and a flag marking it as the default, both freely settable.
 */
using Act4Quote;

namespace Act4Quote
{//begin-namespace
	public class CurrencyObject
	{//begin-CurrencyObject

		public string Name { get => _Name; set => _Name = value; }
		private string _Name;

		public bool IsDefault { get => isDefault; set => isDefault = value; }
		private bool isDefault;

		/// <summary>
		/// Name stays null and IsDefault false until assigned.
		/// </summary>
		public CurrencyObject()
        {
        }

    }//end-CurrencyObject

}//end-namespace
