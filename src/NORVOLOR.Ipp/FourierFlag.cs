/*
 * Normalization choices for Fourier transforms, each a separate power-of-two value.
 */
namespace NORVOLOR.Ipp
{
    public enum FourierFlag
    {
        Unknown = 0,
        DivFwdByN = 1,
        DivInvByN = 2,
        DivBySqrtN = 4,
        NoDivByAny = 8,
    }
}
