/*
 * Loads an opportunity's products into a DataTable that backs the quote grid, then sets up that
 * grid. LoadProducts reads the products and stores false in any product whose Selected or Quote
 * custom field is unset. It then copies each product into a row, binds the table through
 * gridBindingSource, and calls RefreshGrid and ComputeTotal. Product custom fields are found by
 * their display name through ResolveFieldName, and quoteTable is form state that the grid and the
 * total both read.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace CYLERIA.UI.Forms.Quoting
{
	public partial class FormQuoting : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Scans the product field descriptors for one whose DisplayName text equals the argument
		/// and returns its Name, which the callers use as a database field name; the first match
		/// wins and no match throws.
		/// </summary>
		private string ResolveFieldName(string fieldEncodingName)
		{
			foreach (FieldDescriptor fd in application.ActFramework.Fields.GetFields(RecordType.Product))
			{
				object o = fd.DisplayName;
				if (o != null && o.ToString() == fieldEncodingName)
				{
					return fd.Name;
				}
			}

			throw new Exception("don't find this field encoding:" + fieldEncodingName);
		}

		/// <summary>
		/// Looks an opportunity field descriptor up by exact Name and throws if none matches.
		/// </summary>
		private MutableEntityFieldDescriptor FindMutableField(string name)
		{
			MutableEntityFieldDescriptor fd = null;
			fd = application.ActFramework.Opportunities.GetMutableEntityFieldDescriptors().FirstOrDefault(f => f.Name == name);
			if (fd == null)
				throw new Exception("don't find this field:" + name);

			return fd;
		}


		private void LoadProducts()
		{
			DataList<OpportunityProduct> oPPProducts =
				opportunity.GetProducts(new SortCriteria[0]);

			// With no products the form warns and closes itself, and the return stops the table
			// from being built for a closing form.
			if (oPPProducts.Count <= 0)
			{
				MessageBox.Show("This opportunity has no products.", Resources.MessageCaptions.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Close();
				return;
			}

			application.ActFramework.Products.Refresh();

			quoteTable = new DataTable();

			quoteTable.Columns.Add("Name");

			DataColumn dataIDColumn = quoteTable.Columns.Add("ID");
			dataIDColumn.DataType = typeof(int);

			quoteTable.Columns.Add("OPPProductID");

			DataColumn dataCostColumn = quoteTable.Columns.Add("Cost");
			dataCostColumn.DataType = typeof(decimal);

			DataColumn dataPriceColumn = quoteTable.Columns.Add("Price");
			dataPriceColumn.DataType = typeof(decimal);

			DataColumn dataBitmapCoulmn = quoteTable.Columns.Add("Bitmap");
			dataBitmapCoulmn.DataType = typeof(decimal);

			DataColumn dataButtonColumn = quoteTable.Columns.Add("Edit..");
			dataButtonColumn.DataType = typeof(decimal);

			DataColumn dataSelectColumn = quoteTable.Columns.Add("Select");
			dataSelectColumn.DataType = typeof(bool);

			quoteTable.Columns.Add("Quote");

			foreach (OpportunityProduct o in oPPProducts) 
			{
				// A value that is not a bool, null included, is replaced by false and saved
				// through Update, so the Selected read below sees a stored value.
				bool? selected = o.Fields[ResolveFieldName("Selected"), FieldNameType.Database] as bool?;
				if (!selected.HasValue)
					o.Fields[ResolveFieldName("Selected"), FieldNameType.Database] = false;

				bool? quote = o.Fields[ResolveFieldName("Quote"), FieldNameType.Database] as bool?;
				if (!quote.HasValue)
					o.Fields[ResolveFieldName("Quote"), FieldNameType.Database] = false;

				o.Update();

				object value = o.Fields[ResolveFieldName("Selected"), FieldNameType.Database];

				DataRow dataRow = quoteTable.NewRow();

				dataRow["Name"] = o.Name;
				// Several columns hold values other than their names suggest: ID gets the
				// quantity, Bitmap the discount, and Edit.. the line total, so a price of 12.50
				// with quantity 4 gives 50.00.
				dataRow["ID"] = o.Quantity;
				dataRow["OPPProductID"] = o.ID;

				dataRow["Cost"] = o.Cost;
				dataRow["Price"] = o.Price;
				dataRow["Bitmap"] = o.Discount;
				dataRow["Edit.."] = o.Price * o.Quantity;

				// The null check keeps the cast from throwing and shows an empty value as
				// unchecked.
				dataRow["Select"] = value != null && (bool)value;

				dataRow["Quote"] = o.Fields[ResolveFieldName("Quote"), FieldNameType.Database];

				quoteTable.Rows.Add(dataRow);
			}
			gridBindingSource.DataSource = quoteTable;

			RefreshGrid();
			ComputeTotal();
		}

		private void ComputeTotal() 
		{
			decimal t = 0;

			foreach (DataRow dr in quoteTable.Rows)
			{
				// Each row's Edit.. line total goes through its string form before it is converted
				// to decimal and added.
				t = t + Convert.ToDecimal(dr["Edit.."].ToString());
			}
		}

		private void RefreshGrid()
		{
			BuildGridColumns();
			detailsGrid.DataSource = gridBindingSource;
			ConfigureGridColumns();
		}

		/// <summary>
		/// Makes the derived columns read-only, formats the money columns as n2 (two decimals with
		/// group separators), and sums Edit.. in the footer. Name, Select and Quote stay editable.
		/// Columns are looked up by the table's column names, so this runs after RefreshGrid binds
		/// the data.
		/// </summary>
		private void ConfigureGridColumns() 
		{
			detailsGridView.Columns["ID"].OptionsColumn.ReadOnly = true;
			detailsGridView.Columns["Cost"].OptionsColumn.ReadOnly = true;
			detailsGridView.Columns["Price"].OptionsColumn.ReadOnly = true;
			detailsGridView.Columns["Bitmap"].OptionsColumn.ReadOnly = true;
			detailsGridView.Columns["Edit.."].OptionsColumn.ReadOnly = true;

			detailsGridView.Columns["Cost"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			detailsGridView.Columns["Price"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			detailsGridView.Columns["Bitmap"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			detailsGridView.Columns["Edit.."].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

			detailsGridView.Columns["Cost"].DisplayFormat.FormatString = "n2";
			detailsGridView.Columns["Price"].DisplayFormat.FormatString = "n2";
			detailsGridView.Columns["Bitmap"].DisplayFormat.FormatString = "n2";
			detailsGridView.Columns["Edit.."].DisplayFormat.FormatString = "n2";

			detailsGridView.OptionsView.ShowFooter = true;

			detailsGridView.Columns["Edit.."].SummaryItem.FieldName = "Edit..";
			detailsGridView.Columns["Edit.."].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
		}
	}
}
