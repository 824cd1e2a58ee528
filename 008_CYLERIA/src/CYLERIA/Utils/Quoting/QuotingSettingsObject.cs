using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using Cryptography.Hashing;
namespace CYLERIA.Utils.Quoting
{
    /// <summary>
    /// Quoting4Act settings object with structured properties
    /// </summary>
    public class QuotingSettingsObject
    {
        #region private

        #region properties

        /// <summary>
        /// Every field is exposed through a plain public property, and Newtonsoft.Json serializes
        /// those public properties by name, so renaming a property changes the JSON key and stored
        /// values under the old name are ignored on load.
        /// </summary>
        private string templateName;
        private string quoteNumber;
        /// <summary>
        /// The logo is held as text so it can travel inside the JSON file alongside the other
        /// settings.
        /// </summary>
        private string logoData;
        private string companyAddress;
        /// <summary>
        /// Currencies is one string; the constructor's default places two entries on separate
        /// lines, so entries are separated by Environment.NewLine.
        /// </summary>
        private string currencies;
        private string salesTaxNumber;
        private string disclaimer;
        private string prefix;
        private string suffix;

        private string headerFont;
        /// <summary>
        /// The three FontProperties fields start as new objects, but a JSON null for them replaces
        /// that object with null.
        /// </summary>
        private FontProperties headerFontProperties;
        private string documentFont;
        private FontProperties documentFontProperties;

        // Company header font settings
        private string companyHeaderFont;
        private FontProperties companyHeaderFontProperties;

        /// <summary>
        /// Font sizes default to zero when not set or not present in the file; code that builds
        /// fonts from them must handle zero.
        /// </summary>
        private float headerFontSize;
        private float companyHeaderFontSize;
        private float documentFontSize;
        
        /// <summary>
        /// Colours are stored as plain ints rather than Color values so they serialize as numbers.
        /// </summary>
        private int headerForegroundColor;
        private int headerBackgroundColor;
        private List<TaxSettings> taxSettings;
        /// <summary>
        /// Defaults to zero when absent from the file.
        /// </summary>
        private int minDigits;
        private string emailBody;
        
        /// <summary>
        /// Each template is a full QuotingSettingsObject, so templates can nest their own
        /// TemplateList; each one built by the constructor starts with an empty list, keeping the
        /// nesting finite.
        /// </summary>
        private List<QuotingSettingsObject> templateList;
        #endregion
        #endregion
        #region public

        #region properties

        /// <summary>
        /// Gets or sets the template name.
        /// </summary>
        public string Name
        {
            get { return templateName; }
            set { templateName = value; }
        }

        /// <summary>
        /// Gets or sets the quote number.
        /// </summary>
        public string QuoteNumber
        {
            get { return quoteNumber; }
            set { quoteNumber = value; }
        }

        /// <summary>
        /// Gets or sets the logo image data.
        /// </summary>
        public string LogoData
        {
            get { return logoData; }
            set { logoData = value; }
        }

        /// <summary>
        /// Gets or sets the company address (multi-line text).
        /// </summary>
        public string CompanyAddress
        {
            get { return companyAddress; }
            set { companyAddress = value; }
        }

        /// <summary>
        /// Gets or sets the supported currencies.
        /// </summary>
        public string Currencies
        {
            get { return currencies; }
            set { currencies = value; }
        }

        /// <summary>
        /// Gets or sets the sales tax number.
        /// </summary>
        public string SalesTaxNumber
        {
            get { return salesTaxNumber; }
            set { salesTaxNumber = value; }
        }

        /// <summary>
        /// Gets or sets the disclaimer text (multi-line).
        /// </summary>
        public string Disclaimer
        {
            get { return disclaimer; }
            set { disclaimer = value; }
        }

        /// <summary>
        /// Gets or sets the quote number prefix.
        /// </summary>
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        /// <summary>
        /// Gets or sets the quote number suffix.
        /// </summary>
        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }

        /// <summary>
        /// Gets or sets the header font name.
        /// </summary>
        public string HeaderFont
        {
            get { return headerFont; }
            set { headerFont = value; }
        }

        /// <summary>
        /// Gets or sets the header font properties (Bold, Italic).
        /// </summary>
        public FontProperties HeaderFontProperties
        {
            get { return headerFontProperties; }
            set { headerFontProperties = value; }
        }

        /// <summary>
        /// Gets or sets the document font name.
        /// </summary>
        public string DocumentFont
        {
            get { return documentFont; }
            set { documentFont = value; }
        }

        /// <summary>
        /// Gets or sets the document font properties (Bold, Italic).
        /// </summary>
        public FontProperties DocumentFontProperties
        {
            get { return documentFontProperties; }
            set { documentFontProperties = value; }
        }

        /// <summary>
        /// Gets or sets the company header font name.
        /// </summary>
        public string CompanyHeaderFont
        {
            get { return companyHeaderFont; }
            set { companyHeaderFont = value; }
        }

        /// <summary>
        /// Gets or sets the company header font properties (Bold, Italic).
        /// </summary>
        public FontProperties CompanyHeaderFontProperties
        {
            get { return companyHeaderFontProperties; }
            set { companyHeaderFontProperties = value; }
        }

        /// <summary>
        /// Gets or sets the header font size.
        /// </summary>
        public float HeaderFontSize
        {
            get { return headerFontSize; }
            set { headerFontSize = value; }
        }

        /// <summary>
        /// Gets or sets the company header font size.
        /// </summary>
        public float CompanyHeaderFontSize
        {
            get { return companyHeaderFontSize; }
            set { companyHeaderFontSize = value; }
        }

        /// <summary>
        /// Gets or sets the document font size.
        /// </summary>
        public float DocumentFontSize
        {
            get { return documentFontSize; }
            set { documentFontSize = value; }
        }

        /// <summary>
        /// Gets or sets the header foreground color.
        /// </summary>
        public int HeaderForegroundColor
        {
            get { return headerForegroundColor; }
            set { headerForegroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the header background color.
        /// </summary>
        public int HeaderBackgroundColor
        {
            get { return headerBackgroundColor; }
            set { headerBackgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the tax settings.
        /// </summary>
        public List<TaxSettings> TaxSettings
        {
            get { return taxSettings; }
            set { taxSettings = value; }
        }

        /// <summary>
        /// Gets or sets the minimum digits for quote number.
        /// </summary>
        public int MinDigits
        {
            get { return minDigits; }
            set { minDigits = value; }
        }

        /// <summary>
        /// Gets or sets the email body template.
        /// </summary>
        public string EmailBody
        {
            get { return emailBody; }
            set { emailBody = value; }
        }

        /// <summary>
        /// Gets or sets the list of quoting settings templates.
        /// </summary>
        public List<QuotingSettingsObject> TemplateList
        {
            get { return templateList; }
            set { templateList = value; }
        }

        /// <summary>
        /// Parameterless constructor required for JSON deserialization
        /// </summary>
        public QuotingSettingsObject() 
        {
            #region Constructor

            // Default currency list, two entries on separate lines; when the file has a Currencies
            // value, deserialization overwrites this.
            Currencies = (string)CryptoHelper.DecryptString(162) + Environment.NewLine + (string)CryptoHelper.DecryptString(172);
            // Lists start empty rather than null so callers can add to them without a null check;
            // a JSON null still sets them to null.
            TaxSettings = new List<TaxSettings>();
            HeaderFontProperties = new FontProperties();
            DocumentFontProperties = new FontProperties();
            CompanyHeaderFontProperties = new FontProperties();
            // Newtonsoft.Json reuses an existing list when reading, adding the stored items to
            // this one, so items loaded from a file are never doubled with defaults only because
            // this list starts empty.
            TemplateList = new List<QuotingSettingsObject>();

            #endregion
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The template name is what list controls display; it is null when no name was set.
            return Name;
        }
        #endregion
        #endregion
    }


    /// <summary>
    /// Structured font properties for Bold/Italic
    /// </summary>
    public class FontProperties
    {
        /// <summary>
        /// Both flags default to false, meaning a regular font.
        /// </summary>
        private bool isBold;
        private bool isItalic;

        /// <summary>
        /// Gets or sets whether the font is bold.
        /// </summary>
        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; }
        }

        /// <summary>
        /// Gets or sets whether the font is italic.
        /// </summary>
        public bool IsItalic
        {
            get { return isItalic; }
            set { isItalic = value; }
        }

        /// <summary>
        /// Parameterless constructor required for JSON deserialization
        /// </summary>
        public FontProperties()
        {
        }
    }
}
