// Stand-in for the Act! SDK (Act.Framework.Lookups): the operators of lookup criteria.
// Enums cannot be split across files, so the members the callers use are all here.
namespace Act.Framework.Lookups
{
    public enum OperatorEnum
    {
        EqualTo,
        Contains,
        IsNotEmpty,
    }

    public enum LogicalOperator
    {
        None,
        And,
        Or,
        End,
    }
}
