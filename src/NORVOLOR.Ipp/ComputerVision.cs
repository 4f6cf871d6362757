using System;

using NORVOLOR.Ipp.Native;

namespace NORVOLOR.Ipp
{
    /// <summary>
    /// Wrappers over native statistics and distance-transform calls. The status of each call goes
    /// to IppUtils.VerifyIppStatus rather than back to the caller.
    /// </summary>
    public static class ComputerVision
    {
        static ComputerVision()
        {
            IppUtils.Init();
        }

        #region Mean_StdDev

        /// <summary>
		/// Computes mean and standard deviation for 1-channel 8-bit unsigned or 16-bit unsigned, or 32-bit float images.
		/// </summary>
        public static unsafe void Mean_StdDev_C1R(byte* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            // pMean and pStdDev each receive one double and must point to writable storage.
            IppStatus result = UnsafeNativeMethods.ippiMean_StdDev_8u_C1R(pSrc, srcStep, roiSize, pMean, pStdDev);
            IppUtils.VerifyIppStatus(result);
        }

        /// <summary>
		/// Computes mean and standard deviation for 1-channel 8-bit unsigned or 16-bit unsigned, or 32-bit float images.
		/// </summary>
        public static unsafe void Mean_StdDev_C1R(UInt16* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            IppStatus result = UnsafeNativeMethods.ippiMean_StdDev_16u_C1R(pSrc, srcStep, roiSize, pMean, pStdDev);
            IppUtils.VerifyIppStatus(result);
        }

        /// <summary>
		/// Computes mean and standard deviation for 1-channel 8-bit unsigned or 16-bit unsigned, or 32-bit float images.
		/// </summary>
        public static unsafe void Mean_StdDev_C1R(float* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            IppStatus result = UnsafeNativeMethods.ippiMean_StdDev_32f_C1R(pSrc, srcStep, roiSize, pMean, pStdDev);
            IppUtils.VerifyIppStatus(result);
        }

        #endregion

        #region True Distance Transform

        /// <summary>
        /// Computes the true distance transform for 8-bit unsigned images.
        /// </summary>
        /// <param name="pSrc">Pointer to a one-channel source image.</param>
        /// <param name="srcStep">Distance in bytes between two successive lines of the input image buffer.</param>
        /// <param name="pDest">Pointer to the destination image.</param>
        /// <param name="dstStep">Distance in bytes between two successive lines of the output image buffer.</param>
        /// <param name="roiSize">The size of the image data in pixels.</param>
        /// <param name="pBuffer">Temporary buffer of size specified by the TrueDistanceTransformGetBufferSize_8u32f_C1R method.</param>
        public static unsafe void TrueDistanceTransform_C1R(byte* pSrc, int srcStep, float* pDest, int dstStep, 
            IppiSize roiSize, byte* pBuffer)
        {
            // pBuffer must be at least the size from TrueDistanceTransformGetBufferSize_8u32f_C1R
            // for the same roiSize. The destination holds floats, so a 640-pixel row needs a
            // dstStep of at least 2560 bytes.
            IppStatus result = UnsafeNativeMethods.ippiTrueDistanceTransform_8u32f_C1R(pSrc, srcStep, 
                pDest, dstStep, roiSize, pBuffer);
            IppUtils.VerifyIppStatus(result);
        }

        /// <summary>
        /// Gets the size of the buffer required for computing a true distance transform.
        /// </summary>
        /// <param name="roiSize">Size of the image data in pixels.</param>
        /// <param name="pBufferSize">Pointer to the computed size (in bytes) of the valid buffer.</param>
        public static unsafe void TrueDistanceTransformGetBufferSize_8u32f_C1R(IppiSize roiSize, int* pBufferSize)
        {
            // The reported size depends only on roiSize, so one buffer can serve repeated calls
            // with the same ROI.
            IppStatus result = UnsafeNativeMethods.ippiTrueDistanceTransformGetBufferSize_8u32f_C1R(roiSize,
                pBufferSize);
            IppUtils.VerifyIppStatus(result);
        }
        #endregion
    }
}
