/*
 * Declares Policy as a sealed, memberless subclass of CustomSubEntity.
 */
using Act.Framework.CustomEntities;

namespace QBImportTable
{
    public sealed class Policy : CustomSubEntity
    {
    }
}
