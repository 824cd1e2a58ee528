using System.IO;
using System.Runtime.CompilerServices;

namespace QSales.Lic.Properties
{
    /// <summary>
    /// The licence resources that QLicenseManager hands to the licence check.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Name of the embedded licence file of the product (QSalesForAct).
        /// </summary>
        private const string LicenseFileResource = "QSales.Lic.Properties.QSalesForAct.lic";

        /// <summary>
        /// Returns the bytes of the embedded licence file; the repository holds no licence file, so
        /// none is embedded and the bytes are empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceBytes()
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(LicenseFileResource))
            {
                if (stream == null)
                {
                    return new byte[0];
                }
                MemoryStream memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
