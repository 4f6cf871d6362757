/*
 * Hint choosing between speed and accuracy, or neither, for native routines.
 */
namespace NORVOLOR.Ipp
{
    public enum IppHintAlgorithm
    {
        None = 0,
        Fast = 1,
        Accurate = 2,
    }
}
