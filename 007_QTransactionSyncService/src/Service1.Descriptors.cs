/*
 * Holds the Act! field descriptors as instance state of Service1, so each service object carries
 * its own set. Each of the 81 named contact/company pairs is also reached through an fd_Field<id>
 * or fdC_Field<id> property that stores nothing and reads and writes the named field, so a
 * descriptor assigned through its id shows under its name at once. The other id members and the
 * Mapped fields are plain fields, and the link names at the end are get-only views over three of
 * them. Every descriptor is null until assigned, so resolution has to run before any reader.
 */
using System.ServiceProcess;
using Act.Framework.Companies;
using Act.Framework.Contacts;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// One set of Act! field descriptors under the names the code uses for it: SyncDescriptors
        /// (Service1.SyncDescriptors.cs) resolves each field by its string id into fd_Field&lt;id&gt; (contact) and
        /// fdC_Field&lt;id&gt; (company); the sales summaries (Service1.SalesSummaries.cs) write the same descriptors as
        /// contact_* and company_*. The id names below read and write those fields.
        /// </summary>
        private ContactFieldDescriptor contact_CV_Jan;
        /// <summary>
        /// Company twin of contact_CV_Jan; the shared id 23504 joins them, since fd_Field23504 and
        /// fdC_Field23504 point at this pair.
        /// </summary>
        private CompanyFieldDescriptor fieldDescriptorCompany_CompJan;
        private ContactFieldDescriptor contact_CV_Feb;
        /// <summary>
        /// Company names in this block follow no single pattern (company_CompFeb here,
        /// fieldDescriptorCompany_CompJan above), so find a company field through its fdC_Field
        /// property rather than by guessing from the contact name.
        /// </summary>
        private CompanyFieldDescriptor company_CompFeb;
        private ContactFieldDescriptor contact_CV_Mar;
        private CompanyFieldDescriptor company_CompMar;
        private ContactFieldDescriptor contact_CV_April;
        private CompanyFieldDescriptor company_CompApr;
        private ContactFieldDescriptor contact_CV_May;
        private CompanyFieldDescriptor company_CompMay;
        private ContactFieldDescriptor contact_CV_June;
        /// <summary>
        /// Reached as fdC_Field23624, the June twin of contact_CV_June.
        /// </summary>
        private CompanyFieldDescriptor fieldDescriptorCompany_CompJun;
        private ContactFieldDescriptor contact_CV_July;
        private CompanyFieldDescriptor company_CompJul;
        private ContactFieldDescriptor contact_CV_Aug;
        private CompanyFieldDescriptor company_CompAug;
        private ContactFieldDescriptor contact_CV_Sep;
        private CompanyFieldDescriptor company_CompSep;
        private ContactFieldDescriptor contact_CV_Oct;
        private CompanyFieldDescriptor company_CompOct;
        private ContactFieldDescriptor contact_CV_Nov;
        private CompanyFieldDescriptor company_CompNov;
        private ContactFieldDescriptor contact_CV_Dec;
        private CompanyFieldDescriptor company_CompDec;
        /// <summary>
        /// Total of the CV months; id 23792 on both sides, 24 above December's 23768.
        /// </summary>
        private ContactFieldDescriptor contact_CV_Total;
        private CompanyFieldDescriptor company_CV_Total;
        /// <summary>
        /// CV ToDate pair, id 23818. The CV, CW, CX and CY series each end in a ToDate pair; CZ
        /// ends with its Total.
        /// </summary>
        private ContactFieldDescriptor contact_CV_ToDate;
        private CompanyFieldDescriptor company_CV_ToDate;
        /// <summary>
        /// Start of the CW series: ids 23848 to 24112 for January to December, in steps of 24.
        /// </summary>
        private ContactFieldDescriptor contact_CW_Jan;
        private CompanyFieldDescriptor company_JanCounting;
        private ContactFieldDescriptor contact_CW_Feb;
        private CompanyFieldDescriptor company_FebCounting;
        private ContactFieldDescriptor contact_CW_Mar;
        private CompanyFieldDescriptor company_MarCounting;
        private ContactFieldDescriptor contact_CW_April;
        private CompanyFieldDescriptor company_AprCounting;
        private ContactFieldDescriptor contact_CW_May;
        private CompanyFieldDescriptor company_MayCounting;
        private ContactFieldDescriptor contact_CW_June;
        private CompanyFieldDescriptor company_JunCounting;
        private ContactFieldDescriptor contact_CW_July;
        private CompanyFieldDescriptor company_JulCounting;
        private ContactFieldDescriptor contact_CW_Aug;
        private CompanyFieldDescriptor company_AugCounting;
        private ContactFieldDescriptor contact_CW_Sep;
        private CompanyFieldDescriptor company_SepCounting;
        private ContactFieldDescriptor contact_CW_Oct;
        private CompanyFieldDescriptor company_OctCounting;
        private ContactFieldDescriptor contact_CW_Nov;
        private CompanyFieldDescriptor company_NovCounting;
        private ContactFieldDescriptor contact_CW_Dec;
        private CompanyFieldDescriptor company_DecCounting;
        private ContactFieldDescriptor contact_CW_Total;
        private CompanyFieldDescriptor company_CW_Total;
        /// <summary>
        /// The CW ToDate pair is the one series member whose id, 22808, lies outside its series'
        /// run: fd_Field22808 and fdC_Field22808 point here, not a number after the CW Total 24136.
        /// </summary>
        private ContactFieldDescriptor contact_CW_ToDate;
        private CompanyFieldDescriptor company_CW_ToDate;
        /// <summary>
        /// CX series: 24162 for January up to 24426 for December in steps of 24, then 24450 Total
        /// and 24476 ToDate.
        /// </summary>
        private ContactFieldDescriptor contact_CX_Jan;
        /// <summary>
        /// Reached as fdC_Field24162; the OLD/Old spelling varies from month to month, so match
        /// company CX fields by id.
        /// </summary>
        private CompanyFieldDescriptor company_OLDComJan;
        private ContactFieldDescriptor contact_CX_Feb;
        private CompanyFieldDescriptor company_OldComFeb;
        private ContactFieldDescriptor contact_CX_Mar;
        private CompanyFieldDescriptor fieldDescriptorCompany_OldComMar;
        private ContactFieldDescriptor contact_CX_April;
        private CompanyFieldDescriptor fieldDescriptorCompany_OldComApr;
        private ContactFieldDescriptor contact_CX_May;
        private CompanyFieldDescriptor company_OldComMay;
        private ContactFieldDescriptor contact_CX_June;
        private CompanyFieldDescriptor company_OLDComJun;
        private ContactFieldDescriptor contact_CX_July;
        private CompanyFieldDescriptor fieldDescriptorCompany_OldComJul;
        private ContactFieldDescriptor contact_CX_Aug;
        private CompanyFieldDescriptor fieldDescriptorCompany_OldComAug;
        private ContactFieldDescriptor contact_CX_Sep;
        private CompanyFieldDescriptor company_OLDComSep;
        private ContactFieldDescriptor contact_CX_Oct;
        private CompanyFieldDescriptor company_OldComOct;
        private ContactFieldDescriptor contact_CX_Nov;
        private CompanyFieldDescriptor company_OldComNov;
        private ContactFieldDescriptor contact_CX_Dec;
        private CompanyFieldDescriptor company_OldComDec;
        private ContactFieldDescriptor contact_CX_Total;
        private CompanyFieldDescriptor company_CX_Total;
        /// <summary>
        /// CX ToDate pair, id 24476, 26 above its Total.
        /// </summary>
        private ContactFieldDescriptor contact_CX_ToDate;
        private CompanyFieldDescriptor company_CX_ToDate;
        /// <summary>
        /// CY series: ids start at 24506 and climb by 22 (24528, 24550, ...) to 24748 for December,
        /// then 24770 Total and 24794 ToDate.
        /// </summary>
        private ContactFieldDescriptor contact_CY_Jan;
        /// <summary>
        /// Reached as fdC_Field24506, the January twin of contact_CY_Jan.
        /// </summary>
        private CompanyFieldDescriptor company_Lost_year_jan_comp;
        private ContactFieldDescriptor contact_CY_Feb;
        private CompanyFieldDescriptor company_Lostyear_feb_comp;
        private ContactFieldDescriptor contact_CY_Mar;
        private CompanyFieldDescriptor company_lostyear_mar_comp;
        private ContactFieldDescriptor contact_CY_April;
        private CompanyFieldDescriptor company_lostyear_apr_comp;
        private ContactFieldDescriptor contact_CY_May;
        /// <summary>
        /// Company May of the CY series, reached as fdC_Field24594, spelled LastYear where its
        /// neighbours mostly say LostYear.
        /// </summary>
        private CompanyFieldDescriptor fieldDescriptorCompany_LastYearMay;
        private ContactFieldDescriptor contact_CY_June;
        private CompanyFieldDescriptor fieldDescriptorCompany_LostYearJun;
        private ContactFieldDescriptor contact_CY_July;
        private CompanyFieldDescriptor company_LostYearJul;
        private ContactFieldDescriptor contact_CY_Aug;
        private CompanyFieldDescriptor fieldDescriptorCompany_LostYearAug;
        private ContactFieldDescriptor contact_CY_Sep;
        private CompanyFieldDescriptor company_lostyear_sep_comp;
        private ContactFieldDescriptor contact_CY_Oct;
        private CompanyFieldDescriptor company_LostYearOct;
        private ContactFieldDescriptor contact_CY_Nov;
        private CompanyFieldDescriptor company_LostYearNov;
        private ContactFieldDescriptor contact_CY_Dec;
        private CompanyFieldDescriptor company_LostYearDec;
        private ContactFieldDescriptor contact_CY_Total;
        private CompanyFieldDescriptor company_CY_Total;
        /// <summary>
        /// CY ToDate pair, id 24794 on both sides.
        /// </summary>
        private ContactFieldDescriptor contact_CY_ToDate;
        private CompanyFieldDescriptor company_CY_ToDate;
        /// <summary>
        /// CZ series: ids start at 24822 and climb by 20 to 25042 for December; 25062 is its Total
        /// and no ToDate pair follows.
        /// </summary>
        private ContactFieldDescriptor contact_CZ_Jan;
        private CompanyFieldDescriptor company_JAN_THIS_YEAR;
        private ContactFieldDescriptor contact_CZ_Feb;
        private CompanyFieldDescriptor company_FEB_THIS_YEAR;
        private ContactFieldDescriptor contact_CZ_Mar;
        private CompanyFieldDescriptor company_MAR_THIS_YEAR;
        private ContactFieldDescriptor contact_CZ_April;
        private CompanyFieldDescriptor company_APR_THIS_YEAR;
        private ContactFieldDescriptor contact_CZ_May;
        private CompanyFieldDescriptor fieldDescriptorCompany_MayThisYear;
        private ContactFieldDescriptor contact_CZ_June;
        private CompanyFieldDescriptor fieldDescriptorCompany_JunThisYear;
        private ContactFieldDescriptor contact_CZ_July;
        private CompanyFieldDescriptor fieldDescriptorCompany_JulThisYear;
        private ContactFieldDescriptor contact_CZ_Aug;
        private CompanyFieldDescriptor fieldDescriptorCompany_AugThisYear;
        private ContactFieldDescriptor contact_CZ_Sep;
        private CompanyFieldDescriptor company_SEP_THIS_YEAR;
        private ContactFieldDescriptor contact_CZ_Oct;
        private CompanyFieldDescriptor company_OctThisYear;
        private ContactFieldDescriptor contact_CZ_Nov;
        private CompanyFieldDescriptor fieldDescriptorCompanyNovThisYear;
        private ContactFieldDescriptor contact_CZ_Dec;
        private CompanyFieldDescriptor company_DecThisYear;
        /// <summary>
        /// CZ total, id 25062; the pairs after it are the aging buckets, not a CZ ToDate.
        /// </summary>
        private ContactFieldDescriptor contact_CZ_Total;
        private CompanyFieldDescriptor company_CZ_Total;
        /// <summary>
        /// The aging pairs from here to Over120 take ids 23340, 23358, 23378, 23398 and 23412.
        /// </summary>
        private ContactFieldDescriptor contact_Current;
        /// <summary>
        /// Holds a CompanyFieldDescriptor despite its contact_ prefix; fdC_Field23340 reads and
        /// writes it as the company twin of contact_Current.
        /// </summary>
        private CompanyFieldDescriptor contact_CurrentComp;
        /// <summary>
        /// Reached as fd_Field23358 and fdC_Field23358; the company side is named Over30.
        /// </summary>
        private ContactFieldDescriptor contact_30Days;
        private CompanyFieldDescriptor fieldDescriptorCompany_Over30;
        private ContactFieldDescriptor contact_60Days;
        private CompanyFieldDescriptor fieldDescriptorCompany_Over60;
        private ContactFieldDescriptor contact_90Days;
        private CompanyFieldDescriptor fieldDescriptorCompany_Over90;
        /// <summary>
        /// Over120 pair, id 23412; it closes the aging run.
        /// </summary>
        private ContactFieldDescriptor contact_Over120Days;
        private CompanyFieldDescriptor fieldDescriptorCompany_Over120;
        /// <summary>
        /// Open-invoice pair, id 23428; the average-sale pair below it has 23466.
        /// </summary>
        private ContactFieldDescriptor contact_OpenInvoices;
        private CompanyFieldDescriptor fieldDescriptorCompany_OpenInvoices;
        /// <summary>
        /// Company side is company_AvgSaleAmt_CR, reached as fdC_Field23466.
        /// </summary>
        private ContactFieldDescriptor contact_AverageSale;
        private CompanyFieldDescriptor company_AvgSaleAmt_CR;
        /// <summary>
        /// Lifetime sales pair, id 25084 on both sides, though the company side is named
        /// company_LifeTimeSaleAmt_CR.
        /// </summary>
        private ContactFieldDescriptor contact_SalesTotal;
        private CompanyFieldDescriptor company_LifeTimeSaleAmt_CR;
        /// <summary>
        /// Last-sale date pair, id 25102.
        /// </summary>
        private ContactFieldDescriptor contact_Date_LastSale;
        private CompanyFieldDescriptor company_LastSaleAt_CR;
        /// <summary>
        /// First-transaction-date pair, id 25142; the two sides share the field name suffix.
        /// </summary>
        private ContactFieldDescriptor contact_FirstTransactionDate;
        private CompanyFieldDescriptor company_FirstTransactionDate;
        /// <summary>
        /// Last transaction amount pair, id 25170; the company twin is named
        /// fieldDescriptorCompany_LastPaymentAmt_CR.
        /// </summary>
        private ContactFieldDescriptor contact_QboLastTransactionAmount;
        private CompanyFieldDescriptor fieldDescriptorCompany_LastPaymentAmt_CR;
        /// <summary>
        /// Last transaction date pair, id 25314, the highest id that has a named field.
        /// </summary>
        private ContactFieldDescriptor contact_QboLastTransactionDate;
        private CompanyFieldDescriptor fieldDescriptorCompany_LastPaymentAt_CR;

        /// <summary>
        /// These five contact ids, 16796 to 16938, have no named field: the descriptor lives only
        /// here, so code reads it under its id. Their company twins are the plain fdC_ fields with
        /// the same ids.
        /// </summary>
        private ContactFieldDescriptor fd_Field16796;
        private ContactFieldDescriptor fd_Field16834;
        private ContactFieldDescriptor fd_Field16850;
        private ContactFieldDescriptor fd_Field16904;
        private ContactFieldDescriptor fd_Field16938;
        /// <summary>
        /// From here each fd_Field property is a get/set pass-through to one named contact_ field,
        /// with no null check or caching; reading before SyncDescriptors has assigned it returns
        /// null.
        /// </summary>
        private ContactFieldDescriptor fd_Field22808 { get { return contact_CW_ToDate; } set { contact_CW_ToDate = value; } }
        /// <summary>
        /// Aging run: 23340, 23358, 23378, 23398, 23412, 23428 and 23466 map in that order to
        /// Current, 30, 60, 90, Over120, OpenInvoices and AverageSale.
        /// </summary>
        private ContactFieldDescriptor fd_Field23340 { get { return contact_Current; } set { contact_Current = value; } }
        private ContactFieldDescriptor fd_Field23358 { get { return contact_30Days; } set { contact_30Days = value; } }
        private ContactFieldDescriptor fd_Field23378 { get { return contact_60Days; } set { contact_60Days = value; } }
        private ContactFieldDescriptor fd_Field23398 { get { return contact_90Days; } set { contact_90Days = value; } }
        private ContactFieldDescriptor fd_Field23412 { get { return contact_Over120Days; } set { contact_Over120Days = value; } }
        private ContactFieldDescriptor fd_Field23428 { get { return contact_OpenInvoices; } set { contact_OpenInvoices = value; } }
        private ContactFieldDescriptor fd_Field23466 { get { return contact_AverageSale; } set { contact_AverageSale = value; } }
        /// <summary>
        /// Assigning fd_Field23504 = d sets contact_CV_Jan to d, so the sales summaries see the
        /// descriptor SyncDescriptors resolved without a second look-up.
        /// </summary>
        private ContactFieldDescriptor fd_Field23504 { get { return contact_CV_Jan; } set { contact_CV_Jan = value; } }
        private ContactFieldDescriptor fd_Field23528 { get { return contact_CV_Feb; } set { contact_CV_Feb = value; } }
        private ContactFieldDescriptor fd_Field23552 { get { return contact_CV_Mar; } set { contact_CV_Mar = value; } }
        private ContactFieldDescriptor fd_Field23576 { get { return contact_CV_April; } set { contact_CV_April = value; } }
        private ContactFieldDescriptor fd_Field23600 { get { return contact_CV_May; } set { contact_CV_May = value; } }
        private ContactFieldDescriptor fd_Field23624 { get { return contact_CV_June; } set { contact_CV_June = value; } }
        private ContactFieldDescriptor fd_Field23648 { get { return contact_CV_July; } set { contact_CV_July = value; } }
        private ContactFieldDescriptor fd_Field23672 { get { return contact_CV_Aug; } set { contact_CV_Aug = value; } }
        private ContactFieldDescriptor fd_Field23696 { get { return contact_CV_Sep; } set { contact_CV_Sep = value; } }
        private ContactFieldDescriptor fd_Field23720 { get { return contact_CV_Oct; } set { contact_CV_Oct = value; } }
        private ContactFieldDescriptor fd_Field23744 { get { return contact_CV_Nov; } set { contact_CV_Nov = value; } }
        private ContactFieldDescriptor fd_Field23768 { get { return contact_CV_Dec; } set { contact_CV_Dec = value; } }
        /// <summary>
        /// CV Total, 23792; December was 23768.
        /// </summary>
        private ContactFieldDescriptor fd_Field23792 { get { return contact_CV_Total; } set { contact_CV_Total = value; } }
        /// <summary>
        /// CV ToDate steps by 26 from its Total, not by the series' 24.
        /// </summary>
        private ContactFieldDescriptor fd_Field23818 { get { return contact_CV_ToDate; } set { contact_CV_ToDate = value; } }
        /// <summary>
        /// CW months begin here; their ToDate is fd_Field22808 at the top of this list.
        /// </summary>
        private ContactFieldDescriptor fd_Field23848 { get { return contact_CW_Jan; } set { contact_CW_Jan = value; } }
        private ContactFieldDescriptor fd_Field23872 { get { return contact_CW_Feb; } set { contact_CW_Feb = value; } }
        private ContactFieldDescriptor fd_Field23896 { get { return contact_CW_Mar; } set { contact_CW_Mar = value; } }
        private ContactFieldDescriptor fd_Field23920 { get { return contact_CW_April; } set { contact_CW_April = value; } }
        private ContactFieldDescriptor fd_Field23944 { get { return contact_CW_May; } set { contact_CW_May = value; } }
        private ContactFieldDescriptor fd_Field23968 { get { return contact_CW_June; } set { contact_CW_June = value; } }
        private ContactFieldDescriptor fd_Field23992 { get { return contact_CW_July; } set { contact_CW_July = value; } }
        private ContactFieldDescriptor fd_Field24016 { get { return contact_CW_Aug; } set { contact_CW_Aug = value; } }
        private ContactFieldDescriptor fd_Field24040 { get { return contact_CW_Sep; } set { contact_CW_Sep = value; } }
        private ContactFieldDescriptor fd_Field24064 { get { return contact_CW_Oct; } set { contact_CW_Oct = value; } }
        private ContactFieldDescriptor fd_Field24088 { get { return contact_CW_Nov; } set { contact_CW_Nov = value; } }
        private ContactFieldDescriptor fd_Field24112 { get { return contact_CW_Dec; } set { contact_CW_Dec = value; } }
        /// <summary>
        /// CW Total, 24136; no CW ToDate follows, since that one is 22808.
        /// </summary>
        private ContactFieldDescriptor fd_Field24136 { get { return contact_CW_Total; } set { contact_CW_Total = value; } }
        /// <summary>
        /// CX January, 24162, 26 above the CW Total.
        /// </summary>
        private ContactFieldDescriptor fd_Field24162 { get { return contact_CX_Jan; } set { contact_CX_Jan = value; } }
        private ContactFieldDescriptor fd_Field24186 { get { return contact_CX_Feb; } set { contact_CX_Feb = value; } }
        private ContactFieldDescriptor fd_Field24210 { get { return contact_CX_Mar; } set { contact_CX_Mar = value; } }
        private ContactFieldDescriptor fd_Field24234 { get { return contact_CX_April; } set { contact_CX_April = value; } }
        private ContactFieldDescriptor fd_Field24258 { get { return contact_CX_May; } set { contact_CX_May = value; } }
        private ContactFieldDescriptor fd_Field24282 { get { return contact_CX_June; } set { contact_CX_June = value; } }
        private ContactFieldDescriptor fd_Field24306 { get { return contact_CX_July; } set { contact_CX_July = value; } }
        private ContactFieldDescriptor fd_Field24330 { get { return contact_CX_Aug; } set { contact_CX_Aug = value; } }
        private ContactFieldDescriptor fd_Field24354 { get { return contact_CX_Sep; } set { contact_CX_Sep = value; } }
        private ContactFieldDescriptor fd_Field24378 { get { return contact_CX_Oct; } set { contact_CX_Oct = value; } }
        private ContactFieldDescriptor fd_Field24402 { get { return contact_CX_Nov; } set { contact_CX_Nov = value; } }
        private ContactFieldDescriptor fd_Field24426 { get { return contact_CX_Dec; } set { contact_CX_Dec = value; } }
        /// <summary>
        /// CX Total, 24450, 24 above December's 24426.
        /// </summary>
        private ContactFieldDescriptor fd_Field24450 { get { return contact_CX_Total; } set { contact_CX_Total = value; } }
        /// <summary>
        /// CX ToDate, 24476.
        /// </summary>
        private ContactFieldDescriptor fd_Field24476 { get { return contact_CX_ToDate; } set { contact_CX_ToDate = value; } }
        /// <summary>
        /// CY months step by 22: 24506, 24528, 24550 and on to 24748.
        /// </summary>
        private ContactFieldDescriptor fd_Field24506 { get { return contact_CY_Jan; } set { contact_CY_Jan = value; } }
        private ContactFieldDescriptor fd_Field24528 { get { return contact_CY_Feb; } set { contact_CY_Feb = value; } }
        private ContactFieldDescriptor fd_Field24550 { get { return contact_CY_Mar; } set { contact_CY_Mar = value; } }
        private ContactFieldDescriptor fd_Field24572 { get { return contact_CY_April; } set { contact_CY_April = value; } }
        private ContactFieldDescriptor fd_Field24594 { get { return contact_CY_May; } set { contact_CY_May = value; } }
        private ContactFieldDescriptor fd_Field24616 { get { return contact_CY_June; } set { contact_CY_June = value; } }
        private ContactFieldDescriptor fd_Field24638 { get { return contact_CY_July; } set { contact_CY_July = value; } }
        private ContactFieldDescriptor fd_Field24660 { get { return contact_CY_Aug; } set { contact_CY_Aug = value; } }
        private ContactFieldDescriptor fd_Field24682 { get { return contact_CY_Sep; } set { contact_CY_Sep = value; } }
        private ContactFieldDescriptor fd_Field24704 { get { return contact_CY_Oct; } set { contact_CY_Oct = value; } }
        private ContactFieldDescriptor fd_Field24726 { get { return contact_CY_Nov; } set { contact_CY_Nov = value; } }
        private ContactFieldDescriptor fd_Field24748 { get { return contact_CY_Dec; } set { contact_CY_Dec = value; } }
        /// <summary>
        /// CY Total, 24770, 22 above December.
        /// </summary>
        private ContactFieldDescriptor fd_Field24770 { get { return contact_CY_Total; } set { contact_CY_Total = value; } }
        /// <summary>
        /// CY ToDate, 24794, 24 above its Total.
        /// </summary>
        private ContactFieldDescriptor fd_Field24794 { get { return contact_CY_ToDate; } set { contact_CY_ToDate = value; } }
        /// <summary>
        /// CZ months step by 20, from 24822 to 25042.
        /// </summary>
        private ContactFieldDescriptor fd_Field24822 { get { return contact_CZ_Jan; } set { contact_CZ_Jan = value; } }
        private ContactFieldDescriptor fd_Field24842 { get { return contact_CZ_Feb; } set { contact_CZ_Feb = value; } }
        private ContactFieldDescriptor fd_Field24862 { get { return contact_CZ_Mar; } set { contact_CZ_Mar = value; } }
        private ContactFieldDescriptor fd_Field24882 { get { return contact_CZ_April; } set { contact_CZ_April = value; } }
        private ContactFieldDescriptor fd_Field24902 { get { return contact_CZ_May; } set { contact_CZ_May = value; } }
        private ContactFieldDescriptor fd_Field24922 { get { return contact_CZ_June; } set { contact_CZ_June = value; } }
        private ContactFieldDescriptor fd_Field24942 { get { return contact_CZ_July; } set { contact_CZ_July = value; } }
        private ContactFieldDescriptor fd_Field24962 { get { return contact_CZ_Aug; } set { contact_CZ_Aug = value; } }
        private ContactFieldDescriptor fd_Field24982 { get { return contact_CZ_Sep; } set { contact_CZ_Sep = value; } }
        private ContactFieldDescriptor fd_Field25002 { get { return contact_CZ_Oct; } set { contact_CZ_Oct = value; } }
        private ContactFieldDescriptor fd_Field25022 { get { return contact_CZ_Nov; } set { contact_CZ_Nov = value; } }
        private ContactFieldDescriptor fd_Field25042 { get { return contact_CZ_Dec; } set { contact_CZ_Dec = value; } }
        /// <summary>
        /// CZ Total, 25062; no CZ ToDate property exists on either side.
        /// </summary>
        private ContactFieldDescriptor fd_Field25062 { get { return contact_CZ_Total; } set { contact_CZ_Total = value; } }
        /// <summary>
        /// Lifetime sales, last sale date, first transaction date and last transaction amount take
        /// 25084, 25102, 25142 and 25170.
        /// </summary>
        private ContactFieldDescriptor fd_Field25084 { get { return contact_SalesTotal; } set { contact_SalesTotal = value; } }
        private ContactFieldDescriptor fd_Field25102 { get { return contact_Date_LastSale; } set { contact_Date_LastSale = value; } }
        private ContactFieldDescriptor fd_Field25142 { get { return contact_FirstTransactionDate; } set { contact_FirstTransactionDate = value; } }
        private ContactFieldDescriptor fd_Field25170 { get { return contact_QboLastTransactionAmount; } set { contact_QboLastTransactionAmount = value; } }
        /// <summary>
        /// Plain field with no named twin; ContactNameField returns it, so assigning it here is
        /// what gives that property a value.
        /// </summary>
        private ContactFieldDescriptor fd_Field25270;
        /// <summary>
        /// Last transaction date, 25314, comes after the plain 25270.
        /// </summary>
        private ContactFieldDescriptor fd_Field25314 { get { return contact_QboLastTransactionDate; } set { contact_QboLastTransactionDate = value; } }
        /// <summary>
        /// Company twins of the plain contact fields 16796 to 16938, also held only under their
        /// ids.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field16796;
        private CompanyFieldDescriptor fdC_Field16834;
        private CompanyFieldDescriptor fdC_Field16850;
        private CompanyFieldDescriptor fdC_Field16904;
        private CompanyFieldDescriptor fdC_Field16938;
        /// <summary>
        /// From here each fdC_Field property is a pass-through to a named company field; the same
        /// id on an fd_Field marks its contact twin. Example: 22808 reaches company_CW_ToDate here
        /// and contact_CW_ToDate on the contact side.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field22808 { get { return company_CW_ToDate; } set { company_CW_ToDate = value; } }
        /// <summary>
        /// Returns contact_CurrentComp, a company descriptor.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field23340 { get { return contact_CurrentComp; } set { contact_CurrentComp = value; } }
        private CompanyFieldDescriptor fdC_Field23358 { get { return fieldDescriptorCompany_Over30; } set { fieldDescriptorCompany_Over30 = value; } }
        private CompanyFieldDescriptor fdC_Field23378 { get { return fieldDescriptorCompany_Over60; } set { fieldDescriptorCompany_Over60 = value; } }
        private CompanyFieldDescriptor fdC_Field23398 { get { return fieldDescriptorCompany_Over90; } set { fieldDescriptorCompany_Over90 = value; } }
        private CompanyFieldDescriptor fdC_Field23412 { get { return fieldDescriptorCompany_Over120; } set { fieldDescriptorCompany_Over120 = value; } }
        private CompanyFieldDescriptor fdC_Field23428 { get { return fieldDescriptorCompany_OpenInvoices; } set { fieldDescriptorCompany_OpenInvoices = value; } }
        private CompanyFieldDescriptor fdC_Field23466 { get { return company_AvgSaleAmt_CR; } set { company_AvgSaleAmt_CR = value; } }
        /// <summary>
        /// The company's CV January, stored in fieldDescriptorCompany_CompJan.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field23504 { get { return fieldDescriptorCompany_CompJan; } set { fieldDescriptorCompany_CompJan = value; } }
        private CompanyFieldDescriptor fdC_Field23528 { get { return company_CompFeb; } set { company_CompFeb = value; } }
        private CompanyFieldDescriptor fdC_Field23552 { get { return company_CompMar; } set { company_CompMar = value; } }
        private CompanyFieldDescriptor fdC_Field23576 { get { return company_CompApr; } set { company_CompApr = value; } }
        private CompanyFieldDescriptor fdC_Field23600 { get { return company_CompMay; } set { company_CompMay = value; } }
        private CompanyFieldDescriptor fdC_Field23624 { get { return fieldDescriptorCompany_CompJun; } set { fieldDescriptorCompany_CompJun = value; } }
        private CompanyFieldDescriptor fdC_Field23648 { get { return company_CompJul; } set { company_CompJul = value; } }
        private CompanyFieldDescriptor fdC_Field23672 { get { return company_CompAug; } set { company_CompAug = value; } }
        private CompanyFieldDescriptor fdC_Field23696 { get { return company_CompSep; } set { company_CompSep = value; } }
        private CompanyFieldDescriptor fdC_Field23720 { get { return company_CompOct; } set { company_CompOct = value; } }
        private CompanyFieldDescriptor fdC_Field23744 { get { return company_CompNov; } set { company_CompNov = value; } }
        private CompanyFieldDescriptor fdC_Field23768 { get { return company_CompDec; } set { company_CompDec = value; } }
        /// <summary>
        /// Company CV Total and ToDate, 23792 and 23818, match the contact side's ids.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field23792 { get { return company_CV_Total; } set { company_CV_Total = value; } }
        private CompanyFieldDescriptor fdC_Field23818 { get { return company_CV_ToDate; } set { company_CV_ToDate = value; } }
        /// <summary>
        /// CW company months run through the *Counting fields.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field23848 { get { return company_JanCounting; } set { company_JanCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23872 { get { return company_FebCounting; } set { company_FebCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23896 { get { return company_MarCounting; } set { company_MarCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23920 { get { return company_AprCounting; } set { company_AprCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23944 { get { return company_MayCounting; } set { company_MayCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23968 { get { return company_JunCounting; } set { company_JunCounting = value; } }
        private CompanyFieldDescriptor fdC_Field23992 { get { return company_JulCounting; } set { company_JulCounting = value; } }
        private CompanyFieldDescriptor fdC_Field24016 { get { return company_AugCounting; } set { company_AugCounting = value; } }
        private CompanyFieldDescriptor fdC_Field24040 { get { return company_SepCounting; } set { company_SepCounting = value; } }
        private CompanyFieldDescriptor fdC_Field24064 { get { return company_OctCounting; } set { company_OctCounting = value; } }
        private CompanyFieldDescriptor fdC_Field24088 { get { return company_NovCounting; } set { company_NovCounting = value; } }
        private CompanyFieldDescriptor fdC_Field24112 { get { return company_DecCounting; } set { company_DecCounting = value; } }
        /// <summary>
        /// Company CW Total, 24136; the company CW ToDate is fdC_Field22808.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24136 { get { return company_CW_Total; } set { company_CW_Total = value; } }
        /// <summary>
        /// CX company months mix company_OLD*, company_Old* and fieldDescriptorCompany_Old* names.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24162 { get { return company_OLDComJan; } set { company_OLDComJan = value; } }
        private CompanyFieldDescriptor fdC_Field24186 { get { return company_OldComFeb; } set { company_OldComFeb = value; } }
        private CompanyFieldDescriptor fdC_Field24210 { get { return fieldDescriptorCompany_OldComMar; } set { fieldDescriptorCompany_OldComMar = value; } }
        private CompanyFieldDescriptor fdC_Field24234 { get { return fieldDescriptorCompany_OldComApr; } set { fieldDescriptorCompany_OldComApr = value; } }
        private CompanyFieldDescriptor fdC_Field24258 { get { return company_OldComMay; } set { company_OldComMay = value; } }
        private CompanyFieldDescriptor fdC_Field24282 { get { return company_OLDComJun; } set { company_OLDComJun = value; } }
        private CompanyFieldDescriptor fdC_Field24306 { get { return fieldDescriptorCompany_OldComJul; } set { fieldDescriptorCompany_OldComJul = value; } }
        private CompanyFieldDescriptor fdC_Field24330 { get { return fieldDescriptorCompany_OldComAug; } set { fieldDescriptorCompany_OldComAug = value; } }
        private CompanyFieldDescriptor fdC_Field24354 { get { return company_OLDComSep; } set { company_OLDComSep = value; } }
        private CompanyFieldDescriptor fdC_Field24378 { get { return company_OldComOct; } set { company_OldComOct = value; } }
        private CompanyFieldDescriptor fdC_Field24402 { get { return company_OldComNov; } set { company_OldComNov = value; } }
        private CompanyFieldDescriptor fdC_Field24426 { get { return company_OldComDec; } set { company_OldComDec = value; } }
        /// <summary>
        /// Company CX Total and ToDate, 24450 and 24476.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24450 { get { return company_CX_Total; } set { company_CX_Total = value; } }
        private CompanyFieldDescriptor fdC_Field24476 { get { return company_CX_ToDate; } set { company_CX_ToDate = value; } }
        /// <summary>
        /// CY company months mix Lost_year, Lostyear, lostyear, LostYear and LastYear spellings;
        /// the ids still climb by 22.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24506 { get { return company_Lost_year_jan_comp; } set { company_Lost_year_jan_comp = value; } }
        private CompanyFieldDescriptor fdC_Field24528 { get { return company_Lostyear_feb_comp; } set { company_Lostyear_feb_comp = value; } }
        private CompanyFieldDescriptor fdC_Field24550 { get { return company_lostyear_mar_comp; } set { company_lostyear_mar_comp = value; } }
        private CompanyFieldDescriptor fdC_Field24572 { get { return company_lostyear_apr_comp; } set { company_lostyear_apr_comp = value; } }
        private CompanyFieldDescriptor fdC_Field24594 { get { return fieldDescriptorCompany_LastYearMay; } set { fieldDescriptorCompany_LastYearMay = value; } }
        private CompanyFieldDescriptor fdC_Field24616 { get { return fieldDescriptorCompany_LostYearJun; } set { fieldDescriptorCompany_LostYearJun = value; } }
        private CompanyFieldDescriptor fdC_Field24638 { get { return company_LostYearJul; } set { company_LostYearJul = value; } }
        private CompanyFieldDescriptor fdC_Field24660 { get { return fieldDescriptorCompany_LostYearAug; } set { fieldDescriptorCompany_LostYearAug = value; } }
        private CompanyFieldDescriptor fdC_Field24682 { get { return company_lostyear_sep_comp; } set { company_lostyear_sep_comp = value; } }
        private CompanyFieldDescriptor fdC_Field24704 { get { return company_LostYearOct; } set { company_LostYearOct = value; } }
        private CompanyFieldDescriptor fdC_Field24726 { get { return company_LostYearNov; } set { company_LostYearNov = value; } }
        private CompanyFieldDescriptor fdC_Field24748 { get { return company_LostYearDec; } set { company_LostYearDec = value; } }
        /// <summary>
        /// Company CY Total and ToDate, 24770 and 24794.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24770 { get { return company_CY_Total; } set { company_CY_Total = value; } }
        private CompanyFieldDescriptor fdC_Field24794 { get { return company_CY_ToDate; } set { company_CY_ToDate = value; } }
        /// <summary>
        /// CZ company months use *_THIS_YEAR and *ThisYear names.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field24822 { get { return company_JAN_THIS_YEAR; } set { company_JAN_THIS_YEAR = value; } }
        private CompanyFieldDescriptor fdC_Field24842 { get { return company_FEB_THIS_YEAR; } set { company_FEB_THIS_YEAR = value; } }
        private CompanyFieldDescriptor fdC_Field24862 { get { return company_MAR_THIS_YEAR; } set { company_MAR_THIS_YEAR = value; } }
        private CompanyFieldDescriptor fdC_Field24882 { get { return company_APR_THIS_YEAR; } set { company_APR_THIS_YEAR = value; } }
        private CompanyFieldDescriptor fdC_Field24902 { get { return fieldDescriptorCompany_MayThisYear; } set { fieldDescriptorCompany_MayThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field24922 { get { return fieldDescriptorCompany_JunThisYear; } set { fieldDescriptorCompany_JunThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field24942 { get { return fieldDescriptorCompany_JulThisYear; } set { fieldDescriptorCompany_JulThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field24962 { get { return fieldDescriptorCompany_AugThisYear; } set { fieldDescriptorCompany_AugThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field24982 { get { return company_SEP_THIS_YEAR; } set { company_SEP_THIS_YEAR = value; } }
        private CompanyFieldDescriptor fdC_Field25002 { get { return company_OctThisYear; } set { company_OctThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field25022 { get { return fieldDescriptorCompanyNovThisYear; } set { fieldDescriptorCompanyNovThisYear = value; } }
        private CompanyFieldDescriptor fdC_Field25042 { get { return company_DecThisYear; } set { company_DecThisYear = value; } }
        /// <summary>
        /// Company CZ Total, 25062; no company CZ ToDate follows.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25062 { get { return company_CZ_Total; } set { company_CZ_Total = value; } }
        /// <summary>
        /// Summary ids 25084 to 25170 reach the *_CR company fields and
        /// company_FirstTransactionDate.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25084 { get { return company_LifeTimeSaleAmt_CR; } set { company_LifeTimeSaleAmt_CR = value; } }
        private CompanyFieldDescriptor fdC_Field25102 { get { return company_LastSaleAt_CR; } set { company_LastSaleAt_CR = value; } }
        private CompanyFieldDescriptor fdC_Field25142 { get { return company_FirstTransactionDate; } set { company_FirstTransactionDate = value; } }
        private CompanyFieldDescriptor fdC_Field25170 { get { return fieldDescriptorCompany_LastPaymentAmt_CR; } set { fieldDescriptorCompany_LastPaymentAmt_CR = value; } }
        /// <summary>
        /// fdC_Field25206, fdC_Field25238 and fdC_Field25270 are plain fields: the resolving code
        /// assigns them directly, and the get-only names below only read them.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25206;
        /// <summary>
        /// CompanyParentField, CompanyParentIdField and CompanyLinkField all return whatever this
        /// holds.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25238;
        /// <summary>
        /// Read by CompanyNameField; a contact field of the same id, fd_Field25270, sits on the
        /// contact side.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25270;
        /// <summary>
        /// Last company pass-through, 25314, to fieldDescriptorCompany_LastPaymentAt_CR.
        /// </summary>
        private CompanyFieldDescriptor fdC_Field25314 { get { return fieldDescriptorCompany_LastPaymentAt_CR; } set { fieldDescriptorCompany_LastPaymentAt_CR = value; } }

        // The QuickBooks link fields under the names the customer, vendor and link syncs use: the
        // record type (25206), the QuickBooks name (25270) and the parent ListID (25238).
        private CompanyFieldDescriptor company_BalanceDue;
        /// <summary>
        /// Get-only, so the contact name descriptor is set through fd_Field25270; it is null until
        /// then.
        /// </summary>
        private ContactFieldDescriptor ContactNameField { get { return fd_Field25270; } }
        /// <summary>
        /// CompanyIdField and CompanyTypeField both return fdC_Field25206, so code using either
        /// name reads the same field.
        /// </summary>
        private CompanyFieldDescriptor CompanyIdField { get { return fdC_Field25206; } }
        private CompanyFieldDescriptor CompanyTypeField { get { return fdC_Field25206; } }
        /// <summary>
        /// Company counterpart of ContactNameField, reading fdC_Field25270.
        /// </summary>
        private CompanyFieldDescriptor CompanyNameField { get { return fdC_Field25270; } }
        /// <summary>
        /// Three names for fdC_Field25238; assigning that field changes what all three return.
        /// </summary>
        private CompanyFieldDescriptor CompanyParentField { get { return fdC_Field25238; } }
        private CompanyFieldDescriptor CompanyParentIdField { get { return fdC_Field25238; } }
        private CompanyFieldDescriptor CompanyLinkField { get { return fdC_Field25238; } }

        // Contact fields named by the field-map pick list that nothing else reads.
        private ContactFieldDescriptor MappedField25662;
        /// <summary>
        /// Plain fields with no id property or other name; each is null until assigned.
        /// </summary>
        private ContactFieldDescriptor MappedField25684;
        private ContactFieldDescriptor MappedField25964;
        private ContactFieldDescriptor MappedField26066;
    }
}
