/*
 * Holds shared state for work between an Act.Framework database and data labelled QB: one
 * ActHelper object, reached through Instance, carries the ActFramework handle, public field
 * descriptors for contacts, companies and custom sales tables, per-record string buffers and
 * option flags. Nearly every member is a public mutable field with no logic, so any code holding
 * the instance can read and overwrite them without checks. Each such field starts at its type
 * default (null, false or 0) until something assigns it. The only behaviour here is building a
 * path in the user's application data folder and a progress event whose subscriber list is updated
 * through compare-and-swap loops instead of a lock.
 */
#region Using Statements
using System;
using System.IO;
using Act.Framework;
using System.Data.OleDb;
using System.Collections.Generic;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.PickLists;
using QBImportTable.Classes;
using Act.Framework.MutableEntities;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
#endregion

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        private LookupEngine lookupEngine;
        /// <summary>
        /// Backing delegate for OnTransactionSyncLogChanged. It is null while nobody is subscribed,
        /// so anything that raises the event must check for null first. The add and remove
        /// accessors below only replace it through Interlocked.CompareExchange.
        /// </summary>
        private ProgressMessageEventHandler progressMessageHandler;
        /// <summary>
        /// The three table names are static and not readonly, so they are shared by every ActHelper
        /// object, and an assignment anywhere changes the name for all later readers.
        /// </summary>
        public static string QBSALESDATA_TABLE_NAME = "Quickbooks Sales Data";
        public static string QBSALESITEMS_TABLE_NAME = "Quickbooks Sales Items";
        public static string QBSALESRECUR_TABLE_NAME = "Quickbooks Sales Recur";
        /// <summary>
        /// Created once during static initialization of the type, before Instance is first read.
        /// Because the field is readonly, Instance always returns this same object.
        /// </summary>
        private static readonly ActHelper instance = new ActHelper();


        public ActFramework ActFwk;


        private ConfigItem configItem;
        /// <summary>
        /// Private pass-through over configItem with no validation, so setting it to null is
        /// accepted and later reads return null.
        /// </summary>
        private ConfigItem Config
        {
            get { return configItem; }
            set { configItem = value; }
        }


        private ApiLogger logger;

        private bool createFromQb;
        private bool isLoginPending;

        /// <summary>
        /// Plain read/write flag over createFromQb. It has no side effects, so it only matters to
        /// code that reads it.
        /// </summary>
        public bool CreateFromQb
        {
            get { return createFromQb; }
            set { createFromQb = value; }
        }

        /// <summary>
        /// Descriptors are reference fields, so each one is null until assigned. Contact and
        /// company variants come in parallel pairs (QB_ and QBC_, fd_ and fdC_, fST and cfST), and
        /// code that writes to both entity kinds must pick the matching member of each pair.
        /// </summary>
        public Act.Framework.Companies.CompanyFieldDescriptor QBc_Notes;
        public Act.Framework.Contacts.ContactFieldDescriptor QB_DefaultShipto;
        public Act.Framework.Companies.CompanyFieldDescriptor QBc_DefaultShipto;
        public ContactFieldDescriptor fd_QBContact;
        public ContactFieldDescriptor QB_Notes;
        /// <summary>
        /// Each custom sales table has a descriptor plus a CustomSubEntityManager of
        /// CustomSubEntity. The manager field is typed independently of its descriptor, so nothing
        /// here makes them refer to the same table.
        /// </summary>
        public Act.Framework.CustomEntities.CustomEntityDescriptor QSalesDataDescriptor;
        public Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> QSalesDataTable;
        public Act.Framework.CustomEntities.CustomEntityDescriptor QSalesItemsDescriptor;
        public Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> QSalesItemsTable;
        public Act.Framework.CustomEntities.CustomEntityDescriptor QSalesRecurDescriptor;
        public Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> QSalesRecurTable;

        // Contact Field Descriptors
        public ContactFieldDescriptor MapFD_CompanyName;
        /// <summary>
        /// The MapFD_ descriptors are contact-side targets. Like every other descriptor here they
        /// start null, so code that writes through one of them must be able to handle it being
        /// unset.
        /// </summary>
        public ContactFieldDescriptor MapFD_Contact;
        public ContactFieldDescriptor MapFD_FirstName;
        public ContactFieldDescriptor MapFD_LastName;
        public ContactFieldDescriptor MapFD_BillA1;
        public ContactFieldDescriptor MapFD_BillA2;
        public ContactFieldDescriptor MapFD_BillA3;
        public ContactFieldDescriptor MapFD_BillA4;
        public ContactFieldDescriptor MapFD_BillA5;
        public ContactFieldDescriptor MapFD_BillCity;
        public ContactFieldDescriptor MapFD_BillState;
        public ContactFieldDescriptor MapFD_BillZip;
        public ContactFieldDescriptor MapFD_BillCountry;
        public ContactFieldDescriptor MapFD_Phone;
        public ContactFieldDescriptor MapFD_Fax;
        public ContactFieldDescriptor MapFD_AltPhone;
        public ContactFieldDescriptor MapFD_Email;
        public ContactFieldDescriptor MapFD_Terms;
        public ContactFieldDescriptor MapFD_Rep;
        public ContactFieldDescriptor MapFD_AccountNumber;
        public ContactFieldDescriptor MapFD_CreditLimit;
        public ContactFieldDescriptor MapFD_AltContact;
        public ContactFieldDescriptor MapFD_Custom1;
        public ContactFieldDescriptor fd_QBInternalID;
        public ContactFieldDescriptor fd_PrimaryContact;

        // Custom Field Descriptors 1-10 - Contacts
        public string MapFD_Custom1_Type;
        /// <summary>
        /// Each MapFD_CustomN descriptor is paired with a MapFD_CustomN_Type string. The pairing
        /// exists only by name, so a change to one slot should update both the descriptor and its
        /// type string. MapFD_Custom1 is declared in the block above, while its type string opens
        /// this block.
        /// </summary>
        public ContactFieldDescriptor MapFD_Custom2;
        public string MapFD_Custom2_Type;
        public ContactFieldDescriptor MapFD_Custom3;
        public string MapFD_Custom3_Type;
        public ContactFieldDescriptor MapFD_Custom4;
        public string MapFD_Custom4_Type;
        public ContactFieldDescriptor MapFD_Custom5;
        public string MapFD_Custom5_Type;
        public ContactFieldDescriptor MapFD_Custom6;
        public string MapFD_Custom6_Type;
        public ContactFieldDescriptor MapFD_Custom7;
        public string MapFD_Custom7_Type;
        public ContactFieldDescriptor MapFD_Custom8;
        public string MapFD_Custom8_Type;
        public ContactFieldDescriptor MapFD_Custom9;
        public string MapFD_Custom9_Type;
        public ContactFieldDescriptor MapFD_Custom10;
        public string MapFD_Custom10_Type;

        /// <summary>
        /// Both flags default to false and are plain public fields. Nothing in this class sets or
        /// clears them.
        /// </summary>
        public bool PreLoaded;
        public bool PreLoadedOpp;

        /// <summary>
        /// Plain int with a default of 0. Its meaning comes only from the code that assigns and
        /// reads it.
        /// </summary>
        public int ExistFlag;

        // Custom Field Descriptors 1-10 - Companies
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom1;
        /// <summary>
        /// Company-side counterparts of MapFD_Custom1 to MapFD_Custom10, numbered the same way.
        /// There are no MapCFD type strings.
        /// </summary>
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom2;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom3;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom4;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom5;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom6;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom7;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom8;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom9;
        public Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom10;

        /// <summary>
        /// Contact descriptors whose company twins use the same suffix with an fdC_ prefix, for
        /// example fd_PDT and fdC_PDT.
        /// </summary>
        public ContactFieldDescriptor fd_030;
        public ContactFieldDescriptor fd_3160;
        public ContactFieldDescriptor fd_6190;
        public ContactFieldDescriptor fd_91;
        public ContactFieldDescriptor fd_120;
        public ContactFieldDescriptor fd_PDT;
        public ContactFieldDescriptor fd_QBAccount;
        public ContactFieldDescriptor fd_Rep;



        // FieldDescriptors - Companies
        public CompanyFieldDescriptor fdC_QBAccount;
        /// <summary>
        /// This group is labelled for companies but also holds contact descriptors (fd_CreditLimit,
        /// fd_Terms, fSTTotal and others). Go by each field's declared type, not by its position.
        /// </summary>
        public CompanyFieldDescriptor fdC_Rep;
        public CompanyFieldDescriptor fdC_030;
        public CompanyFieldDescriptor fdC_3160;
        public CompanyFieldDescriptor fdC_6190;
        public CompanyFieldDescriptor fdC_91;
        public CompanyFieldDescriptor fdC_120;
        public CompanyFieldDescriptor fdC_PDT;
        public CompanyFieldDescriptor fdC_CreditLimit;
        public CompanyFieldDescriptor fdC_Terms;
        public ContactFieldDescriptor fd_CreditLimit;
        public ContactFieldDescriptor fd_Terms;
        public ContactFieldDescriptor fSTTotal;
        public ContactFieldDescriptor dLastOrderDate;
        public ContactFieldDescriptor QB_CustomerName;
        public ContactFieldDescriptor QB_RecordType;
        public ContactFieldDescriptor QB_ParentQBID;
        public ContactFieldDescriptor QB_LastPaymentDate;
        public ContactFieldDescriptor QB_LastPaymentAmount;


        public CompanyFieldDescriptor QBC_CustomerName;
        public CompanyFieldDescriptor QBC_RecordType;
        public CompanyFieldDescriptor QBC_ParentQBID;
        public CompanyFieldDescriptor QBC_LastPaymentDate;
        public CompanyFieldDescriptor QBC_LastPaymentAmount;
        /// <summary>
        /// QB_DefaultShipTo is a different field from QB_DefaultShipto declared near the top,
        /// because C# names are case-sensitive. Assigning one leaves the other null.
        /// </summary>
        public ContactFieldDescriptor QB_DefaultShipTo;
        /// <summary>
        /// Each prev group (prev, prev2, prev3, prev4) holds twelve numbered slots _01 to _12 plus
        /// _YTD and _Total, so 14 descriptors per group.
        /// </summary>
        public ContactFieldDescriptor fSTprev3_01;
        public ContactFieldDescriptor fSTprev3_02;
        public ContactFieldDescriptor fSTprev3_03;
        public ContactFieldDescriptor fSTprev3_04;
        public ContactFieldDescriptor fSTprev3_05;
        public ContactFieldDescriptor fSTprev3_06;
        public ContactFieldDescriptor fSTprev3_07;
        public ContactFieldDescriptor fSTprev3_08;
        public ContactFieldDescriptor fSTprev3_09;
        public ContactFieldDescriptor fSTprev3_10;
        public ContactFieldDescriptor fSTprev3_11;
        public ContactFieldDescriptor fSTprev3_12;
        public ContactFieldDescriptor fSTprev3_YTD;
        public ContactFieldDescriptor fSTprev3_Total;

        public ContactFieldDescriptor fSTprev4_01;
        public ContactFieldDescriptor fSTprev4_02;
        public ContactFieldDescriptor fSTprev4_03;
        public ContactFieldDescriptor fSTprev4_04;
        public ContactFieldDescriptor fSTprev4_05;
        public ContactFieldDescriptor fSTprev4_06;
        public ContactFieldDescriptor fSTprev4_07;
        public ContactFieldDescriptor fSTprev4_08;
        public ContactFieldDescriptor fSTprev4_09;
        public ContactFieldDescriptor fSTprev4_10;
        public ContactFieldDescriptor fSTprev4_11;
        public ContactFieldDescriptor fSTprev4_12;
        public ContactFieldDescriptor fSTprev4_YTD;
        public ContactFieldDescriptor fSTprev4_Total;

        public ContactFieldDescriptor fSTprev2_01;
        public ContactFieldDescriptor fSTprev2_02;
        public ContactFieldDescriptor fSTprev2_03;
        public ContactFieldDescriptor fSTprev2_04;
        public ContactFieldDescriptor fSTprev2_05;
        public ContactFieldDescriptor fSTprev2_06;
        public ContactFieldDescriptor fSTprev2_07;
        public ContactFieldDescriptor fSTprev2_08;
        public ContactFieldDescriptor fSTprev2_09;
        public ContactFieldDescriptor fSTprev2_10;
        public ContactFieldDescriptor fSTprev2_11;
        public ContactFieldDescriptor fSTprev2_12;
        public ContactFieldDescriptor fSTprev2_YTD;
        public ContactFieldDescriptor fSTprev2_Total;

        public ContactFieldDescriptor fSTprev_01;
        public ContactFieldDescriptor fSTprev_02;
        public ContactFieldDescriptor fSTprev_03;
        public ContactFieldDescriptor fSTprev_04;
        public ContactFieldDescriptor fSTprev_05;
        public ContactFieldDescriptor fSTprev_06;
        public ContactFieldDescriptor fSTprev_07;
        public ContactFieldDescriptor fSTprev_08;
        public ContactFieldDescriptor fSTprev_09;
        public ContactFieldDescriptor fSTprev_10;
        public ContactFieldDescriptor fSTprev_11;
        public ContactFieldDescriptor fSTprev_12;
        public ContactFieldDescriptor fSTprev_YTD;
        public ContactFieldDescriptor fSTprev_Total;

        /// <summary>
        /// The cur group has the twelve numbered slots and _YTD but no _Total field, so it holds 13
        /// descriptors where each prev group holds 14. A loop that walks all groups by suffix must
        /// allow for this.
        /// </summary>
        public ContactFieldDescriptor fSTcur_01;
        public ContactFieldDescriptor fSTcur_02;
        public ContactFieldDescriptor fSTcur_03;
        public ContactFieldDescriptor fSTcur_04;
        public ContactFieldDescriptor fSTcur_05;
        public ContactFieldDescriptor fSTcur_06;
        public ContactFieldDescriptor fSTcur_07;
        public ContactFieldDescriptor fSTcur_08;
        public ContactFieldDescriptor fSTcur_09;
        public ContactFieldDescriptor fSTcur_10;
        public ContactFieldDescriptor fSTcur_11;
        public ContactFieldDescriptor fSTcur_12;
        public ContactFieldDescriptor fSTcur_YTD;

        /// <summary>
        /// Company versions of the contact grids, prefixed cf. They follow the same layout: 14
        /// descriptors per prev group and 13 for cur.
        /// </summary>
        public CompanyFieldDescriptor cfSTTotal;
        public CompanyFieldDescriptor cdLastOrderDate;
        public CompanyFieldDescriptor cfSTprev3_01;
        public CompanyFieldDescriptor cfSTprev3_02;
        public CompanyFieldDescriptor cfSTprev3_03;
        public CompanyFieldDescriptor cfSTprev3_04;
        public CompanyFieldDescriptor cfSTprev3_05;
        public CompanyFieldDescriptor cfSTprev3_06;
        public CompanyFieldDescriptor cfSTprev3_07;
        public CompanyFieldDescriptor cfSTprev3_08;
        public CompanyFieldDescriptor cfSTprev3_09;
        public CompanyFieldDescriptor cfSTprev3_10;
        public CompanyFieldDescriptor cfSTprev3_11;
        public CompanyFieldDescriptor cfSTprev3_12;
        public CompanyFieldDescriptor cfSTprev3_YTD;
        public CompanyFieldDescriptor cfSTprev3_Total;

        public CompanyFieldDescriptor cfSTprev4_01;
        public CompanyFieldDescriptor cfSTprev4_02;
        public CompanyFieldDescriptor cfSTprev4_03;
        public CompanyFieldDescriptor cfSTprev4_04;
        public CompanyFieldDescriptor cfSTprev4_05;
        public CompanyFieldDescriptor cfSTprev4_06;
        public CompanyFieldDescriptor cfSTprev4_07;
        public CompanyFieldDescriptor cfSTprev4_08;
        public CompanyFieldDescriptor cfSTprev4_09;
        public CompanyFieldDescriptor cfSTprev4_10;
        public CompanyFieldDescriptor cfSTprev4_11;
        public CompanyFieldDescriptor cfSTprev4_12;
        public CompanyFieldDescriptor cfSTprev4_YTD;
        public CompanyFieldDescriptor cfSTprev4_Total;

        public CompanyFieldDescriptor cfSTprev2_01;
        public CompanyFieldDescriptor cfSTprev2_02;
        public CompanyFieldDescriptor cfSTprev2_03;
        public CompanyFieldDescriptor cfSTprev2_04;
        public CompanyFieldDescriptor cfSTprev2_05;
        public CompanyFieldDescriptor cfSTprev2_06;
        public CompanyFieldDescriptor cfSTprev2_07;
        public CompanyFieldDescriptor cfSTprev2_08;
        public CompanyFieldDescriptor cfSTprev2_09;
        public CompanyFieldDescriptor cfSTprev2_10;
        public CompanyFieldDescriptor cfSTprev2_11;
        public CompanyFieldDescriptor cfSTprev2_12;
        public CompanyFieldDescriptor cfSTprev2_YTD;
        public CompanyFieldDescriptor cfSTprev2_Total;

        public CompanyFieldDescriptor cfSTprev_01;
        public CompanyFieldDescriptor cfSTprev_02;
        public CompanyFieldDescriptor cfSTprev_03;
        public CompanyFieldDescriptor cfSTprev_04;
        public CompanyFieldDescriptor cfSTprev_05;
        public CompanyFieldDescriptor cfSTprev_06;
        public CompanyFieldDescriptor cfSTprev_07;
        public CompanyFieldDescriptor cfSTprev_08;
        public CompanyFieldDescriptor cfSTprev_09;
        public CompanyFieldDescriptor cfSTprev_10;
        public CompanyFieldDescriptor cfSTprev_11;
        public CompanyFieldDescriptor cfSTprev_12;
        public CompanyFieldDescriptor cfSTprev_YTD;
        public CompanyFieldDescriptor cfSTprev_Total;

        /// <summary>
        /// Company cur group, which also has 13 descriptors with no _Total.
        /// </summary>
        public CompanyFieldDescriptor cfSTcur_01;
        public CompanyFieldDescriptor cfSTcur_02;
        public CompanyFieldDescriptor cfSTcur_03;
        public CompanyFieldDescriptor cfSTcur_04;
        public CompanyFieldDescriptor cfSTcur_05;
        public CompanyFieldDescriptor cfSTcur_06;
        public CompanyFieldDescriptor cfSTcur_07;
        public CompanyFieldDescriptor cfSTcur_08;
        public CompanyFieldDescriptor cfSTcur_09;
        public CompanyFieldDescriptor cfSTcur_10;
        public CompanyFieldDescriptor cfSTcur_11;
        public CompanyFieldDescriptor cfSTcur_12;
        public CompanyFieldDescriptor cfSTcur_YTD;

        /// <summary>
        /// Contact and company descriptors declared side by side, each fd_ field next to its fdC_
        /// twin.
        /// </summary>
        public CompanyFieldDescriptor fdC_TotalSales;
        public CompanyFieldDescriptor fdC_FirstInvoiceDate;
        public CompanyFieldDescriptor fdC_AvgSaleAmt;
        public ContactFieldDescriptor fd_TotalSales;
        public ContactFieldDescriptor fd_FirstInvoiceDate;
        public ContactFieldDescriptor fd_AvgSaleAmt;

        public CompanyFieldDescriptor fdC_QBInternalID;
        public ContactFieldDescriptor fd_PriceLevel;
        public ContactFieldDescriptor fd_TotalBalance;
        public CompanyFieldDescriptor fdC_PriceLevel;
        public CompanyFieldDescriptor fdC_TotalBalance;

        /// <summary>
        /// Unlike its neighbours, fdO_QBID is a string, not a descriptor, so it holds a value or
        /// key and cannot be passed where a field descriptor is expected.
        /// </summary>
        public string fdO_QBID;
        public ContactFieldDescriptor fd_ResaleNum;
        public ContactFieldDescriptor fd_JobStatus;
        public ContactFieldDescriptor fd_JobStartDate;
        public ContactFieldDescriptor fd_JobProjectedEndDate;
        public ContactFieldDescriptor fd_JobEndDate;
        public ContactFieldDescriptor fd_JobDesc;
        public ContactFieldDescriptor fd_JobType;
        public ContactFieldDescriptor fd_TaxCode;
        public ContactFieldDescriptor fd_TaxItem;

        // FD Companies
        public CompanyFieldDescriptor fdC_ResaleNum;
        public CompanyFieldDescriptor fdC_JobStatus;
        public CompanyFieldDescriptor fdC_JobStartDate;
        public CompanyFieldDescriptor fdC_JobProjectedEndDate;
        public CompanyFieldDescriptor fdC_JobEndDate;
        public CompanyFieldDescriptor fdC_JobDesc;
        public CompanyFieldDescriptor fdC_JobType;
        public CompanyFieldDescriptor QBC_Type;
        public ContactFieldDescriptor QB_Type;
        public CompanyFieldDescriptor fdC_TaxCode;
        public CompanyFieldDescriptor fdC_TaxItem;
        /// <summary>
        /// MutableEntityFieldDescriptor values are typed for the Act mutable-entity API rather than
        /// contacts or companies. They cannot be swapped with the Contact or Company descriptor
        /// fields.
        /// </summary>
        public MutableEntityFieldDescriptor qbfd_InvoiceId;
        public MutableEntityFieldDescriptor qbfd_DateModified;
        public MutableEntityFieldDescriptor qbfdi_QbSalesData;

        /// <summary>
        /// Per-record scratch strings, all null until assigned. Because they sit on one shared
        /// object, the values from one record stay in place until overwritten, and two concurrent
        /// users of the instance would overwrite each other's values.
        /// </summary>
        public string qb_s_ShipDate;
        public bool year5;


        /// <summary>
        /// The qb_s_ strings and the qb_d_ strings below are grouped by prefix only. Every one is
        /// untyped text, so any conversion to numbers or dates has to happen where they are read.
        /// </summary>
        public string QBID;
        public string qb_s_SalesTax;
        public string qb_s_BalanceRemaining;
        public string qb_s_DueDate;
        public string qb_s_DateModified;
        public string qb_s_Date;
        public string qb_s_Type;
        public string qb_s_Number;
        public string qb_s_Amount;
        public string qb_s_Terms;
        public string qb_s_ShipVia;
        public string qb_s_Rep;
        public string qb_s_PO;
        public string qb_s_Class;
        public string qb_s_InvoiceID;
        public string qb_s_Net_Total;
        /// <summary>
        /// Eleven qb_d_ strings in this block: ItemDesc, ItemNum, Qty, Price, Amount, UM, isActive,
        /// then Bill and Ship, plus Custom1 to Custom5 with qb_s_CustomerName between them.
        /// </summary>
        public string qb_d_ItemDesc;
        public string qb_d_ItemNum;
        public string qb_d_Qty;
        public string qb_d_Price;
        public string qb_d_Amount;
        public string qb_d_UM;
        public string qb_d_isActive;
        public string qb_s_CustomerName;
        public string qb_d_Custom1;
        public string qb_d_Custom2;
        public string qb_d_Custom3;
        public string qb_d_Custom4;
        public string qb_d_Custom5;
        public string qb_d_Bill;
        public string qb_d_Ship;
        public string qb_Memo;

        /// <summary>
        /// Custom1Name to Custom10Name give ten display names, matching the ten MapFD_Custom slots
        /// by number only.
        /// </summary>
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;
        public string Custom6Name;
        public string Custom7Name;
        public string Custom8Name;
        public string Custom9Name;
        public string Custom10Name;

        /// <summary>
        /// FCustom1 to FCustom10 are a further ten strings numbered like the custom slots. They
        /// default to null, and nothing here ties them to the descriptors.
        /// </summary>
        public string FCustom1;
        public string FCustom2;
        public string FCustom3;
        public string FCustom4;
        public string FCustom5;
        public string FCustom6;
        public string FCustom7;
        public string FCustom8;
        public string FCustom9;
        public string FCustom10;


        /// <summary>
        /// Preference flags default to false and pref_CustomerName defaults to 0. Nothing here
        /// loads or saves them, so they hold whatever was last assigned during the process.
        /// </summary>
        public bool pref_CompanyLink;
        public int pref_CustomerName;
        public bool pref_VendorRollup;
        public bool pref_IncludePending;
        public bool pref_LinkCompanies;
        public bool pref_CDSContactEmail;
        public bool pref_QBACT;
        /// <summary>
        /// The check flag and the text range are separate fields. txt_RefreshRange stays null and
        /// is not parsed here, so a true chk_RefreshRange with no text is possible.
        /// </summary>
        public bool chk_RefreshRange;
        public string txt_RefreshRange;
        public bool pref_MultiLevelJobs;

        //	Sales Data tab properties
        public bool SalesTotalBypass;
        /// <summary>
        /// The index defaults to 0 and the search string to null. SalesModPL is a PickList
        /// reference that stays null until assigned.
        /// </summary>
        public int SalesTotalIndex;
        public string SalesTotalSearch;
        public PickList SalesModPL;

        /// <summary>
        /// Per-type check flags, all false by default. Each one is independent, so any combination,
        /// including none set, can occur.
        /// </summary>
        public bool QBRefreshLoaded;
        public bool chk_CreditMemo;
        public bool chk_Invoices;
        public bool chk_SalesReceipts;
        public bool chk_SalesOrders;
        public bool chk_Payments;
        public bool chk_Estimate;
        public bool chk_Bill;
        public bool chk_Check;
        public bool chk_Credit;
        public bool chk_CreditCardCharge;
        public bool chk_AllInvoices;
        public bool chk_PO;
        public bool chk_IncludeSalesTax;
        /// <summary>
        /// Plain int with a default of 0. There is no range check here, so negative values are
        /// accepted.
        /// </summary>
        public int QBDays;


        #region methods
        /// <summary>
        /// Returns the readonly static instance, so every caller shares one set of fields. The
        /// class shows no locking, so concurrent writers to those fields are not coordinated.
        /// </summary>
        public static ActHelper Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Resolves to the file signature.txt in the current user's roaming ApplicationData folder,
        /// so each Windows user gets a different path. The path is recomputed on every read, and
        /// the file's existence is not checked.
        /// </summary>
        public string ImportSettingsPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "signature.txt");
            }
        }

        /// <summary>
        /// Built the same way as ImportSettingsPath and from the same folder and file name, so both
        /// properties return the same string.
        /// </summary>
        public string RebarSettingsPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "signature.txt");
            }
        }

        /// <summary>
        /// Custom accessors keep the subscriber list consistent when threads subscribe or
        /// unsubscribe at the same time, without taking a lock.
        /// </summary>
        public event ProgressMessageEventHandler OnTransactionSyncLogChanged
        {
            add
            {
                // Takes a snapshot of the current list. Each pass builds a new combined delegate
                // from the snapshot, because delegates are immutable and cannot be changed in
                // place.
                ProgressMessageEventHandler progressMessageEventHandler = progressMessageHandler;
                ProgressMessageEventHandler progressMessageEventHandler2;
                do
                {
                    progressMessageEventHandler2 = progressMessageEventHandler;
                    ProgressMessageEventHandler value2 = (ProgressMessageEventHandler)System.Delegate.Combine(progressMessageEventHandler2, value);
                    // CompareExchange stores value2 only if the field still equals the snapshot,
                    // and it returns what the field held. If another thread added C after this one
                    // read [A], the call returns [A,C], the loop repeats on that, and the result
                    // is [A,C,B] instead of a lost update. The casts to object make the loop test
                    // compare references, because delegate equality compares invocation lists.
                    progressMessageEventHandler = Interlocked.CompareExchange<ProgressMessageEventHandler>(ref progressMessageHandler, value2, progressMessageEventHandler2);
                }
                while ((object)progressMessageEventHandler != (object)progressMessageEventHandler2);
            }
            remove
            {
                // Same retry pattern as add. Delegate.Remove returns the snapshot unchanged when
                // value is not subscribed, so the swap still succeeds and the list stays as it
                // was.
                ProgressMessageEventHandler progressMessageEventHandler = progressMessageHandler;
                ProgressMessageEventHandler progressMessageEventHandler2;
                do
                {
                    progressMessageEventHandler2 = progressMessageEventHandler;
                    // Removing the only subscriber yields null, which puts progressMessageHandler
                    // back in its no-subscriber state. If value was added twice, one call removes
                    // only its last occurrence.
                    ProgressMessageEventHandler value2 = (ProgressMessageEventHandler)System.Delegate.Remove(progressMessageEventHandler2, value);
                    // A failed swap returns the newer list, and the loop retries the removal on
                    // it. This way a concurrent add is kept rather than overwritten.
                    progressMessageEventHandler = Interlocked.CompareExchange<ProgressMessageEventHandler>(ref progressMessageHandler, value2, progressMessageEventHandler2);
                }
                while ((object)progressMessageEventHandler != (object)progressMessageEventHandler2);
            }
        }
        #endregion
    }

}
