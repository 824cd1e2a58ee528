/*
 * Sealed type deriving from the Act framework's custom sub-entity base, adding no members of its
 * own.
 */
using Act.Framework.CustomEntities;

namespace QBImportTable
{
	public sealed class Policy : CustomSubEntity
	{
	}
}
