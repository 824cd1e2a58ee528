/*
 * Event handlers for the quoting settings form, working on the shared quotingSettings field. Tax
 * rows are edited in that field's list and the grid is rebound after each change. Standard font
 * and color dialogs update the preview boxes, and those boxes then act as the store that
 * CollectSettings reads. Templates are snapshots from CollectSettings kept in
 * quotingSettings.TemplateList, and picking one in the combo reapplies it through ApplySettings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CYLERIA.Lang.Quoting;
using CYLERIA.Utils.Quoting;
using Microsoft.VisualBasic;

namespace CYLERIA.UI.Forms.Quoting
{
	public partial class FormQuotingSettings : XtraForm
	{
		/// <summary>
		/// Builds a fresh settings object from the current control values; AddTemplate uses it to
		/// snapshot the form. LogoData is set only when a logo image is present.
		/// </summary>
		private QuotingSettingsObject CollectSettings()
		{
			QuotingSettingsObject o = new QuotingSettingsObject();

			if (logoPicture.Image != null)
				o.LogoData = ConvertImageToBase64(logoPicture.Image);

			o.CompanyAddress = companyAddressMemo.Text;
			o.Currencies = currenciesMemo.Text;
			// The tax rows are copied from quotingSettings, so later rows added, removed or edited
			// on the form do not reach this object.
			o.TaxSettings = quotingSettings.TaxSettings.Select(t => new TaxSettings { Name = t.Name, Value = t.Value, Enabled = t.Enabled }).ToList();
			o.SalesTaxNumber = salesTaxNumberEdit.Text;
			o.Disclaimer = disclaimerMemo.Text;
			o.Prefix = prefixEdit.Text;
			o.Suffix = suffixEdit.Text;
			// Convert.ToInt32 rounds a fractional value to the nearest integer with halves going
			// to even, so 3.5 becomes 4 and 2.5 becomes 2.
			o.MinDigits = Convert.ToInt32(minDigitsSpin.Value);
			o.EmailBody = emailBodyMemo.Text;

			// Name, bold, italic and size all come from the font shown on the box, not from a
			// separate field.
			o.DocumentFont = documentFontBox.Font.Name;
			o.DocumentFontProperties.IsBold = documentFontBox.Font.Bold;
			o.DocumentFontProperties.IsItalic = documentFontBox.Font.Italic;
			o.DocumentFontSize = documentFontBox.Font.Size;

			o.HeaderFont = headerFontBox.Font.Name;
			o.HeaderFontProperties.IsBold = headerFontBox.Font.Bold;
			o.HeaderFontProperties.IsItalic = headerFontBox.Font.Italic;
			o.HeaderFontSize = headerFontBox.Font.Size;

			o.CompanyHeaderFont = companyHeaderFontBox.Font.Name;
			o.CompanyHeaderFontProperties.IsBold = companyHeaderFontBox.Font.Bold;
			o.CompanyHeaderFontProperties.IsItalic = companyHeaderFontBox.Font.Italic;
			o.CompanyHeaderFontSize = companyHeaderFontBox.Font.Size;

			// ToArgb packs alpha, red, green and blue into one int.
			o.HeaderBackgroundColor = headerBackColorBox.BackColor.ToArgb();
			o.HeaderForegroundColor = headerForeColorBox.ForeColor.ToArgb();

			o.QuoteNumber = quoteNumberSpin.Value.ToString();

			return o;
		}

		private void OnCloseClick(object a, EventArgs b)
		{
			Close();
		}

		private void AddTaxClick(object a, EventArgs b)
		{
			// The new row has default values, and the grid only shows it after the rebind.
			quotingSettings.TaxSettings.Add(new TaxSettings());
			BindTaxSettings(quotingSettings);
		}

		private void RemoveTaxClick(object a, EventArgs b)
		{
			// A negative handle means no data row is focused. The handle is mapped to a data
			// source index because the grid's row order can differ from the list's order.
			if (taxGridView.FocusedRowHandle >= 0)
			{
				quotingSettings.TaxSettings.RemoveAt(taxGridView.GetDataSourceRowIndex(taxGridView.FocusedRowHandle));
				BindTaxSettings(quotingSettings);
			}
		}

		private void PickHeaderFont(object a, EventArgs b)
		{
			// The dialog opens on the current font, and the box changes only when the user
			// confirms.
			var fd = new FontDialog();
			if (headerFontBox.Font != null)
				fd.Font = headerFontBox.Font;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				headerFontBox.Font = fd.Font;
			}
		}
		
		private void PickDocumentFont(object a, EventArgs b)
		{
			var fd = new FontDialog();
			if (documentFontBox.Font != null)
				fd.Font = documentFontBox.Font;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				documentFontBox.Font = fd.Font;
			}
		}

		private void PickPrimaryColor(object a, EventArgs b)
		{
			var cd = new ColorDialog();
			if (cd.ShowDialog() == DialogResult.OK)
			{
				headerBackColorBox.BackColor = cd.Color;
				headerForeColorBox.BackColor = cd.Color;
			}
		}

		private void PickFontColor(object a, EventArgs b)
		{
			var cd = new ColorDialog();
			if (cd.ShowDialog() == DialogResult.OK)
			{
				headerBackColorBox.ForeColor = cd.Color;
				headerForeColorBox.ForeColor = cd.Color;
			}
		}

		private void PickCompanyHeaderFont(object a, EventArgs b)
		{
			var fd = new FontDialog();
			if (companyHeaderFontBox.Font != null)
				fd.Font = companyHeaderFontBox.Font;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				companyHeaderFontBox.Font = fd.Font;
			}
		}

		private void AddTemplate(object a, EventArgs b)
		{
			// InputBox returns an empty string on cancel, so cancelling and giving no name both
			// stop here.
			string resp = Interaction.InputBox(Labels.msgInputName, "", "", -1, -1);
			if (string.IsNullOrEmpty(resp))
				return;

			// Names are compared after trimming, so " Std" replaces "Std ". The new template keeps
			// the untrimmed name while the combo shows the trimmed one.
			if (quotingSettings.TemplateList.FirstOrDefault(t => t.Name.Trim() == resp.Trim()) != null)
				quotingSettings.TemplateList.RemoveAll(t => t.Name.Trim() == resp.Trim());

			QuotingSettingsObject o = CollectSettings();
			o.Name = resp;

			quotingSettings.TemplateList.Add(o);
			BindTemplateList();
			templateCombo.Text = resp.Trim();
		}

		private void DeleteTemplate(object a, EventArgs b)
		{
			string sName = templateCombo.Text;
			// This match uses the exact combo text with no trimming.
			quotingSettings.TemplateList.RemoveAll(t => t.Name == sName);
			templateCombo.Text = "";
			BindTemplateList();
		}

		private void LoadSelectedTemplate(object a, EventArgs b)
		{
			// SelectedItem is not a settings object when the user has only typed text, and then
			// nothing is applied.
			QuotingSettingsObject o = templateCombo.SelectedItem as QuotingSettingsObject;
			if (o != null)
				ApplySettings(o);
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
