/*
 * Rounding modes, plus HintAccurate at 0x10, a bit above the modes' values.
 */
namespace NORVOLOR.Ipp
{
    public enum IppRoundMode
    {
        Zero = 0,
        Near,
        Financial,
        HintAccurate = 0x10
    }
}
