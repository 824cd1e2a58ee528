/*
 * Two enums with implicit values starting at zero, so Invoice is 0, Estimate 1 and Payment 2.
 */
namespace QBImportTable
{
	public enum FormType
	{
		Invoice,
		Estimate,
		Payment,
	}

	public enum TabType
	{
		Detail,
		List,
	}
}
