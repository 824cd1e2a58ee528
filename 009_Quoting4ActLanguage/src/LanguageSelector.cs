/*
 * Picks a display culture once, from the keyboard layout of the foreground window's thread, and
 * serves localized strings through it. GetInstance lazily builds the single LanguageSelector,
 * whose constructor sets the shared static ResourceManager and culture and sets one of the two
 * flags; GetString then reads from those statics.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Quoting4ActLanguage
{
    public class LanguageSelector
    {
        static private LanguageSelector instance;

        static private CultureInfo culture;

        static private ResourceManager resourceManager;

        public bool IsEnglish { get; private set; }

        public bool IsFrench { get; private set; }

        [DllImport ("user32.dll")]
        static private extern IntPtr GetForegroundWindow ();

        [DllImport ("user32.dll")]
        static private extern uint GetWindowThreadProcessId (IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport ("user32.dll")]
        static private extern IntPtr GetKeyboardLayout (uint idThread);

        /// <summary>
        /// The constructor runs on the first call only; later calls return the same object.
        /// </summary>
        static public LanguageSelector GetInstance ()
        {
            if ((System.Object)instance == null)
            {
                instance = new LanguageSelector ();
            }

            return instance;
        }

        private CultureInfo GetKeyboardCulture ()
        {
            try {
                uint threadId;
                int nLayout;

                IntPtr pWnd = GetForegroundWindow ();

                threadId = GetWindowThreadProcessId (pWnd, IntPtr.Zero);

                IntPtr hKL = GetKeyboardLayout (threadId);

                // Only the low 16 bits of the layout handle hold the language identifier that
                // CultureInfo(int) accepts.
                nLayout = hKL.ToInt32 () & 0xFFFF;

                return new CultureInfo (nLayout);
            }
            catch
            {
                // If a native call fails or the identifier is not a known culture, a fixed culture
                // identifier is used instead.
                return new CultureInfo (0x0409);

            }

        }

        private LanguageSelector ()
        {
            resourceManager = new ResourceManager ("IyBdRVjOVosyqJDU9f.WOBT8MXduaiw6odvld", Assembly.GetExecutingAssembly ());
            // The invariant culture is the default, and it stays in use when the keyboard prefix
            // does not match.
            culture = new CultureInfo ("");

            string strCultureName = GetKeyboardCulture ().Name;
            // Lowercasing makes the prefix test on the culture name case-insensitive.
            var isAlternateLanguage = strCultureName.ToLower ().StartsWith ((string)ValueConverter.StringTable.GetString (0));

            // Exactly one of IsEnglish and IsFrench ends up true.
            if (!isAlternateLanguage)
            {
                IsEnglish = true;
                return;
            }

            culture = CultureInfo.CreateSpecificCulture ((string)ValueConverter.StringTable.GetString (8));
            IsFrench = true;
        }

        public string GetString (string Name)
        {
            string strReturnValue;

            try {
                // If the lookup for the chosen culture throws, it is retried with the invariant
                // culture, and an empty string is returned if that also throws.
                strReturnValue = resourceManager.GetString (Name, culture);
            }
            catch
            {
                try {
                    strReturnValue = resourceManager.GetString (Name, new CultureInfo (""));
                }
                catch { 
                    strReturnValue = "";
                }

                return strReturnValue;
            }

            return strReturnValue;
        }
	}
}
