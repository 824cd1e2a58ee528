/*
 * Builds the plugin's QuickBooks toolbar entirely in code. SetupToolbar first creates a new
 * instance for every toolbar item field, then adds them to the strip and to their split-button
 * dropdowns, and sets sizes, localized captions and click handlers on each one. Captions come from
 * Language.GetText, mostly with an English fallback as the second argument. Layout is suspended
 * while items are configured and resumed afterward, and LoadCustomizeConfig runs only once the
 * strip is complete. Each call assigns fresh objects to the fields, so calling it again replaces
 * the items the fields held before.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Core;
using Act.Shared.Diagnostics;
using Act.Shared.Collections;

using QIF.Lib.QuickBookQBFC;

using DorleTro.Shared;

namespace QBImportTable
{
	public partial class QBCore : IPlugin
	{
		#region Methods
		#region Menu and Toolbar constructions
		/// <summary>
		/// Creates every item before any AddRange call because each array captures the references
		/// the fields hold at that moment. An item created later would never reach the strip or
		/// dropdown.
		/// </summary>
		public void SetupToolbar()
		{
			tbPastDueTotal = new ToolStripTextBox();
			ts_QSalesData = new System.Windows.Forms.ToolStrip();
			btn_CreateLink = new ToolStripSplitButton();
			tsmi_CreateLinkCustomerJob = new ToolStripMenuItem();
			tsmi_CreateLinkVendor = new ToolStripMenuItem();
			btn_CreateTransaction = new ToolStripSplitButton();
			tsmi_CreateInvoice = new ToolStripMenuItem();
			tsmi_CreateEstimate = new ToolStripMenuItem();
			tsmi_CreateSalesOrder = new ToolStripMenuItem();
			tsmi_CreateSalesReceipt = new ToolStripMenuItem();
			tsmi_CreateCreditMemo = new ToolStripMenuItem();
			tsmi_CreatePayment = new ToolStripMenuItem();
			tsmi_CreatePO = new ToolStripMenuItem();
			btn_EditRecordInQB = new ToolStripButton();
			btnLicenseReminder = new ToolStripButton();
			btn_RefreshFromQB = new ToolStripButton();
			btn_Lookup = new ToolStripSplitButton();
			tsmi_LookupItems = new ToolStripMenuItem();
			tsmi_LookupTransaction = new ToolStripMenuItem();
			btn_LookupParentJob = new ToolStripSplitButton();
			tsmi_LookupJobs = new ToolStripMenuItem();
			tsmi_LookupParents = new ToolStripMenuItem();
			btn_ContactDataSync = new ToolStripSplitButton();
			tsmi_ActtoQB = new ToolStripMenuItem();
			tsmi_QBtoAct = new ToolStripMenuItem();
			btn_Version = new ToolStripButton();
			btnUpgrade = new ToolStripButton();
			btn_Customize = new System.Windows.Forms.ToolStripButton();
			// Suspends layout so that each Size, Text and Items change below does not trigger its
			// own relayout. The matching ResumeLayout/PerformLayout pair at the end performs a
			// single pass instead.
			ts_QSalesData.SuspendLayout();

			// 
			// ts_QSalesData
			// 
			ts_QSalesData.Items.AddRange(new ToolStripItem[] {
				btnLicenseReminder,
				btn_CreateLink,
				btn_CreateTransaction,
				btn_EditRecordInQB,
				btn_RefreshFromQB,
				btn_Lookup,
				btn_LookupParentJob,
				btn_ContactDataSync,
				btn_Customize,
				btn_Version,
				btnUpgrade,
				tbPastDueTotal});
			// The order of the AddRange array above fixes the left-to-right order of the strip.
			// The license reminder comes first, the past-due text box comes last, and the
			// customize button sits just before the version and upgrade buttons.
			ts_QSalesData.Location = new System.Drawing.Point(0, 0);
			ts_QSalesData.Name = "ts_QSalesData";
			ts_QSalesData.Size = new System.Drawing.Size(948, 25);
			ts_QSalesData.TabIndex = 0;
			ts_QSalesData.Text = "QSalesData";

			// 
			// btn_CreateTransaction
			// 
			btn_CreateTransaction.DisplayStyle = ToolStripItemDisplayStyle.Text;
			// Holds seven transaction types under one split button. Clicking the arrow opens this
			// list, while clicking the button face raises ButtonClick instead of any item's Click.
			btn_CreateTransaction.DropDownItems.AddRange(new ToolStripItem[] {
				tsmi_CreateInvoice,
				tsmi_CreateEstimate,
				tsmi_CreateSalesOrder,
				tsmi_CreateSalesReceipt,
				tsmi_CreateCreditMemo,
				tsmi_CreatePayment,
				tsmi_CreatePO});
			btn_CreateTransaction.Name = "btn_CreateTransaction";
			btn_CreateTransaction.Size = new System.Drawing.Size(61, 22);
			// Uses the same key and fallback as tsmi_CreateInvoice, so the button face shows the
			// caption of the first dropdown entry.
			btn_CreateTransaction.Text = Language.GetText("principle.TransactionInvoice", "Invoice");
			// ToolStripSplitButton raises ButtonClick only for the main part of the button, not
			// for the dropdown arrow.
			btn_CreateTransaction.ButtonClick += new System.EventHandler(btn_CreateTransaction_ButtonClick);

			// 
			// btnLicenseReminder
			// 
			btnLicenseReminder.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			btnLicenseReminder.Name = "btnLicenseReminder";
			// Passes no fallback text, unlike most captions here, so the displayed caption depends
			// entirely on what Language.GetText returns for this key.
			btnLicenseReminder.Text = Language.GetText("Labels.QBImportTable.UpgradePrompt");
			// Starts hidden. Nothing in this method makes it visible, even though it holds the
			// first slot in the strip.
			btnLicenseReminder.Visible = false;
			btnLicenseReminder.Click += new System.EventHandler(ShowConfigMessage);

			// 
			// tsmi_CreateInvoice
			// 
			tsmi_CreateInvoice.Name = "tsmi_CreateInvoice";
			// Every transaction entry uses the same 164-pixel width, so the dropdown items line
			// up.
			tsmi_CreateInvoice.Size = new System.Drawing.Size(164, 22);
			tsmi_CreateInvoice.Text = Language.GetText("principle.TransactionInvoice", "Invoice");
			tsmi_CreateInvoice.Click += new System.EventHandler(tsmi_CreateInvoice_Click);

			// 
			// tsmi_CreateEstimate
			// 
			tsmi_CreateEstimate.Name = "tsmi_CreateEstimate";
			tsmi_CreateEstimate.Size = new System.Drawing.Size(164, 22);
			tsmi_CreateEstimate.Text = Language.GetText("principle.TransactionEstimate", "Estimate");
			tsmi_CreateEstimate.Click += new System.EventHandler(tsmi_CreateEstimate_Click);

			// 
			// tsmi_CreateSalesOrder
			// 
			tsmi_CreateSalesOrder.Name = "tsmi_CreateSalesOrder";
			tsmi_CreateSalesOrder.Size = new System.Drawing.Size(164, 22);
			tsmi_CreateSalesOrder.Text = Language.GetText("principle.TransactionSalesOrder", "Sales Order");
			tsmi_CreateSalesOrder.Click += new System.EventHandler(tsmi_CreateSalesOrder_Click);

			// 
			// tsmi_CreateSalesReceipt
			// 
			tsmi_CreateSalesReceipt.Name = "tsmi_CreateSalesReceipt";
			tsmi_CreateSalesReceipt.Size = new System.Drawing.Size(164, 22);
			tsmi_CreateSalesReceipt.Text = Language.GetText("principle.TransactionSalesReceipt", "Sales Receipt");
			tsmi_CreateSalesReceipt.Click += new System.EventHandler(tsmi_CreateSalesReceipt_Click);

			// 
			// tsmi_CreateCreditMemo
			// 
			tsmi_CreateCreditMemo.Name = "tsmi_CreateCreditMemo";
			tsmi_CreateCreditMemo.Size = new System.Drawing.Size(164, 22);
			tsmi_CreateCreditMemo.Text = Language.GetText("principle.TransactionCreditMemo", "Credit Memo");
			tsmi_CreateCreditMemo.Click += new System.EventHandler(tsmi_CreateCreditMemo_Click);

			// 
			// tsmi_CreatePayment
			// 
			tsmi_CreatePayment.Name = "tsmi_CreatePayment";
			tsmi_CreatePayment.Size = new System.Drawing.Size(164, 22);
			tsmi_CreatePayment.Text = Language.GetText("principle.TransactionPayment", "Receive Payment");
			tsmi_CreatePayment.Click += new System.EventHandler(tsmi_CreatePayment_Click);

			// 
			// tsmi_CreatePO
			// 
			tsmi_CreatePO.Name = "tsmi_CreatePO";
			tsmi_CreatePO.Size = new System.Drawing.Size(164, 22);
			// The ampersand in the fallback makes P the mnemonic access key for this menu entry.
			tsmi_CreatePO.Text = Language.GetText("Labels.QBImportTable.CreatePurchaseOrder", "&Purchase Order");
			tsmi_CreatePO.Click += new System.EventHandler(tsmi_CreatePO_Click);

			// 
			// btn_CreateLink
			// 
			btn_CreateLink.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_CreateLink.DropDownItems.AddRange(new ToolStripItem[] {
				tsmi_CreateLinkCustomerJob,
				tsmi_CreateLinkVendor});
			btn_CreateLink.ImageTransparentColor = Color.Magenta;
			btn_CreateLink.Name = "btn_CreateLink";
			btn_CreateLink.Size = new System.Drawing.Size(181, 22);
			// Shares its key and fallback with tsmi_CreateLinkCustomerJob, so the face of the link
			// button matches its first dropdown entry.
			btn_CreateLink.Text = Language.GetText("Labels.QBImportTable.CreateLinkCustomerAndJob", "&Create link for cutomer and job in QB");
			btn_CreateLink.ButtonClick += new System.EventHandler(btn_CreateLink_ButtonClick);

			// 
			//tsmi_CreateLinkCustomerJob
			// 
			tsmi_CreateLinkCustomerJob.Name = "tsmi_CreateLinkCustomerJob";
			// Both link entries are 232 pixels wide, wider than the 181-pixel parent button,
			// because their captions are longer.
			tsmi_CreateLinkCustomerJob.Size = new System.Drawing.Size(232, 22);
			tsmi_CreateLinkCustomerJob.Text = Language.GetText("Labels.QBImportTable.CreateLinkCustomerAndJob", "&Create link for cutomer and job in QB");
			tsmi_CreateLinkCustomerJob.Click += new System.EventHandler(tsmi_CreateLinkCustomerJob_Click);

			// 
			//tsmi_CreateLinkVendor
			// 
			tsmi_CreateLinkVendor.Name = "tsmi_CreateLinkVendor";
			tsmi_CreateLinkVendor.Size = new System.Drawing.Size(232, 22);
			tsmi_CreateLinkVendor.Text = Language.GetText("Labels.QBImportTable.CreateVendor", "Create link for Vendor in QB");
			tsmi_CreateLinkVendor.Click += new System.EventHandler(tsmi_CreateLinkVendor_Click);


			// 
			// tsmi_ActtoQB
			// 
			tsmi_ActtoQB.Name = "tsmi_ActtoQB";
			// The two sync direction entries share a width of 152 pixels.
			tsmi_ActtoQB.Size = new System.Drawing.Size(152, 22);
			tsmi_ActtoQB.Text = Language.GetText("Labels.QBImportTable.ContactDataSyncActtoQB", "QuickSales to Quickbooks");
			tsmi_ActtoQB.Click += new System.EventHandler(tsmi_ActtoQB_Click);

			// 
			//tsmi_QBtoAct
			// 
			tsmi_QBtoAct.Name = "tsmi_QBtoAct";
			tsmi_QBtoAct.Size = new System.Drawing.Size(152, 22);
			tsmi_QBtoAct.Text = Language.GetText("Labels.QBImportTable.ContactDataSyncQBtoAct", "Quickbooks to QuickSales");
			tsmi_QBtoAct.Click += new System.EventHandler(tsmi_QBtoAct_Click);

			// 
			// btn_ContactDataSync
			// 
			btn_ContactDataSync.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_ContactDataSync.DropDownItems.AddRange(new ToolStripItem[] {
				tsmi_ActtoQB,
				tsmi_QBtoAct});
			btn_ContactDataSync.Name = "btn_ContactDataSync";
			btn_ContactDataSync.Size = new System.Drawing.Size(76, 22);
			// Reuses the QuickSales-to-QuickBooks key, so the button face shows the first dropdown
			// direction, tsmi_ActtoQB.
			btn_ContactDataSync.Text = Language.GetText("Labels.QBImportTable.ContactDataSyncActtoQB", "QuickSales to Quickbooks");
			btn_ContactDataSync.ButtonClick += new System.EventHandler(btn_ContactDataSync_ButtonClick);

			// 
			// btn_EditRecordInQB
			// 
			btn_EditRecordInQB.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_EditRecordInQB.Name = "btn_EditRecordInQB";
			btn_EditRecordInQB.Size = new System.Drawing.Size(103, 22);
			// The ampersand makes Q the access key for this button's caption.
			btn_EditRecordInQB.Text = Language.GetText("Labels.QBImportTable.EditRecordInQB", "&QuickBooks");
			btn_EditRecordInQB.Click += new System.EventHandler(btn_EditRecordInQB_Click);

			// 
			// btn_RefreshFromQB
			// 
			btn_RefreshFromQB.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_RefreshFromQB.Name = "btn_RefreshFromQB";
			btn_RefreshFromQB.Size = new System.Drawing.Size(127, 22);
			// The ampersand again marks Q as the access key, so this caption and
			// btn_EditRecordInQB's both claim the same letter.
			btn_RefreshFromQB.Text = Language.GetText("Labels.QBImportTable.RefreshFromQB", "Refresh From &QB");
			btn_RefreshFromQB.Click += new System.EventHandler(btn_RefreshFromQB_Click);

			// 
			// tsmi_LookupParents
			// 
			tsmi_LookupParents.Name = "tsmi_LookupParents";
			tsmi_LookupParents.Size = new System.Drawing.Size(156, 22);
			tsmi_LookupParents.Text = Language.GetText("Labels.QBImportTable.LookupParent", "Parent &Customers");
			tsmi_LookupParents.Click += new System.EventHandler(tsmi_LookupParents_Click);

			// 
			// tsmi_LookupJobs
			// 
			tsmi_LookupJobs.Name = "tsmi_LookupJobs";
			tsmi_LookupJobs.Size = new System.Drawing.Size(156, 22);
			tsmi_LookupJobs.Text = Language.GetText("Labels.QBImportTable.LookupJobs", "Child &Jobs");
			tsmi_LookupJobs.Click += new System.EventHandler(tsmi_LookupJobs_Click);

			// 
			// tsmi_LookupItems
			// 
			tsmi_LookupItems.Name = "tsmi_LookupItems";
			tsmi_LookupItems.Size = new System.Drawing.Size(179, 22);
			// Uses a fixed string rather than Language.GetText, so this caption is the same in
			// every language. The ampersand marks e as the access key.
			tsmi_LookupItems.Text = "QB It&ems";
			tsmi_LookupItems.Click += new System.EventHandler(tsmi_LookupItems_Click);

			// 
			// tsmi_LookupTransaction
			// 
			tsmi_LookupTransaction.Name = "tsmi_LookupTransaction";
			tsmi_LookupTransaction.Size = new System.Drawing.Size(179, 22);
			tsmi_LookupTransaction.Text = Language.GetText("Labels.QBImportTable.QBLookupTransactions", "QB &Transactions");
			tsmi_LookupTransaction.Click += new System.EventHandler(tsmi_LookupTransaction_Click);

			// 
			// btn_Lookup
			// 
			btn_Lookup.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_Lookup.DropDownItems.AddRange(new ToolStripItem[] {
				tsmi_LookupItems,
				tsmi_LookupTransaction});
			btn_Lookup.Name = "btn_Lookup";
			btn_Lookup.Size = new System.Drawing.Size(95, 22);
			// Matches the fixed caption of tsmi_LookupItems, so the face shows the first dropdown
			// entry, as the other split buttons do.
			btn_Lookup.Text = "QB It&ems";
			btn_Lookup.ButtonClick += new System.EventHandler(btn_Lookup_ButtonClick);

			// 
			// btn_LookupParentJob
			// 
			btn_LookupParentJob.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_LookupParentJob.DropDownItems.AddRange(new ToolStripItem[] {
				tsmi_LookupJobs,
				tsmi_LookupParents});
			btn_LookupParentJob.Name = "btn_LookupParentJob";
			btn_LookupParentJob.Size = new System.Drawing.Size(89, 22);
			// Shows the Child Jobs caption because tsmi_LookupJobs is the first entry added to
			// this dropdown, ahead of tsmi_LookupParents.
			btn_LookupParentJob.Text = Language.GetText("Labels.QBImportTable.LookupJobs", "Child &Jobs");
			btn_LookupParentJob.ButtonClick += new System.EventHandler(btn_LookupParentJob_ButtonClick);

			// 
			// btn_Customize
			// 
			btn_Customize.DisplayStyle = ToolStripItemDisplayStyle.Image;
			// The cast to Image throws InvalidCastException if GetEmbeddedResource returns an
			// object that is not an Image. A null result passes the cast and leaves the button
			// without a picture.
			btn_Customize.Image = (Image)GetEmbeddedResource();
			// Black pixels in the embedded image are drawn as transparent, so the icon blends with
			// the strip background.
			btn_Customize.ImageTransparentColor = Color.Black;
			btn_Customize.Name = "btn_Customize";
			btn_Customize.Size = new Size(23, 22);
			// With DisplayStyle set to Image, this text is not drawn on the button. It still
			// serves as the button's accessible name and, through ToolStripButton's default
			// AutoToolTip, as its tooltip.
			btn_Customize.Text = Language.GetText("Labels.QBImportTable.SetMapping");
			btn_Customize.Click += new System.EventHandler(btn_Customize_Click);

			// 
			// btn_Version
			// 
			btn_Version.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btn_Version.Name = "btn_Version";
			btn_Version.Size = new System.Drawing.Size(129, 22);
			// Joins three pieces into one caption. String.Concat treats any null piece as empty,
			// so a missing prefix or store value shortens the text rather than throwing.
			btn_Version.Text = String.Concat(GetVersionPrefix(), Language.GetText("Labels.QBImportTable.PluginVersion"), GetSharedStore());
			btn_Version.Click += new System.EventHandler(btn_Version_Click);

			// 
			// btnUpgrade
			// 
			btnUpgrade.DisplayStyle = ToolStripItemDisplayStyle.Text;
			btnUpgrade.Name = "btnUpgrade";
			btnUpgrade.Size = new System.Drawing.Size(129, 22);
			btnUpgrade.Text = Language.GetText("Labels.QBImportTable.UpgradeLicense");
			// Clicks on the upgrade button go to HandleEmptyEvent, not to a handler dedicated to
			// this button.
			btnUpgrade.Click += new System.EventHandler(HandleEmptyEvent);

			//
			// tbPastDueTotal
			//
			tbPastDueTotal.DisplayStyle = ToolStripItemDisplayStyle.Text;
			tbPastDueTotal.ImageTransparentColor = Color.Magenta;
			tbPastDueTotal.Name = "tbPastDueTotal";
			tbPastDueTotal.ReadOnly = true;
			tbPastDueTotal.Size = new System.Drawing.Size(200, 22);
			// The fallback caption contains the literal token -PASTDUEBALANCE-, and this method
			// never substitutes an amount for it. The text box is read-only, so users cannot edit
			// the message.
			tbPastDueTotal.Text = Language.GetText("Labels.QBImportTable.PastDueMessage", "There is a past due balance of -PASTDUEBALANCE-.");
			tbPastDueTotal.BackColor = Color.Green;
			tbPastDueTotal.ForeColor = Color.White;
			// Keeps the current font so the bold version below inherits its family and size.
			Font labelFont = tbPastDueTotal.Font;
			// The Font(Font, FontStyle) constructor copies the prototype's family and size,
			// changing only the style. For example, a 9-point regular font becomes a 9-point bold
			// font.
			tbPastDueTotal.Font = new Font(labelFont, FontStyle.Bold);
			tbPastDueTotal.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;

			// Resumes layout without an immediate pass. PerformLayout on the next line then lays
			// out every item once, now that all sizes and captions are set.
			ts_QSalesData.ResumeLayout(false);
			ts_QSalesData.PerformLayout();
			// Runs after the strip is fully built, so any customization it applies operates on
			// items that already exist and are already in place.
			LoadCustomizeConfig();
		}
		#endregion
		#endregion
	}
}
