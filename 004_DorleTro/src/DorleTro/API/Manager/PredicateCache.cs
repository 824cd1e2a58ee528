using Act.Framework.MutableEntities;
using DorleTro.Shared.Items;

namespace DorleTro.API.Manager
{
    /// <summary>
    /// The small helpers the ActHelper lambdas call, and the numbered look-ups. The product's texts are
    /// hidden and not shipped, so a look-up gives back its id's marker.
    /// </summary>
    internal static class PredicateCache
    {
        internal static string ResolveString(int id) => "S" + id;

        internal static bool AreStringsEqual(string a, string b) => a == b;
        internal static string LowerCaseText(string text) => text?.ToLower();
        internal static string GetDisplayName(MutableEntityFieldDescriptor descriptor) => descriptor.DisplayName;
        internal static int GetIndex(TransactionItem item) => item.Index;
    }
}
