using System.IO;

namespace ContextProvider
{
    /// <summary>
    /// Holds the quote template the add-in ships (QuoteTemplate.html, an embedded resource): the tables
    /// FormQuoting.ExportQuotePdf fills by row and cell.
    /// </summary>
    public static class StateHolder
    {
        public static byte[] GetValue()
        {
            using (Stream stream = typeof(StateHolder).Assembly.GetManifestResourceStream("ContextProvider.QuoteTemplate.html"))
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
