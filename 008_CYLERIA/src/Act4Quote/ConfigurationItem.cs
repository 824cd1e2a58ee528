/*
 * Holds the settings for a quote: numbering, prefix, header image, footer and disclaimer text,
 * colors, fonts and sizes, validity date, currencies, tax types and a list of named templates. The
 * constructor fills in defaults, and GetDefaultCurrency searches CurrencyList for the entry marked
 * as default. Each TemplateItem carries its own copy of the look and text settings, but no
 * numbering, currency or tax fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Act4Quote
{
    public class ConfigurationItem
    {

        public ConfigurationItem()
        {
            quoteNumberConf = 0;
            quoteProffix = "S";
            imagePath = "";
            footerText = "";
            disclaimerText = "";
            // Colors are stored as ARGB ints rather than Color values; Color.FromArgb turns them
            // back into colors.
            colorName = Color.White.ToArgb();
            FontColor = Color.Black.ToArgb();
            titleFont = "Arial";
            titlefontSize = (float)9;
            BrandFont = "Arial";
            tableFont = "Arial";
            tablefontSize = (float)9;
            showgridLine = false;
            hasExchange = true;
            emailcontant = "";
            // The validity date is fixed when the object is built: midnight of the day thirty days
            // after today.
            validto = DateTime.Today.AddDays(30);
            // The collections start empty rather than null, so a fresh object can be looped over
            // straight away.
            CurrencyList = new List<CurrencyObject>();
            saleTaxNumber = "";
            TaxTypes = new Dictionary<string, float>();
            TemplateList = new List<ConfigurationItem.TemplateItem>();


            new RegionInfo(Thread.CurrentThread.CurrentUICulture.LCID);

        }

        /// <summary>
        /// Returns the Name of the first currency whose IsDefault is true, so if several are
        /// marked, the earliest in the list wins. Returns an empty string when none is marked or
        /// the list is empty.
        /// </summary>
        public string GetDefaultCurrency()
        {
            foreach (var item in CurrencyList)
            {
                if (item.IsDefault)
                {

                    return item.Name;
                }
            }
            return "";
        }

        public int quoteNumberConf { get; set; }

        public string quoteProffix { get; set; }
        public string imagePath { get; set; }
        public string footerText { get; set; }
        public string saleTaxNumber { get; set; }
        public string disclaimerText { get; set; }

        public int colorName { get; set; }
        public int FontColor { get; set; }
        public string titleFont { get; set; }
        public string BrandFont { get; set; }
        public string tableFont { get; set; }
        public float titlefontSize { get; set; }
        public float tablefontSize { get; set; }
        public bool showgridLine { get; set; }
        public bool hasExchange { get; set; }
        public DateTime validto { get; set; }
        public string emailcontant { get; set; }
        /// <summary>
        /// Suffix is the only string the constructor leaves unset, so it is null on a new object,
        /// unlike the others, which start as empty strings.
        /// </summary>
        public string Suffix { get; set; }
        public List<CurrencyObject> CurrencyList { get; set; }
        public Dictionary<string, float> TaxTypes { get; set; }
        public List<ConfigurationItem.TemplateItem> TemplateList { get; set; }
        public class TemplateItem
        {
            public string quoteProffix { get; set; }
            public string Name { get; set; }
            public string imagePath { get; set; }
            public string footerText { get; set; }
            public string saleTaxNumber { get; set; }
            public string disclaimerText { get; set; }

            public int colorName { get; set; }
            public int FontColor { get; set; }
            public string titleFont { get; set; }
            public string BrandFont { get; set; }
            public string tableFont { get; set; }
            public bool showgridLine { get; set; }
            public bool hasExchange { get; set; }
            public DateTime validto { get; set; }
            public float titlefontSize { get; set; }
            public float tablefontSize { get; set; }
            public string emailcontant { get; set; }
            public string Suffix { get; set; }

            /// <summary>
            /// Sets nothing, so a new template has null strings, zero sizes and colors, false flags
            /// and DateTime.MinValue for validto.
            /// </summary>
            public TemplateItem()
            {
            }

            /// <summary>
            /// Anything that shows a template through ToString displays its Name, or null when no
            /// Name is set.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
