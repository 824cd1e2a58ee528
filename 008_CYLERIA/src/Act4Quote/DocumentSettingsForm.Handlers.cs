/*
 * Handles events for a settings form that edit the shared Configuration lists of currencies and
 * templates, and that set two fonts through one shared font dialog. The currency handlers change
 * Configuration.CurrencyList and then rebuild the grid with PopulateCurrencyGrid. They use a grid
 * row's index as the list index, so rows must stay in list order. The template handlers copy the
 * form's fields into a TemplateItem on save and copy them back on load. RefreshTemplateList keeps
 * languageComboBox in step with Configuration.TemplateList.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Act4Quote
{
	public partial class DocumentSettingsForm : Form
	{
		private void OnChooseFontClick(object sender, EventArgs e)
		{
			// The dialog starts on the box's current font. OnHeaderFontClick uses the same dialog,
			// so without this the dialog would open on the font from its last use.
			if (headerFontTextBox.Font != null)
			{
				fontDialog.Font = headerFontTextBox.Font;
			}
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				headerFontTextBox.Font = fontDialog.Font;
			}
		}

		private void OnNoOpClick(object sender, EventArgs e)
		{
		}

		private void OnHeaderFontClick(object sender, EventArgs e)
		{
			if (bodyFontTextBox.Font != null)
			{
				fontDialog.Font = bodyFontTextBox.Font;
			}
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				bodyFontTextBox.Font = fontDialog.Font;
			}
		}

		private void AddCurrencyEntry(object sender, EventArgs e)
		{
			string name = (string)PromptForInput(LoadItem(7588), "", "", -1, -1);
			// If IsTextEmpty reports the reply as empty, nothing is added.
			if (IsTextEmpty(name))
			{
				return;
			}
			CurrencyObject currency = new CurrencyObject();
			SetCurrencyName(currency, name);
			// The new entry goes at the end of the list, and the redraw makes row indices match
			// list positions again.
			Configuration.CurrencyList.Add(currency);
			PopulateCurrencyGrid();
		}

		private void RemoveSelectedCurrency(object sender, EventArgs e)
		{
			if (currencyGrid.SelectedRows.Count == 0)
			{
				return;
			}
			// Only the first selected row counts, and its index is used as the list index, so
			// selecting row 2 removes CurrencyList[2].
			int index = currencyGrid.SelectedRows[0].Index;
			Configuration.CurrencyList.RemoveAt(index);
			PopulateCurrencyGrid();
		}

		private void UpdateCurrencySelection(object sender, EventArgs e)
		{
			if (currencyGrid.SelectedRows.Count == 0)
			{
				return;
			}
			// Every currency is cleared first, so the selected one is left as the only currency
			// marked as default.
			foreach (CurrencyObject currency in Configuration.CurrencyList)
			{
				SetCurrencyIsDefault(currency, false);
			}
			int index = currencyGrid.SelectedRows[0].Index;
			SetCurrencyIsDefault(Configuration.CurrencyList[index], true);
			PopulateCurrencyGrid();
		}

		private void SaveTemplate(object sender, EventArgs e)
		{
			string resp = (string)PromptForInput(LoadItem(7652), "", "", -1, -1);
			if (IsTextEmpty(resp))
			{
				return;
			}
			if (Configuration.TemplateList.FirstOrDefault(t => t.Name == resp) != null)
			{
				// If a template with this name exists, it is replaced: all matches are removed
				// before the new item is added.
				Configuration.TemplateList.RemoveAll(t => t.Name == resp);
			}
			ConfigurationItem.TemplateItem templateItem = new ConfigurationItem.TemplateItem();
			SetTemplateName(templateItem, resp.Trim());
			// Colors are stored as ARGB integers and fonts as a name plus a size.
			// LoadTemplateIntoFields turns these back into Color and Font objects.
			SetTemplateColorName(templateItem, foreColorBox.BackColor.ToArgb());
			SetTemplateDisclaimerText(templateItem, phoneTextBox.Text);
			SetTemplateEmailContact(templateItem, descriptionBox.Text);
			SetTemplateFontColor(templateItem, backColorBox.ForeColor.ToArgb());
			SetTemplateFooterText(templateItem, codeBox.Text);
			SetTemplateImagePath(templateItem, alignmentBox.Text);
			SetTemplateTableFont(templateItem, bodyFontTextBox.Font.Name);
			SetTemplateTableFontSize(templateItem, bodyFontTextBox.Font.Size);
			SetTemplateTitleFont(templateItem, headerFontTextBox.Font.Name);
			SetTemplateTitleFontSize(templateItem, headerFontTextBox.Font.Size);
			SetTemplateQuotePrefix(templateItem, quotePrefixTextBox.Text);
			SetTemplateSuffix(templateItem, customerNameTextBox.Text);
			SetTemplateSaleTaxNumber(templateItem, addressTextBox.Text);
			Configuration.TemplateList.Add(templateItem);
			RefreshTemplateList();
			// After the refresh, the saved name is put in the combo box so that it shows as the
			// current template.
			languageComboBox.Text = resp.Trim();
		}

		private void RefreshTemplateList()
		{
			// The list is rebuilt from scratch so the combo box holds exactly the current
			// TemplateList entries.
			languageComboBox.Items.Clear();
			languageComboBox.Items.AddRange(Configuration.TemplateList?.ToArray());
		}

		private void LoadTemplateIntoFields(object sender, EventArgs e)
		{
			string sName = languageComboBox.Text;
			ConfigurationItem.TemplateItem template = Configuration.TemplateList.FirstOrDefault(t => t.Name == sName);
			// A name that matches no template leaves every field unchanged.
			if (template == null)
			{
				return;
			}
			string imagePath = (string)GetTemplateImagePath(template);
			string footerText = (string)GetTemplateFooterText(template);
			string quotePrefix = (string)GetTemplateQuotePrefix(template);
			customerNameTextBox.Text = (string)GetTemplateSuffix(template);
			string saleTaxNumber = (string)GetTemplateSaleTaxNumber(template);
			string disclaimerText = (string)GetTemplateDisclaimerText(template);
			string emailContact = (string)GetTemplateEmailContact(template);
			// An empty image path skips the preview and keeps the current alignmentBox text.
			if (imagePath != "")
			{
				ShowPreviewImage(imagePath);
				alignmentBox.Text = imagePath;
			}
			codeBox.Text = footerText;
			quotePrefixTextBox.Text = quotePrefix;
			addressTextBox.Text = saleTaxNumber;
			phoneTextBox.Text = disclaimerText;
			descriptionBox.Text = emailContact;
			foreColorBox.BackColor = Color.FromArgb(GetTemplateColorName(template));
			// backColorBox takes the same background as foreColorBox. Its ForeColor holds the font
			// color, which SaveTemplate reads back.
			backColorBox.BackColor = foreColorBox.BackColor;
			backColorBox.ForeColor = Color.FromArgb(GetTemplateFontColor(template));
			headerFontTextBox.Font = new Font((string)GetTemplateTitleFont(template), GetTemplateTitleFontSize(template));
			bodyFontTextBox.Font = new Font((string)GetTemplateTableFont(template), GetTemplateTableFontSize(template));
		}

		private void DeleteTemplate(object sender, EventArgs e)
		{
			string sName = languageComboBox.Text;
			// Every template with the selected name is removed, and the text is cleared before the
			// list is rebuilt.
			Configuration.TemplateList.RemoveAll(t => t.Name == sName);
			languageComboBox.Text = "";
			RefreshTemplateList();
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call and not during finalization,
			// when managed objects may already have been collected.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
