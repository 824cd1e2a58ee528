using System;

namespace CYLERIA.Utils
{
    public static class UITools
    {
        /// <summary>The folder the add-in runs from.</summary>
        public static string GetApplicationDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
