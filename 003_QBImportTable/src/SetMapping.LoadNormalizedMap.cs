/*
 * Fills the target-field column of the mapping grid from the mappings stored on QBCore's MapFD_
 * objects. LoadNormalizedMap walks every grid row and reads the source label in the row's first
 * cell. When that label equals one of the fixed keys, or for the custom fields contains a "CustomN
 * (*)" marker, it writes that mapping's DisplayName into the row's ActField cell. Each key has its
 * own empty catch, so a failure on one key leaves that cell unchanged and the work moves on to the
 * next key. Only BillA1 and BillA2 have a fallback value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress;
using DevExpress.XtraEditors;
using QSales;
using Act;

namespace QBImportTable
{
	public partial class SetMapping : XtraForm
	{
		/// <summary>
		/// Nothing is cleared first, so a row whose label matches no key, or whose lookup fails,
		/// keeps the value its ActField cell already held.
		/// </summary>
		public void LoadNormalizedMap()
		{
			// Every key below is tested on every row in turn, and each test calls ToString on the
			// first cell again.
			for (int i = 0; i < grid_FieldMapping.Rows.Count; i++) {
				// BillA1
				try {
					// If the first cell's Value is null, ToString throws and the outer catch skips
					// this key for the row, so empty labels are passed over quietly.
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillA1") {
						try {
							// If MapFD_BillA1 is null, reading DisplayName throws, and control
							// drops into the fallback below instead of the assignment.
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillA1.DisplayName;
						} catch {
							try {
								// Check if BillA1 is in the ActField list
								bool Found = false;
								// The scan compares each item's ToString text with the key and
								// does not stop at the first match, so Found only records whether
								// the key appears at all.
								for (int j = 0; j < ActField.Items.Count; j++) {
									if (ActField.Items[j].ToString() == "BillA1") {
										Found = true;
									}
								}
								// The raw key is written only when it is one of ActField's items,
								// so the fallback never puts a value outside that list into the
								// cell.
								if (Found) {
									grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = "BillA1";
								}
							} catch { }
						}
					}
				} catch { }
				// BillA2
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillA2") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillA2.DisplayName;
						} catch {
							try {
								// Check if BillA2 is in the ActField list
								bool Found = false;
								for (int j = 0; j < ActField.Items.Count; j++) {
									if (ActField.Items[j].ToString() == "BillA2") {
										Found = true;
									}
								}
								if (Found) {
									grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = "BillA2";
								}
							} catch { }
						}
					}
				} catch { }
				// A3
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillA3") {
						try {
							// From BillA3 on there is no fallback: if the mapping or its
							// DisplayName cannot be read, the cell keeps its previous value.
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillA3.DisplayName;
						} catch { }
					}
				} catch { }
				// A4
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillA4") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillA4.DisplayName;
						} catch { }
					}
				} catch { }
				// A5
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillA5") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillA5.DisplayName;
						} catch { }
					}
				} catch { }
				// City
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillCity") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillCity.DisplayName;
						} catch { }
					}
				} catch { }
				// State
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillState") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillState.DisplayName;
						} catch { }
					}
				} catch { }
				// Zip
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillZip") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillZip.DisplayName;
						} catch { }
					}
				} catch { }
				// Country
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "BillCountry") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_BillCountry.DisplayName;
						} catch { }
					}
				} catch { }
				// Main phone
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "Phone") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Phone.DisplayName;
						} catch { }
					}
				} catch { }
				// Fax
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "Fax") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Fax.DisplayName;
						} catch { }
					}
				} catch { }
				// Alternate phone
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "AltPhone") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_AltPhone.DisplayName;
						} catch { }
					}
				} catch { }
				// Email
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "Email") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Email.DisplayName;
						} catch { }
					}
				} catch { }
				// Terms
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "Terms") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Terms.DisplayName;
						} catch { }
					}
				} catch { }
				// Salesrep
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "Salesrep") {
						try {
							// The grid label "Salesrep" is paired with MapFD_Rep, so the key text
							// and the member name differ here.
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Rep.DisplayName;
						} catch { }
					}
				} catch { }
				// AltContact
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "AltContact") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_AltContact.DisplayName;
						} catch { }
					}
				} catch { }
				// AccountNumber
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "AccountNumber") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_AccountNumber.DisplayName;
						} catch { }
					}
				} catch { }
				// CreditLimit
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == "CreditLimit") {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_CreditLimit.DisplayName;
						} catch { }
					}
				} catch { }
				// Custom fields
				try {
					// Contains is used instead of equality, so a label such as "Custom1 (*) Notes"
					// matches. "Custom10 (*)" does not match, because the text after "Custom1" is
					// "0", not " (*)".
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString().Contains("Custom1 (*)")) {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Custom1.DisplayName;
						} catch { }
					}
				} catch { }
				try {
					// The five custom checks follow the same pattern, each tied to its own
					// MapFD_CustomN; none has the item-list fallback.
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString().Contains("Custom2 (*)")) {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Custom2.DisplayName;
						} catch { }
					}
				} catch { }
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString().Contains("Custom3 (*)")) {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Custom3.DisplayName;
						} catch { }
					}
				} catch { }
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString().Contains("Custom4 (*)")) {
						try {
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Custom4.DisplayName;
						} catch { }
					}
				} catch { }
				try {
					if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString().Contains("Custom5 (*)")) {
						try {
							// A thrown DisplayName read or assignment for Custom5 is swallowed
							// here, as it is for every other key, so the method itself never
							// surfaces an error.
							grid_FieldMapping.Rows[i].Cells[ActField.Name].Value = QBCore.MapFD_Custom5.DisplayName;
						} catch { }
					}
				} catch { }
			}
		}
	}
}
