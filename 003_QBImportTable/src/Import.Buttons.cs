using System;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Framework.Opportunities;

namespace QBImportTable
{
    public partial class Import : Form
    {

        #region chk_CoreSync_CheckedChanged

        /// <summary>
        /// notify the user when core sync is turned on
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void chk_CoreSync_CheckedChanged(object sender, EventArgs e)
        {
            // The Loading check keeps the message from showing while the form sets the checkbox
            // during load; only a change after loading, and only to checked, shows it.
            if (chk_CoreSync.Checked && !Loading)
            {
                MessageBox.Show("Core sync has been enabled.");
            }
        }

        #endregion


        #region btn_CustomerSync_Click

        /// <summary>
        /// depending on which radiobox is selected, sync in the appropriate direction when clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btn_CustomerSync_Click(object sender, EventArgs e)
        {
            // Any state other than this radio button being checked runs the accounting-to-contact
            // direction.
            if (rad_ActQuickbooks.Checked)
            {
                ProcessActToQB();
            }
            else
            {
                //QB Sync
                ProcessQBToAct();
            }
        }

        #endregion

        #region button1_Click Opens Quickbooks Connection

        /// <summary>
        /// opens the quickbooks connection page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void button1_Click(object sender, EventArgs e)
        {
            // On .NET Framework, Process.Start with a URL opens it in the default browser through
            // the shell.
            System.Diagnostics.Process.Start("https://support.example/connection");
        }
        #endregion

        #region ClearQBItems


        /// <summary>
        /// clear quickbooks products and services
        /// </summary>
        public  void ClearQBItems()
        {
            ProductList productList = (ProductList)actApplication.ActFramework.Products.GetProducts(null);
            // Delete takes an array, so this one-slot array is reused to delete one product per
            // call.
            Product[] products = new Product[1];
            for (int i = 0; i < productList.Count; i++)
            {
                products[0] = (Product)productList[i];
                actApplication.ActFramework.Products.DeleteProducts(products);

            }
        }

        #endregion  
    
    }
}
