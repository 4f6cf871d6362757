using System;

using NORVOLOR.Ipp.Native;

namespace NORVOLOR.Ipp
{
    /// <summary>
    /// Wrappers over the native AC4R conversions. Pixels are four interleaved channels, and the
    /// fourth is carried as alpha rather than converted.
    /// </summary>
    public static class ColorConversion
    {
        /// <summary>
        /// Runs IppUtils.Init before any member of this class is used, so no conversion reaches the
        /// native library before setup.
        /// </summary>
        static ColorConversion()
        {
            IppUtils.Init();
        }

        #region HLStoRGB; color model

        /// <summary>
		/// Converts colors from HLS to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void HLSToRGB_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            // Steps are in bytes: a 16-bit image 100 pixels wide needs a step of at least 100 * 4
            // * 2 = 800. The status is not returned; IppUtils.VerifyIppStatus is the only place a
            // failure is reported.
            IppStatus result = UnsafeNativeMethods.ippiHLSToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        /// <summary>
		/// Converts colors from HLS to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void HLSToRGB_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize)
        {
            // With one byte per channel, a row of 100 pixels needs a step of at least 400 bytes.
            IppStatus result = UnsafeNativeMethods.ippiHLSToRGB_8u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region HSVtoRGB; color model

        /// <summary>
		/// Converts colors from HSV to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void HSVToRGB_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiHSVToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region LUVtoRGB; color model

        /// <summary>
		/// Converts colors from LUV to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void LUVToRGB_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiLUVToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region RGBtoHLS; color model

        /// <summary>
		/// Converts colors from RGB to HLS color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToHLS_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            // Source and destination share roiSize, so each buffer must hold roiSize.height rows
            // at its own step.
            IppStatus result = UnsafeNativeMethods.ippiRGBToHLS_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        /// <summary>
		/// Converts colors from RGB to HLS color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToHLS_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiRGBToHLS_8u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region RGBtoHSV; color model

        /// <summary>
		/// Converts colors from RGB to HSV color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToHSV_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiRGBToHSV_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region RGBtoLUV; color model

        /// <summary>
		/// Converts colors from RGB to LUV color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToLUV_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiRGBToLUV_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region RGBtoXYZ; color model

        /// <summary>
		/// Converts colors from RGB to XYZ color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToXYZ_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiRGBToXYZ_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region RGBtoYCC; color model

        /// <summary>
		/// Converts colors from RGB to YCbCr color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void RGBToYCC_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiRGBToYCC_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region XYZtoRGB; color model

        /// <summary>
		/// Converts colors from XYZ to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void XYZToRGB_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiXYZToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region YCCtoRGB; color model

        /// <summary>
		/// Converts colors from YCbCr to RGB color model for 4-channel images with alpha channel.
		/// </summary>
        public static unsafe void YCCToRGB_AC4R(UInt16* pSrc, int srcStep, UInt16* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus result = UnsafeNativeMethods.ippiYCCToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion
    }
}
