/*
 * Mask sizes whose value spells the dimensions, e.g. Size3x1 is 31.
 */
namespace NORVOLOR.Ipp
{
    public enum IppiMaskSize
    {
        Unknown = 0,
        Size1x3 = 13,
        Size1x5 = 15,
        Size3x1 = 31,
        Size3x3 = 33,
        Size5x1 = 51,
        Size5x5 = 55,
    }
}
