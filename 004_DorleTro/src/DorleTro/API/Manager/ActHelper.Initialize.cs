/*
 * Prepares an ActHelper in two stages: the constructor sets every mapping and custom field string
 * to empty, enables all eleven transaction flags and sets QBDays to 30. Initialize then stores the
 * framework, applies the config, builds lookup and table state, and loads maps last.
 */
using Act.Framework;
using QBImportTable.Classes;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        public ActHelper()
        {
            lookupEngine = new LookupEngine();
            // The explicit cast throws InvalidCastException if the returned logger is not an
            // ApiLogger.
            logger = (ApiLogger)GetLoggerInstance();
            txt_RefreshRange = GetLocalizedString(12700);

            // Fields start as empty strings rather than null.
            MapFD_Custom1_Type = "";
            MapFD_Custom2_Type = "";
            MapFD_Custom3_Type = "";
            MapFD_Custom4_Type = "";
            MapFD_Custom5_Type = "";
            MapFD_Custom6_Type = "";
            MapFD_Custom7_Type = "";
            MapFD_Custom8_Type = "";
            MapFD_Custom9_Type = "";
            MapFD_Custom10_Type = "";
            QBID = "";
            FCustom1 = "";
            FCustom2 = "";
            FCustom3 = "";
            FCustom4 = "";
            FCustom5 = "";
            FCustom6 = "";
            FCustom7 = "";
            FCustom8 = "";
            FCustom9 = "";
            FCustom10 = "";

            chk_Invoices = true;
            chk_CreditMemo = true;
            chk_SalesReceipts = true;
            chk_SalesOrders = true;
            chk_Payments = true;
            chk_Estimate = true;
            chk_PO = true;
            chk_Bill = true;
            chk_Check = true;
            chk_Credit = true;
            chk_CreditCardCharge = true;

            QBDays = 30;

            SalesTotalSearch = "";
        }

        public void Initialize(ActFramework actFwk, ConfigItem config)
        {
            ActFwk = actFwk;
            Set_Config(config);

            // Each Initialize call replaces the constructor's engine with a fresh one.
            lookupEngine = new LookupEngine();
            InitializeLookupEngine(lookupEngine, actFwk);
            InitializeTables();
            SetupDescriptor();

            // Runs only after config, lookup engine, tables and descriptor are set.
            Load_Maps();
        }
    }
}
