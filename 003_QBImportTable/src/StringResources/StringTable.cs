using System.Collections.Generic;

namespace StringResources
{
    /// <summary>
    /// The plug-in's string table. The code reads its texts by number (the ids are byte offsets of
    /// the texts in the original table); every look-up of the plug-in, under whatever name its class
    /// calls it, leads here. The texts (StringTable.Texts.cs) are worked out from where the code uses
    /// each id.
    /// </summary>
    internal static partial class StringTable
    {
        public static string xV2yhi8OWS(int id)
        {
            string text;
            if (Texts.TryGetValue(id, out text))
                return text;
            throw new KeyNotFoundException("String " + id + " is not in the plug-in's string table.");
        }

        public static string GetString(int id)
        {
            return xV2yhi8OWS(id);
        }

        public static string GetLookupString(int id)
        {
            return xV2yhi8OWS(id);
        }

        public static string Decode(int id)
        {
            return xV2yhi8OWS(id);
        }
    }
}
