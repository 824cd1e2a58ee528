// Stand-in for the Act! SDK (Act.Framework.MutableEntities): which name of a field an entity's
// Fields[name, FieldNameType] indexer matches.
namespace Act.Framework.MutableEntities
{
    public enum FieldNameType
    {
        /// <summary>The caption the user sees.</summary>
        Display,
        /// <summary>The column name in the table.</summary>
        Database,
        /// <summary>The field's alias (its display name when it has none).</summary>
        Alias,
        /// <summary>The qualified real name (TBL_TABLE.COLUMN).</summary>
        InternalName,
        Column,
        ActKey,
        Label,
    }
}
