using System;

namespace ValueConverter
{
    // String table of LanguageSelector: the id is the byte offset of the text in the table.
    internal static class bdK7Z0nfYNt5RxiClA
    {
        internal static object IVprvxxXa4 (int id)
        {
            switch (id)
            {
                case 0: return "fr";
                case 8: return "fr-CA";
                default: throw new ArgumentOutOfRangeException (nameof (id));
            }
        }
    }
}
