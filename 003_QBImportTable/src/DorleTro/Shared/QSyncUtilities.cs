using Newtonsoft.Json;

namespace DorleTro.Shared
{
    /// <summary>
    /// Copies an object through its JSON form, so the copy shares nothing with the original.
    /// </summary>
    internal static class QSyncUtilities
    {
        public static object CloneObject(object source)
        {
            if (source == null)
                return null;
            return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source), source.GetType());
        }
    }
}
