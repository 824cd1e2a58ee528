using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraWizard;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The DevExpress stand-in: one screen path per family, in real windows (run under Xvfb).</summary>
    public class DevExpressTests
    {
        [Fact]
        public void GridBoundToDataTableReportsTheFocusedRow()
        {
            var table = new DataTable();
            table.Columns.Add("Product", typeof(string));
            table.Columns.Add("Quantity", typeof(int));
            table.Rows.Add("Widget", 3);
            table.Rows.Add("Gadget", 5);
            using (var form = new Form())
            {
                var grid = new GridControl { Dock = DockStyle.Fill };
                var view = new GridView();
                grid.MainView = view;
                form.Controls.Add(grid);
                form.Show();
                grid.DataSource = table;
                Application.DoEvents();

                view.FocusedRowHandle = 1;
                Assert.Equal(2, view.RowCount);
                Assert.Equal("Gadget", view.GetRowCellValue(view.FocusedRowHandle, "Product"));
                Assert.Equal(5, view.GetFocusedRowCellValue(view.Columns["Quantity"]));
                view.SetRowCellValue(view.FocusedRowHandle, view.Columns["Quantity"], 7);
                Assert.Equal(7, table.Rows[1]["Quantity"]);
            }
        }

        [Fact]
        public void EditValueRoundTrips()
        {
            using (var form = new Form())
            {
                var spin = new SpinEdit();
                var changes = 0;
                spin.EditValueChanged += (s, e) => changes++;
                form.Controls.Add(spin);
                form.Show();

                spin.EditValue = 12.5m;
                Assert.Equal(12.5m, spin.Value);
                // A change made in the control itself comes back as the edit value.
                ((NumericUpDown)spin.Controls[0]).Value = 4m;
                Assert.Equal(4m, spin.EditValue);
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void WizardMovesBetweenPages()
        {
            using (var form = new Form())
            {
                var wizard = new WizardControl { Dock = DockStyle.Fill };
                var welcome = new WelcomeWizardPage { Text = "Welcome" };
                var details = new WizardPage { Text = "Details" };
                var done = new CompletionWizardPage { Text = "Done" };
                wizard.Pages.AddRange(new BaseWizardPage[] { welcome, details, done });
                Direction? seen = null;
                wizard.SelectedPageChanging += (s, e) => seen = e.Direction;
                form.Controls.Add(wizard);
                form.Show();

                Assert.Same(welcome, wizard.SelectedPage);
                wizard.GoNext();
                Assert.Same(details, wizard.SelectedPage);
                Assert.True(details.Visible);
                Assert.False(welcome.Visible);
                wizard.GoBack();
                Assert.Same(welcome, wizard.SelectedPage);
                Assert.Equal(Direction.Backward, seen);
            }
        }

        [Fact]
        public void DocumentWithTableFilledByCodeExportsPdfHoldingTheCellValues()
        {
            string template = Path.Combine(Path.GetTempPath(), "dx-template-" + Guid.NewGuid() + ".doc");
            File.WriteAllText(template, "<html><body><p>Quote</p><table border=\"1\"><tr><td>Qty</td><td>Product</td></tr><tr><td></td><td></td></tr></table></body></html>");
            try
            {
                var server = new RichEditDocumentServer();
                server.LoadDocument(template, DocumentFormat.Doc);
                Table items = server.Document.Tables[0];
                server.Document.InsertText(items.Rows[1].Cells[0].ContentRange.Start, "3");
                server.Document.InsertText(items.Rows[1].Cells[1].ContentRange.Start, "Widget");
                TableRow added = items.Rows.InsertAfter(1);
                server.Document.InsertText(added.Cells[1].ContentRange.Start, "Gadget");
                var options = new PdfExportOptions();
                options.DocumentOptions.Author = "Tests";

                string pdf;
                using (var stream = new MemoryStream())
                {
                    server.ExportToPdf(stream, options);
                    pdf = Encoding.GetEncoding(28591).GetString(stream.ToArray());
                }
                Assert.StartsWith("%PDF-", pdf);
                Assert.Contains("(Widget) Tj", pdf);
                Assert.Contains("(Gadget) Tj", pdf);
                Assert.Contains("(3) Tj", pdf);
                Assert.Equal(3, items.Rows.Count);
            }
            finally
            {
                File.Delete(template);
            }
        }
    }
}
