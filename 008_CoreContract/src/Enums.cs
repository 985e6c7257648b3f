/*
 * Two enums: a three-way comparison operator and a database kind.
 */
namespace Core.Contract
{
    public enum CompareToOperation
    {
        EqualTo,
        LessThan,
        GreaterThan
    }

    public enum DataBaseType
    {
        SQLExpress,
        LocalDB,
        Custom
    }
}
