using System.IO;

namespace CYLERIA.Utils
{
    public static class Utils
    {
        /// <summary>The file name joined to its folder.</summary>
        public static object CleanPaths(object folder, object fileName)
        {
            return Path.Combine((string)folder, (string)fileName);
        }
    }
}
