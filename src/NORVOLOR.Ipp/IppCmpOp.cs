/*
 * Comparison operators, numbered 0 to 4 from less-than to greater-than.
 */
namespace NORVOLOR.Ipp
{
    public enum IppCmpOp
    {
        LessThan = 0,
        LessThanOrEqual = 1,
        Equal = 2,
        GreaterThanOrEqual = 3,
        GreaterThan = 4,
    }
}
