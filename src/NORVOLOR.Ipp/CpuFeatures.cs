/*
 * Flag set describing processor instruction-set support. IppUtils.GetCpuFeatures casts the native
 * 64-bit feature mask straight to this type, and Init passes the same value back to the native
 * library, so each member's bit position must match that mask.
 */
namespace NORVOLOR.Ipp
{
    using System;

    /// <summary>
    /// Members combine with bitwise OR, e.g. SSE | SSE2 is 0b110 = 6.
    /// </summary>
    [Flags]
    public enum CpuFeatures : ulong
    {
        None        = 0ul,
        MMX         = 1ul << 0,
        SSE         = 1ul << 1,
        SSE2        = 1ul << 2,
        SSE3        = 1ul << 3,
        SSSE3       = 1ul << 4,
        MOVBE       = 1ul << 5,
        SSE41       = 1ul << 6,
        SSE42       = 1ul << 7,
        AVX         = 1ul << 8,
        AVX_ENABLEDBYOS   = 1ul << 9,
        AES         = 1ul << 10,
        CLMUL       = 1ul << 11,
        ABR         = 1ul << 12,
        RDRAND      = 1ul << 13,
        F16C        = 1ul << 14,
        AVX2        = 1ul << 15,
        ADCOX       = 1ul << 16,
        RDSEED      = 1ul << 17,
        PREFETCHW   = 1ul << 18,
        SHA         = 1ul << 19,
        AVX512F     = 1ul << 20,
        AVX512CD    = 1ul << 21,
        AVX512ER    = 1ul << 22,
        AVX512PF    = 1ul << 23,
        AVX512BW    = 1ul << 24,
        AVX512DQ    = 1ul << 25,
        AVX512VL    = 1ul << 26,
        AVX512VBMI  = 1ul << 27,
        MPX         = 1ul << 28,
        AVX512_4FMADDPS   = 1ul << 29,
        AVX512_4VNNIW   = 1ul << 30,
        KNC         = 1ul << 31,
        AVX512IFMA  = 1ul << 32,
        NOCHECK     = 1ul << 63,
        GETINFO_A   = 7020942968495564135ul,
        AVX512_ENABLEDBYOS = 1ul << 33,
        AVX512VPOPCNTDQ = 1ul << 34,
        AVX512_BITALG   = 1ul << 35,
    }
}
