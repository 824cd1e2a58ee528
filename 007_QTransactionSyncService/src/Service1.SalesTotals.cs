/*
 * Computes a summed discount for one custom sub-entity record by walking several parallel
 * multi-line kit fields. CustomEntityFieldName turns a display name into the field's internal name
 * through the shared `descriptor` and `actFramework` members, and SalesTotalMod calls it for every
 * field it reads. SalesTotalMod also depends on the SalesTotalSearch and SalesTotalIndex members
 * and removes one line from each kit string per pass, so lines at the same position belong
 * together. Exceptions are swallowed throughout, so callers get null or a partial total instead of
 * an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using Act.Framework.CustomEntities;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Finds the internal field name whose display name matches the argument among the
        /// sub-entity fields of `descriptor`, and returns null if none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CustomEntityFieldName(string DisplayName)
        {
            // Any failure while getting the manager or the field descriptors is swallowed, so the
            // caller sees null just as it does when no field matches.
            try
            {

                CustomEntityDescriptor ED = descriptor;
                CustomSubEntityManager<CustomSubEntity> CELM = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(ED);
                CustomEntityFieldDescriptor[] FLD = CELM.GetCustomEntityFieldDescriptors();

                for (var FDs = 0; FDs < FLD.Length; FDs++)
                {

                    // Both sides are lowercased, so "part number" matches "Part Number"; if two
                    // fields share a display name, the first one in the array wins.
                    if (FLD[FDs].DisplayName.ToLower() == DisplayName.ToLower())
                    {
                        return FLD[FDs].Name.ToString();

                    }

                }


            }
            catch
            {

            }

            return null;
        }




        /// <summary>
        /// Adds up the sales-discount lines whose kit part number contains SalesTotalSearch within
        /// its first SalesTotalIndex characters, and negates the sum when the "Validate PN" field
        /// reads "QT_SYNC".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SalesTotalMod(CustomSubEntity CEL)
        {
            double discount = 0;


            // With no search text set, nothing can match, so the method returns 0 before reading
            // any field.
            if (SalesTotalSearch == "")
            {
                discount = 0;
                return discount;
            }

            // pna is declared outside the try so the sign test at the end can still read it; if
            // reading "Part Number" throws first, pna stays "" and the total is not negated.
            string pna = "";

            try
            {

                // These three reads have no try of their own, so a failure here jumps to the outer
                // catch and the method returns 0.
                string pn = CEL.Fields[CustomEntityFieldName("Part Number"), true].ToString();
                pna = CEL.Fields[CustomEntityFieldName("Validate PN"), true].ToString();

                string qt = CEL.Fields[CustomEntityFieldName("Qty Ordered"), true].ToString();

                string kitline = "";

                // Each kit and price field is optional; a failed read leaves its string empty, and
                // the loop then works with "" for that field.
                try
                {
                    kitline = CEL.Fields[CustomEntityFieldName("CA_I_KitLine"), true].ToString();
                }
                catch
                {

                }

                string kitpn = "";

                try
                {
                    kitpn = CEL.Fields[CustomEntityFieldName("CA_I_KitPN"), true].ToString();
                }
                catch
                {

                }

                string kitregprice = "";

                try
                {
                    kitregprice = CEL.Fields[CustomEntityFieldName("CA_I_KitRegPrice"), true].ToString();
                }
                catch
                {

                }

                string kitsalesdis = "";

                try
                {
                    kitsalesdis = CEL.Fields[CustomEntityFieldName("CA_I_KitSalesDis"), true].ToString();
                }
                catch
                {

                }

                string kitsalesdetail = "";

                try
                {
                    kitsalesdetail = CEL.Fields[CustomEntityFieldName("CA_I_KitSalesDetail"), true].ToString();
                }
                catch
                {

                }

                string SPILB = "";
                string SPBP = "";
                string SPBP2 = "";
                string SPBP3 = "";
                string SPBP4 = "";

                try
                {
                    SPILB = CEL.Fields[CustomEntityFieldName("Line Breaker"), true].ToString();
                }
                catch
                {

                }

                try
                {
                    SPBP = CEL.Fields[CustomEntityFieldName("Buy Price 1"), true].ToString();
                }
                catch
                {

                }

                try
                {
                    SPBP2 = CEL.Fields[CustomEntityFieldName("Buy Price 2"), true].ToString();
                }
                catch
                {

                }

                try
                {
                    SPBP3 = CEL.Fields[CustomEntityFieldName("Buy Price 3"), true].ToString();
                }
                catch
                {

                }

                try
                {
                    SPBP4 = CEL.Fields[CustomEntityFieldName("Buy Price 4"), true].ToString();
                }
                catch
                {

                }

                // The number of passes equals the number of '\n' characters in the kit-line field,
                // so "A\r\nB\r\n" gives 2 passes, while an empty or unreadable field gives 0
                // passes and a result of 0.
                int count = 0;
                for (var s = 0; s <= kitline.Length - 1; s++)
                {
                    if (kitline[s] == '\n')
                        count += 1;
                }

                string kpn = "";
                string kqt = "";
                string kpl = "";
                string kl = "";
                string krp = "";
                string kdl2 = "";
                string kdp = "";
                string kdl1 = "";
                string kpc = "";
                string kdp2 = "";
                string kdp3 = "";
                string kdp4 = "";

                for (int x = 0; x < count; x++)
                {

                    // MatchPN is reset on every pass, so a match counts only for the discount line
                    // at the same position.
                    bool MatchPN = false;

                    kpn = pn;
                    kqt = qt;

                    try
                    {
                        // Each block takes the text before the first "\r\n" and keeps the rest for
                        // the next pass; when no "\r\n" is left, IndexOf returns -1, Substring
                        // throws, and the catch uses the whole remainder as the final segment.
                        string sttt = kitline;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kl = sttt.Substring(0, itl);
                        kitline = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kl = kitline;
                    }

                    try
                    {
                        string sttt = kitpn;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kpl = sttt.Substring(0, itl);
                        kitpn = sttt.Substring(itl + 2, sttt.Length - itl - 2);

                        try
                        {
                            // If the part-number line is shorter than SalesTotalIndex, Substring
                            // throws and the line counts as no match. For example, kpl "ABC-1"
                            // with index 3 and search "AB" gives "ABC", which contains "AB", so it
                            // matches.
                            bool HITPN = kpl.Substring(0, SalesTotalIndex).Contains(SalesTotalSearch);

                            if (HITPN)
                                MatchPN = true;
                        }
                        catch
                        {

                        }

                    }
                    catch
                    {
                        // This branch takes the remainder without the prefix test, so MatchPN
                        // stays false for that segment.
                        kpl = kitpn;
                    }

                    try
                    {
                        string sttt = kitregprice;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        krp = sttt.Substring(0, itl);
                        kitregprice = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        krp = kitregprice;
                    }

                    try
                    {
                        string sttt = kitsalesdetail;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdl2 = sttt.Substring(0, itl);
                        kitsalesdetail = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kdl2 = kitsalesdetail;
                    }

                    try
                    {
                        string sttt = kitsalesdis;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdp = sttt.Substring(0, itl);
                        kitsalesdis = sttt.Substring(itl + 2, sttt.Length - itl - 2);

                        double kdv;
                        // For example, kit part lines "ABC-1" then "XYZ-2" with discount lines "5"
                        // then "2.5" and search "AB" at index 3 give 5. A discount line that is
                        // not a number is skipped on this path.
                        if (MatchPN && double.TryParse(kdp, out kdv))
                            discount = discount + kdv;

                    }
                    catch
                    {
                        kdp = kitsalesdis;
                        if (MatchPN)
                            discount = discount + Convert.ToDouble(kdp);
                    }

                    try
                    {
                        // The remaining blocks advance the line-breaker and buy-price fields at
                        // the same pace as the others, so each field's lines stay matched to the
                        // kit line of the same position.
                        string sttt = SPILB;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdl1 = sttt.Substring(0, itl);
                        SPILB = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kdl1 = SPILB;
                    }

                    try
                    {
                        string sttt = SPBP;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kpc = sttt.Substring(0, itl);
                        SPBP = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kpc = SPBP;
                    }

                    try
                    {
                        string sttt = SPBP2;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdp2 = sttt.Substring(0, itl);
                        SPBP2 = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kdp2 = SPBP2;
                    }

                    try
                    {
                        string sttt = SPBP3;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdp3 = sttt.Substring(0, itl);
                        SPBP3 = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kdp3 = SPBP3;
                    }


                    try
                    {
                        string sttt = SPBP4;
                        int itl = sttt.IndexOf("\r\n", StringComparison.Ordinal);
                        kdp4 = sttt.Substring(0, itl);
                        SPBP4 = sttt.Substring(itl + 2, sttt.Length - itl - 2);
                    }
                    catch
                    {
                        kdp4 = SPBP4;
                    }

                }


            }
            catch
            {

            }

            // The sign test comes after the outer catch, so a partial total left by an exception
            // is still negated when pna is "QT_SYNC".
            if (pna == "QT_SYNC")
                return -discount;

            return discount;


        }
    }
}
