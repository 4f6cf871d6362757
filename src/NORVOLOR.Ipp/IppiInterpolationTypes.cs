namespace NORVOLOR.Ipp
{
    using System;

    // http://software.intel.com/sites/products/documentation/hpc/ipp/ipps/ipps_ch10/ch10_IPP_interpolation.html#ch10_03_tbl_01
    [Flags]
    public enum IppiInterpolationTypes
    {
        /// <summary>
        /// Nearest neighbor filtering.
        /// </summary>
        None = 0,

        /// <summary>
        /// Nearest neighbor filtering.
        /// http://en.wikipedia.org/wiki/Image_scaling#Nearest-neighbor_interpolation
        /// </summary>
        NearestNeighbor = 1 << 0,

        /// <summary>
        /// Linear interpolation.
        /// </summary>
        Linear          = 1 << 1,

        /// <summary>
        /// Cubic convolution.
        /// </summary>
        Cubic           = 1 << 2,

        /// <summary>
        /// Two-parameter cubic filter (B=1, C=0).
        /// </summary>
        CubicC2P_BSpline = (1 << 0 | 1 << 2),

        /// <summary>
        /// Two-parameter cubic filter (B=0, C=1/2).
        /// </summary>
        CubicC2P_CatmullRom = (1 << 1 | 1 << 2),

        /// <summary>
        /// Two-parameter cubic filter (B=1/2, C=3/10).
        /// </summary>
        CubicC2P_B05C03 = (1 << 0 | 1 << 1 | 1 << 2),

        /// <summary>
        /// Super sampling.
        /// </summary>
        SuperSampling = (1 << 3),

        /// <summary>
        /// Lanczos method.
        /// </summary>
        Lanczos           = (1 << 4),

        /// <summary>
        /// Specifies the lower resolution mode of operation:
        /// </summary>
        Antialiasing  = (1 << 29),

        /// <summary>
        /// These high bits and Antialiasing sit far above the method bits 0–4, so they can be OR-ed
        /// on. Combinations such as CubicC2P_B05C03 (7) also carry the NearestNeighbor, Linear and
        /// Cubic bits, so test those with equality, not HasFlag.
        /// </summary>
        SubPixelEdge  = (1 << 30),      // For internal use only
        /// <summary>
        /// 1u &lt;&lt; 31 is 2147483648, beyond int.MaxValue. The unchecked cast wraps it to
        /// int.MinValue, the sign bit.
        /// </summary>
        SmoothEdge    = unchecked((int)(1u << 31)),     // For internal use only
    }
}
