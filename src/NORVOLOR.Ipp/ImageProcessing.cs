/*
 * Exposes thin static managed entry points over Intel IPP image routines for arithmetic, type
 * conversion, copying, border padding, histograms, lookup tables, statistics, resizing,
 * thresholds, filters, Fourier transforms, convolution, correlation and bitwise logic. Most
 * wrappers pass raw pixel pointers, byte row steps and a region size straight to a matching
 * UnsafeNativeMethods entry point. They then hand the returned IppStatus to
 * IppUtils.VerifyIppStatus before returning, so no status value reaches the caller. The resize and
 * filter wrappers reject a None or Unknown enum member before any native call is made. Buffer-size
 * queries return a byte count that the caller allocates and passes back as pBuffer, while the
 * Fourier wrappers hold a reference on a SafeHandle spec for the length of the native call.
 */
using JetBrains.Annotations;
using NORVOLOR.Ipp.Native;
using NORVOLOR.Ipp.Primitives;

namespace NORVOLOR.Ipp
{
    /// <summary>
    /// Performance-critical image processing functions.
    /// For more advanced functions look at the Intel Performance Primitives (IPP) library.
    /// </summary>
    public static class ImageProcessing
    {
        #region Constructor

        /// <summary>
        /// The CLR runs this type initializer once, before the first use of any member of the
        /// class, so IppUtils.Init has completed before any wrapper below reaches native code. If
        /// Init throws, later calls into the class fail with a TypeInitializationException.
        /// </summary>
        static ImageProcessing()
        {
            IppUtils.Init();
        }

        #endregion Constructor

        #region Arithmetic operations

        /// <summary>
        /// Adds the constant to every pixel of a one-channel 16-bit region in place, walking rows
        /// srcDstStep bytes apart. The native Sfs routine divides each sum by 2 to the power
        /// scaleFactor and saturates it to 0..65535. For example, 60000 + 10000 gives 65535 at
        /// scaleFactor 0 and 35000 at scaleFactor 1.
        /// </summary>
        public static unsafe void AddC_C1R(ushort value,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAddC_16u_C1IRSfs(value, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Adds pSrc into pSrcDst pixel by pixel and keeps the result in pSrcDst. Both regions
        /// share roiSize, but each pointer keeps its own byte step. Scaling and saturation follow
        /// scaleFactor as in AddC_C1R, so 40000 + 40000 gives 65535 at factor 0 and 40000 at factor
        /// 1.
        /// </summary>
        public static unsafe void Add_C1R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_C1IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Does the same scaled in-place addition on four-channel 16-bit pixels. The native AC4
        /// routine adds only the first three channels and leaves the fourth channel of pSrcDst as
        /// it was. Each pixel takes four ushorts, so the steps for a 100-pixel row must be at least
        /// 800 bytes.
        /// </summary>
        public static unsafe void Add_AC4R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_AC4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// This four-channel variant adds all four channels, including the fourth, with the same
        /// scale-factor and saturation rules as Add_C1R.
        /// </summary>
        public static unsafe void Add_C4R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_C4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Arithmetic operations

        #region Add noise

        /// <summary>
        /// Adds Gaussian noise with the given mean and standard deviation to a one-channel 16-bit
        /// region in place, and results are saturated to the ushort range. The seed is passed by
        /// pointer, so the native generator can advance it between calls. Starting again from the
        /// same seed value reproduces the same noise.
        /// </summary>
        public static unsafe void AddRandGauss_Direct_C1R(
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            ushort mean,
            ushort stdev,
            [NotNull] uint* pSeed)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAddRandGauss_16u_C1IR(pSrcDst, srcDstStep, roiSize, mean, stdev, pSeed);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// In this float overload the noisy values are stored as floats, so they are not clipped to
        /// an integer range. The seed behaves as in the ushort overload.
        /// </summary>
        public static unsafe void AddRandGauss_Direct_C1R(
            [NotNull] float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            float mean,
            float stdev,
            [NotNull] uint* pSeed)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAddRandGauss_32f_C1IR(pSrcDst, srcDstStep, roiSize, mean, stdev, pSeed);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Add noise

        #region Image conversion

        /// <summary>
        /// Expands a packed one-bit-per-pixel region into one byte per pixel, writing 0 for clear
        /// bits and 255 for set bits. srcBitOffset is the bit within the first source byte where
        /// the region starts, so a region that begins at pixel 13 of a row uses pSrc + 1 with
        /// offset 5. srcStep counts packed bytes, so a 100-pixel row needs at least 13 bytes.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] byte* pSrc,
            int srcStep,
            int srcBitOffset,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiConvert_1u8u_C1R(pSrc, srcStep, srcBitOffset, pDst, dstStep, roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Widens bytes to ushort without changing their values, so 200 stays 200. dstStep must
        /// allow two bytes per pixel.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_8u16u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Converts floats to bytes, rounding each value by roundMode and saturating it to 0..255.
        /// For example, -3.2 becomes 0 and 300.7 becomes 255, whatever the round mode.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] float* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppRoundMode roundMode)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Same float conversion into ushort, where results are saturated to 0..65535 after
        /// rounding by roundMode.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] float* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize,
            IppRoundMode roundMode)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f16u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Same float conversion into signed 16-bit values, saturated to -32768..32767. For
        /// example, 40000.4 becomes 32767.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] float* pSrc,
            int srcStep,
            [NotNull] short* pDst,
            int dstStep,
            IppiSize roiSize,
            IppRoundMode roundMode)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f16s_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Narrows 16-bit values to bytes by saturation, not by scaling: 100 stays 100 and anything
        /// above 255 becomes 255. Scale_C1R is the wrapper that maps the whole 0..65535 range onto
        /// 0..255 instead.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Widens ushort to float exactly, since every value up to 65535 fits in a float's 24-bit
        /// significand. dstStep must allow four bytes per pixel.
        /// </summary>
        public static unsafe void Convert_C1R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Four-channel widening from bytes to ushort that converts all four channels. Source steps
        /// count 4 bytes per pixel and destination steps count 8 bytes per pixel.
        /// </summary>
        public static unsafe void Convert_C4R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_8u16u_C4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Four-channel narrowing from ushort to bytes that saturates each of the four channels at
        /// 255, as the one-channel overload does.
        /// </summary>
        public static unsafe void Convert_C4R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u8u_C4R(pSrc, srcStep, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Image conversion

        #region Copy

        /// <summary>
        /// Copies a one-channel byte region into one channel of an interleaved four-channel
        /// destination and leaves the other three channels untouched. The channel is chosen by
        /// pointing pDst at that channel's byte in the first destination pixel, for example pDst +
        /// 3 for the fourth channel. dstStep spans four bytes per pixel.
        /// </summary>
        public static unsafe void Copy_C1C4R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1C4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Copies roiSize.width bytes per row for roiSize.height rows. Source and destination each
        /// use their own step, so a region can be cut out of a wider image or pasted into one.
        /// </summary>
        public static unsafe void Copy_C1R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit copy. Width counts pixels, so each row moves width × 2 bytes, while both
        /// steps stay in bytes.
        /// </summary>
        public static unsafe void Copy_C1R([NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16s_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Unsigned 16-bit copy with the same pixel-versus-byte rules as the short overload.
        /// </summary>
        public static unsafe void Copy_C1R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float copy, moving four bytes per pixel. Both steps are in bytes, not in floats.
        /// </summary>
        public static unsafe void Copy_C1R([NotNull] float* pSrc, int srcStep, [NotNull] float* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32f_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Copies one channel of a four-channel image into the same channel of another four-channel
        /// image. Both pointers are offset to the chosen channel, for example + 1 for the second.
        /// The other three destination channels keep their values.
        /// </summary>
        public static unsafe void Copy_C4CR([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C4CR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit version of the single-channel copy. The channel offset is counted in ushort
        /// elements, so the second channel is pSrc + 1, which is two bytes further on.
        /// </summary>
        public static unsafe void Copy_C4CR([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C4CR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Copies the first three channels of each four-channel pixel and leaves the destination's
        /// fourth channel unchanged, so an alpha channel already in pDst survives the copy.
        /// </summary>
        public static unsafe void Copy_AC4R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_AC4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit version that copies the first three channels and preserves the destination's
        /// fourth channel. Steps count eight bytes per pixel.
        /// </summary>
        public static unsafe void Copy_AC4R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_AC4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Copies all four channels, so each row moves width × 4 bytes.
        /// </summary>
        public static unsafe void Copy_C4R([NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C4R(pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Copies a pixel only where the byte at the same position in pMask is non-zero.
        /// Destination pixels under a zero mask byte keep their old values. The mask covers roiSize
        /// with its own byte step.
        /// </summary>
        public static unsafe void Copy_C1MR(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1MR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pMask,
                maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit masked copy. The mask stays one byte per pixel, so its step differs from the
        /// image steps.
        /// </summary>
        public static unsafe void Copy_C1MR(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C1MR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pMask,
                maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit masked copy with the same one-byte-per-pixel mask.
        /// </summary>
        public static unsafe void Copy_C1MR(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16s_C1MR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pMask,
                maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 32-bit integer masked copy. Mask bytes select pixels exactly as in the byte overload.
        /// </summary>
        public static unsafe void Copy_C1MR(
            [NotNull] int* pSrc,
            int srcStep,
            [NotNull] int* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32s_C1MR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pMask,
                maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float masked copy. A non-zero mask byte copies the float and a zero mask byte leaves the
        /// destination float unchanged.
        /// </summary>
        public static unsafe void Copy_C1MR(
            [NotNull] float* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32f_C1MR(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pMask,
                maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Copy

        #region CopyReplicateBorder

        /// <summary>
        /// Copies the source region into the destination and fills the surrounding frame by
        /// repeating the nearest edge pixels. topBorderHeight rows go above and leftBorderWidth
        /// columns go to the left; whatever remains of dstRoiSize becomes the bottom and right
        /// borders. For example, a 10x8 source in a 14x12 destination with top 2 and left 1 gets 3
        /// replicated columns on the right and 2 rows at the bottom.
        /// </summary>
        public static unsafe void CopyReplicateBorder_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_16u_C1R(
                pSrc,
                srcStep,
                srcRoiSize,
                pDst,
                dstStep,
                dstRoiSize,
                topBorderHeight,
                leftBorderWidth);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit variant. dstRoiSize must be at least the source size plus the top and left
        /// borders in each dimension.
        /// </summary>
        public static unsafe void CopyReplicateBorder_C1R(
            [NotNull] short* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            [NotNull] short* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_16s_C1R(
                pSrc,
                srcStep,
                srcRoiSize,
                pDst,
                dstStep,
                dstRoiSize,
                topBorderHeight,
                leftBorderWidth);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float variant that pads by replicating edge pixels.
        /// </summary>
        public static unsafe void CopyReplicateBorder_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_32f_C1R(
                pSrc,
                srcStep,
                srcRoiSize,
                pDst,
                dstStep,
                dstRoiSize,
                topBorderHeight,
                leftBorderWidth);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Byte variant that pads by replicating edge pixels.
        /// </summary>
        public static unsafe void CopyReplicateBorder_C1R(
            [NotNull] byte* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_8u_C1R(
                pSrc,
                srcStep,
                srcRoiSize,
                pDst,
                dstStep,
                dstRoiSize,
                topBorderHeight,
                leftBorderWidth);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// In-place variant in which one buffer with one step holds both images. pSrc points at the
        /// first pixel of the source region, and the border is written into memory around it. The
        /// buffer must therefore already extend topBorderHeight rows above and leftBorderWidth
        /// columns to the left of pSrc, plus the right and bottom margins implied by dstRoiSize.
        /// </summary>
        public static unsafe void CopyReplicateBorder_C1IR(
            [NotNull] float* pSrc,
            int srcDstStep,
            IppiSize srcRoiSize,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_32f_C1IR(
                pSrc,
                srcDstStep,
                srcRoiSize,
                dstRoiSize,
                topBorderHeight,
                leftBorderWidth);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion CopyReplicateBorder

        #region Histograms

        /// <summary>
        /// Counts pixels into nLevels - 1 equal-width bins between lowerLevel and upperLevel, and
        /// writes the nLevels bin edges into pLevels. pHist needs nLevels - 1 ints and pLevels
        /// needs nLevels ints. For example, nLevels 5 with bounds 0 and 256 gives edges 0, 64, 128,
        /// 192 and 256, and a pixel of 70 is counted in the second bin.
        /// </summary>
        public static unsafe void HistogramEven_C1R(
            [NotNull] byte* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] int* pHist,
            [NotNull] int* pLevels,
            int nLevels,
            int lowerLevel,
            int upperLevel)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiHistogramEven_8u_C1R(
                pSrc,
                srcStep,
                roiSize,
                pHist,
                pLevels,
                nLevels,
                lowerLevel,
                upperLevel);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit histogram, where lowerLevel may be negative, for example -1024 to 1024
        /// with nLevels 9 for eight bins of width 256.
        /// </summary>
        public static unsafe void HistogramEven_C1R(
            [NotNull] short* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] int* pHist,
            [NotNull] int* pLevels,
            int nLevels,
            int lowerLevel,
            int upperLevel)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiHistogramEven_16s_C1R(
                pSrc,
                srcStep,
                roiSize,
                pHist,
                pLevels,
                nLevels,
                lowerLevel,
                upperLevel);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Unsigned 16-bit histogram with even bins. Pixels outside the lowerLevel..upperLevel
        /// range fall in no bin.
        /// </summary>
        public static unsafe void HistogramEven_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] int* pHist,
            [NotNull] int* pLevels,
            int nLevels,
            int lowerLevel,
            int upperLevel)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiHistogramEven_16u_C1R(
                pSrc,
                srcStep,
                roiSize,
                pHist,
                pLevels,
                nLevels,
                lowerLevel,
                upperLevel);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Per-channel histogram of the first three channels. ppHist and ppLevels each point to
        /// three arrays, and pLevelCounts, pLowerLevels and pUpperLevels hold one entry per
        /// channel. Each channel's arrays must be sized from its own level count, following the
        /// nLevels - 1 rule.
        /// </summary>
        public static unsafe void HistogramEven_AC4R(
            [NotNull] byte* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] int** ppHist,
            [NotNull] int** ppLevels,
            [NotNull] int* pLevelCounts,
            int* pLowerLevels,
            int* pUpperLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiHistogramEven_8u_AC4R(
                pSrc,
                srcStep,
                roiSize,
                ppHist,
                ppLevels,
                pLevelCounts,
                pLowerLevels,
                pUpperLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Uses bin edges supplied by the caller in pLevels: nLevels ascending floats, which need
        /// not be evenly spaced. pHist receives nLevels - 1 counts, where bin k covers values from
        /// pLevels[k] up to pLevels[k + 1].
        /// </summary>
        public static unsafe void HistogramRange_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] int* pHist,
            [NotNull] float* pLevels,
            int nLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiHistogramRange_32f_C1R(
                pSrc,
                srcStep,
                roiSize,
                pHist,
                pLevels,
                nLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion

        #region Left-shift operation

        /// <summary>
        /// Shifts every 16-bit pixel left by value bits in place. For example, 100 shifted by 4
        /// becomes 1600.
        /// </summary>
        public static unsafe void LShift_C1R(
            uint value,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiLShiftC_16u_C1IR(
                value,
                pSrcDst,
                srcDstStep,
                roiSize);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Left-shift operation

        #region Lookup tables / image point processing

        /// <summary>
        /// Maps each pixel in place through a piecewise-linear curve. pLevels holds nLevels
        /// ascending breakpoints and pValues holds the output at each breakpoint. For example,
        /// levels {0, 100, 200} with values {0, 50, 250} send pixel 150 to 150, halfway between 50
        /// and 250.
        /// </summary>
        public static unsafe void LUT_Linear_C1R(
            [NotNull] short* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            [NotNull] int* pValues,
            [NotNull] int* pLevels,
            int nLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiLUT_Linear_16s_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                pValues,
                pLevels,
                nLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Unsigned 16-bit version of the piecewise-linear mapping. The int level and value arrays
        /// let breakpoints span the full 0..65535 range.
        /// </summary>
        public static unsafe void LUT_Linear_C1R(
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            [NotNull] int* pValues,
            [NotNull] int* pLevels,
            int nLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiLUT_Linear_16u_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                pValues,
                pLevels,
                nLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float version, where both breakpoints and outputs are floats. Interpolated results are
        /// not rounded.
        /// </summary>
        public static unsafe void LUT_Linear_C1R(
            [NotNull] float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            [NotNull] float* pValues,
            [NotNull] float* pLevels,
            int nLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiLUT_Linear_32f_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                pValues,
                pLevels,
                nLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Byte version of the piecewise-linear mapping. Levels and values are given as ints.
        /// </summary>
        public static unsafe void LUT_Linear_C1R(
            [NotNull] byte* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            [NotNull] int* pValues,
            [NotNull] int* pLevels,
            int nLevels)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiLUT_Linear_8u_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                pValues,
                pLevels,
                nLevels);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Lookup tables / image point processing

        #region LUT-PALETTE Operation: 8-bit,16-bit for one and four channels

        /// <summary>
        /// Replaces each source byte with the table entry it indexes, producing 32-bit output
        /// pixels. pTable must hold 1 &lt;&lt; nBitSize entries, which is 256 when nBitSize is 8.
        /// </summary>
        public static unsafe void LUTPalette_C1R(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] uint* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] uint* pTable,
            int nBitSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_8u32u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pTable,
                nBitSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit palette lookup that writes 16-bit results. With nBitSize 12 the table needs 4096
        /// entries.
        /// </summary>
        public static unsafe void LUTPalette_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] ushort* pTable,
            int nBitSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_16u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pTable,
                nBitSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit source mapped through a table of 32-bit entries, so dstStep must allow four bytes
        /// per pixel.
        /// </summary>
        public static unsafe void LUTPalette_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] uint* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] uint* pTable,
            int nBitSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_16u32u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                pTable,
                nBitSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Four-channel palette lookup in which ppTable points to three tables, one for each of the
        /// first three channels. The fourth channel of pDst is left as it was.
        /// </summary>
        public static unsafe void LUTPalette_AC4R(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte** ppTable,
            int nBitSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_8u_AC4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                ppTable,
                nBitSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }
        #endregion

        #region Statistics

        /// <summary>
        /// Writes the average of all pixels in the region to *pMean as a double, so fractional
        /// means such as 127.5 are kept.
        /// </summary>
        public static unsafe void Mean_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] double* pMean)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMean_16u_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMean);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Writes the smallest and largest byte in the region through pMin and pMax. A region of
        /// one value gives the same result in both.
        /// </summary>
        public static unsafe void MinMax_C1R(
            [NotNull] byte* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] byte* pMin,
            [NotNull] byte* pMax)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_8u_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMin,
                pMax);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Unsigned 16-bit minimum and maximum, written through the two pointers.
        /// </summary>
        public static unsafe void MinMax_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] ushort* pMin,
            [NotNull] ushort* pMax)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_16u_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMin,
                pMax);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit minimum and maximum, so negative pixel values are handled.
        /// </summary>
        public static unsafe void MinMax_C1R(
            [NotNull] short* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] short* pMin,
            [NotNull] short* pMax)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_16s_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMin,
                pMax);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float minimum and maximum over the region.
        /// </summary>
        public static unsafe void MinMax_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] float* pMin,
            [NotNull] float* pMax)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_32f_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMin,
                pMax);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Also reports where the extremes lie, as column and row offsets from pSrc. The native
        /// routine writes into stack locals because the address of an out parameter cannot be taken
        /// without pinning, and the locals are copied out only after VerifyIppStatus returns.
        /// </summary>
        public static unsafe void MinMaxIndx_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] float* pMin,
            [NotNull] float* pMax,
            out IppiPoint ptMinIndex,
            out IppiPoint ptMaxIndex)
        {
            IppiPoint ptMinIndexInternal;
            IppiPoint ptMaxIndexInternal;
            IppStatus ippStatus = UnsafeNativeMethods.ippiMinMaxIndx_32f_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMin,
                pMax,
                &ptMinIndexInternal,
                &ptMaxIndexInternal);

            IppUtils.VerifyIppStatus(ippStatus);

            ptMinIndex = ptMinIndexInternal;
            ptMaxIndex = ptMaxIndexInternal;
        }

        /// <summary>
        /// Writes the largest value through pMax and its column and row offsets through pIndexX and
        /// pIndexY as separate ints.
        /// </summary>
        public static unsafe void MaxIndx_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            IppiSize roiSize,
            [NotNull] float* pMax,
            [NotNull] int* pIndexX,
            [NotNull] int* pIndexY)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMaxIndx_32f_C1R(
                pSrc,
                srcStep,
                roiSize,
                pMax,
                pIndexX,
                pIndexY);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Statistics

        #region Multiply

        /// <summary>
        /// Multiplies pSrc into pSrcDst pixel by pixel across all four channels. Each product is
        /// divided by 2 to the power scaleFactor and saturated, so 300 × 300 gives 65535 at factor
        /// 0 and 45000 at factor 1.
        /// </summary>
        public static unsafe void Mul_C4R([NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMul_16u_C4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Multiplies the first three channels in place by pValues[0], pValues[1] and pValues[2],
        /// so pValues needs three entries. The fourth channel keeps its value, and the scale factor
        /// works as in Mul_C4R.
        /// </summary>
        public static unsafe void MulC_AC4R(
            [NotNull] ushort* pValues,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiMulC_16u_AC4IRSfs(pValues, pSrcDst, srcDstStep, roiSize, scaleFactor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Multiply

        #region Resize

        /// <summary>
        /// Rejects None first, because otherwise its integer value would be passed on as an
        /// interpolation code. The native routine reports how many bytes of work buffer a resize
        /// from srcRoi to dstRoi with numberOfChannels needs. The caller allocates at least that
        /// many bytes and passes them as pBuffer to ResizeSqrPixel with the same rectangles and
        /// interpolation.
        /// </summary>
        public static unsafe int ResizeGetBufSize(
            IppiRect srcRoi,
            IppiRect dstRoi,
            int numberOfChannels,
            IppiInterpolationTypes interpolation)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            int bufferSize = 0;
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeGetBufSize(
                srcRoi,
                dstRoi,
                numberOfChannels,
                (int)interpolation,
                &bufferSize);

            IppUtils.VerifyIppStatus(ippStatus);

            return bufferSize;
        }

        /// <summary>
        /// Resizes the srcRoi part of an image of srcSize into the dstRoi part of the destination,
        /// placing source column x at xFactor × x + xShift, and likewise for rows. For example,
        /// xFactor 0.5 with xShift 0 maps source column 100 to destination column 50. The fourth
        /// channel of each destination pixel is left untouched, and pBuffer must be sized by
        /// ResizeGetBufSize.
        /// </summary>
        public static unsafe void ResizeSqrPixel_AC4R(
            [NotNull] byte* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] byte* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_8u_AC4R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// 16-bit four-channel resize with the same mapping. Steps count eight bytes per pixel, and
        /// the fourth channel is again left untouched.
        /// </summary>
        public static unsafe void ResizeSqrPixel_AC4R(
            [NotNull] ushort* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_16u_AC4R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Byte single-channel resize. An interpolation of None throws ArgumentException before the
        /// native call.
        /// </summary>
        public static unsafe void ResizeSqrPixel_C1R(
            [NotNull] byte* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] byte* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_8u_C1R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Unsigned 16-bit single-channel resize, using the work buffer sized by ResizeGetBufSize
        /// for one channel.
        /// </summary>
        public static unsafe void ResizeSqrPixel_C1R(
            [NotNull] ushort* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_16u_C1R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit single-channel resize with the same factor and shift mapping.
        /// </summary>
        public static unsafe void ResizeSqrPixel_C1R(
            [NotNull] short* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] short* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_16s_C1R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float single-channel resize. Factors below 1 shrink the image and factors above 1
        /// enlarge it.
        /// </summary>
        public static unsafe void ResizeSqrPixel_C1R(
            [NotNull] float* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcRoi,
            [NotNull] float* pDst,
            int dstStep,
            IppiRect dstRoi,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            IppiInterpolationTypes interpolation,
            [NotNull] byte* pBuffer)
        {
            if (interpolation == IppiInterpolationTypes.None)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiInterpolationTypes)} not initialised.", nameof(interpolation));
            }

            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiResizeSqrPixel_32f_C1R(
                pSrc,
                srcSize,
                srcStep,
                srcRoi,
                pDst,
                dstStep,
                dstRoi,
                xFactor,
                yFactor,
                xShift,
                yShift,
                (int)interpolation,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Resize

        #region Set

        /// <summary>
        /// Fills every byte of the region with value, row by row using dstStep.
        /// </summary>
        public static unsafe void Set_C1R(byte value, [NotNull] byte* pDst, int dstStep, IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSet_8u_C1R(value, pDst, dstStep, roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Writes value only where the matching pMask byte is non-zero. Other destination pixels
        /// keep their contents.
        /// </summary>
        public static unsafe void Set_C1MR(
            float value,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            int maskStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSet_32f_C1MR(value, pDst, dstStep, roiSize, pMask, maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Set

        #region Scale

        /// <summary>
        /// Maps the whole int range linearly onto 0..255 instead of clamping, so the smallest int
        /// becomes 0 and the largest becomes 255. hint lets the native routine choose between a
        /// faster and a more accurate path.
        /// </summary>
        public static unsafe void Scale_C1R(
            [NotNull] int* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppHintAlgorithm hint)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiScale_32s8u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                hint);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Maps 0..65535 linearly onto 0..255, so 0 becomes 0, 65535 becomes 255 and mid-range
        /// values land near 128. This differs from Convert_C1R, which clips anything above 255.
        /// </summary>
        public static unsafe void Scale_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppHintAlgorithm hint)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiScale_16u8u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                hint);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Scale

        #region Subtract

        /// <summary>
        /// Subtracts the constant from every pixel in place. Unsigned results saturate at 0, so 100
        /// - 150 gives 0 at scaleFactor 0.
        /// </summary>
        public static unsafe void SubC_C1R(
            ushort value,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSubC_16u_C1IRSfs(
                value,
                pSrcDst,
                srcDstStep,
                roiSize,
                scaleFactor);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Computes pSrcDst minus pSrc and stores the result in pSrcDst. The operand order matters:
        /// 500 - 200 gives 300, while a destination of 200 and a source of 500 gives 0 after
        /// saturation.
        /// </summary>
        public static unsafe void Sub_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSub_16u_C1IRSfs(
                pSrc,
                srcStep,
                pSrcDst,
                srcDstStep,
                roiSize,
                scaleFactor);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed version, where results may go negative (100 - 150 gives -50) and saturate at
        /// -32768 and 32767.
        /// </summary>
        public static unsafe void SubC_C1R(
            short value,
            [NotNull] short* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSubC_16s_C1IRSfs(
                value,
                pSrcDst,
                srcDstStep,
                roiSize,
                scaleFactor);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed in-place subtraction of pSrc from pSrcDst with scaling by scaleFactor and
        /// saturation to the short range.
        /// </summary>
        public static unsafe void Sub_C1R(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSub_16s_C1IRSfs(
                pSrc,
                srcStep,
                pSrcDst,
                srcDstStep,
                roiSize,
                scaleFactor);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Subtract

        #region Addition

        /// <summary>
        /// Returns the total of all pixels as a double. The native routine writes into the local
        /// through its address. A 1000x1000 region of 255s sums to 255000000, which a double holds
        /// exactly.
        /// </summary>
        public static unsafe double Sum_C1R(
            [NotNull] byte* pSrc,
            int srcStep,
            IppiSize roiSize)
        {
            double sum = 0;
            IppStatus ippStatus = UnsafeNativeMethods.ippiSum_8u_C1R(
                pSrc,
                srcStep,
                roiSize,
                &sum);

            IppUtils.VerifyIppStatus(ippStatus);

            return sum;
        }

        /// <summary>
        /// Sums unsigned 16-bit pixels into a double, so large regions do not overflow an integer
        /// accumulator.
        /// </summary>
        public static unsafe double Sum_C1R(
            [NotNull] ushort* pSrc,
            int srcStep,
            IppiSize roiSize)
        {
            double sum = 0;
            IppStatus ippStatus = UnsafeNativeMethods.ippiSum_16u_C1R(
                pSrc,
                srcStep,
                roiSize,
                &sum);

            IppUtils.VerifyIppStatus(ippStatus);

            return sum;
        }

        /// <summary>
        /// Sums signed pixels, so the result may be negative.
        /// </summary>
        public static unsafe double Sum_C1R(
            [NotNull] short* pSrc,
            int srcStep,
            IppiSize roiSize)
        {
            double sum = 0;
            IppStatus ippStatus = UnsafeNativeMethods.ippiSum_16s_C1R(
                pSrc,
                srcStep,
                roiSize,
                &sum);

            IppUtils.VerifyIppStatus(ippStatus);

            return sum;
        }

        #endregion Addition

        #region Swap channels

        /// <summary>
        /// dstOrder holds three indexes: destination channel i receives source channel dstOrder[i].
        /// For example, {2, 1, 0} swaps the first and third channels. The fourth channel of pDst is
        /// not written.
        /// </summary>
        public static unsafe void SwapChannels_AC4R(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] int* dstOrder)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_AC4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                dstOrder);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Turns three-channel pixels into four-channel pixels. dstOrder holds four entries: 0 to 2
        /// pick a source channel, and 3 fills that destination channel with val. For example, {2,
        /// 1, 0, 3} with val 255 reverses the colour order and sets the fourth channel to 255.
        /// </summary>
        public static unsafe void SwapChannels_C3C4R(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            [NotNull] int* dstOrder,
            byte val)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_C3C4R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                dstOrder,
                val);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Reorders all four channels in place using four dstOrder entries. For example, {3, 0, 1,
        /// 2} moves the last channel to the front.
        /// </summary>
        public static unsafe void SwapChannels_C4IR(
            [NotNull] byte* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            [NotNull] int* dstOrder)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_C4IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                dstOrder);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Swap channels

        #region Threshold

        /// <summary>
        /// ippCmpOp chooses the direction of the in-place clamp. With a less-than comparison,
        /// pixels below threshold are raised to it; with a greater-than comparison, pixels above it
        /// are lowered to it.
        /// </summary>
        public static unsafe void Threshold_C1R(
            [NotNull] ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            ushort threshold,
            IppCmpOp ippCmpOp)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_16u_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                threshold,
                ippCmpOp);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Clamps floats from above in place: every pixel greater than threshold becomes threshold,
        /// and the rest are unchanged.
        /// </summary>
        public static unsafe void Threshold_GT(
           [NotNull] float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            float threshold)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_GT_32f_C1IR(
                pSrcDst,
                srcDstStep,
                roiSize,
                threshold);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Writes valueLT where a pixel is below thresholdLT and valueGT where it is above
        /// thresholdGT, and copies all other pixels unchanged. With thresholds 10 and 1000, values
        /// 0 and 1000, pixel 5 becomes 0, 500 stays 500 and 2000 becomes 1000.
        /// </summary>
        public static unsafe void Threshold_LTValGTVal(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDest,
            int destStep,
            IppiSize roiSize,
            ushort thresholdLT,
            ushort valueLT,
            ushort thresholdGT,
            ushort valueGT)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTValGTVal_16u_C1R(
                pSrc,
                srcStep,
                pDest,
                destStep,
                roiSize,
                thresholdLT,
                valueLT,
                thresholdGT,
                valueGT);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed version of the two-sided threshold, where the thresholds and replacement values
        /// may be negative.
        /// </summary>
        public static unsafe void Threshold_LTValGTVal(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDest,
            int destStep,
            IppiSize roiSize,
            short thresholdLT,
            short valueLT,
            short thresholdGT,
            short valueGT)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTValGTVal_16s_C1R(
                pSrc,
                srcStep,
                pDest,
                destStep,
                roiSize,
                thresholdLT,
                valueLT,
                thresholdGT,
                valueGT);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Writes value where a source pixel is greater than threshold and copies the other pixels
        /// unchanged into pDest.
        /// </summary>
        public static unsafe void Threshold_GTVal(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDest,
            int destStep,
            IppiSize roiSize,
            short threshold,
            short value)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_GTVal_16s_C1R(
                pSrc,
                srcStep,
                pDest,
                destStep,
                roiSize,
                threshold,
                value);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Threshold

        #region Filtering

        /// <summary>
        /// Replaces each pixel with the median of its maskSize neighbourhood, positioned by anchor.
        /// The native routine reads pixels outside roiSize, so pSrc must point inside a larger
        /// image with enough margin. A 3x3 mask anchored at (1, 1) needs one extra pixel on every
        /// side.
        /// </summary>
        public static unsafe void FilterMedian(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDest,
            int destStep,
            IppiSize roiSize,
            IppiSize maskSize,
            IppiPoint anchor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilterMedian_16s_C1R(
                pSrc,
                srcStep,
                pDest,
                destStep,
                roiSize,
                maskSize,
                anchor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Each output byte is the maximum of the source pixels under the non-zero entries of
        /// pMask, placed by anchor. As with FilterMedian, the source needs a margin around the
        /// region covering the mask's extent.
        /// </summary>
        public static unsafe void Dilate(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDest,
            int destStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            IppiSize maskSize,
            IppiPoint anchor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiDilate_8u_C1R(
                pSrc,
                srcStep,
                pDest,
                destStep,
                roiSize,
                pMask,
                maskSize,
                anchor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Each output byte is the minimum under the non-zero mask entries, with the same source
        /// margin requirement as Dilate.
        /// </summary>
        public static unsafe void Erode(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDest,
            int destStep,
            IppiSize roiSize,
            [NotNull] byte* pMask,
            IppiSize maskSize,
            IppiPoint anchor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiErode_8u_C1R(
                   pSrc,
                   srcStep,
                   pDest,
                   destStep,
                   roiSize,
                   pMask,
                   maskSize,
                   anchor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Returns the byte count the native routine reports for a Gaussian work buffer at this
        /// roiSize and kernelSize.
        /// </summary>
        public static unsafe int FilterGaussGetBufferSize(IppiSize roiSize, int kernelSize)
        {
            int bufferSizeInBytes = 0;
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilterGaussGetBufferSize_32f_C1R(
                roiSize,
                kernelSize,
                &bufferSizeInBytes);
            IppUtils.VerifyIppStatus(ippStatus);

            return bufferSizeInBytes;
        }

        /// <summary>
        /// Rejects Unknown before the native query, then returns the work-buffer size in bytes that
        /// the byte FilterLowpassBorder needs for this region and mask.
        /// </summary>
        public static unsafe int FilterLowpassGetBufferSize_8u_C1R(IppiSize roiSize, IppiMaskSize mask)
        {
            if (mask == IppiMaskSize.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiMaskSize)} not initialised.", nameof(mask));
            }

            int bufferSizeInBytes = 0;
            IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassGetBufferSize_8u_C1R(roiSize, mask, &bufferSizeInBytes);
            IppUtils.VerifyIppStatus(ippStatus);

            return bufferSizeInBytes;
        }

        /// <summary>
        /// Float counterpart of the lowpass buffer query, returning the bytes to allocate for the
        /// float FilterLowpassBorder.
        /// </summary>
        public static unsafe int FilterLowpassGetBufferSize_32f_C1R(IppiSize roiSize, IppiMaskSize mask)
        {
            if (mask == IppiMaskSize.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiMaskSize)} not initialised.", nameof(mask));
            }

            int bufferSizeInBytes = 0;
            IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassGetBufferSize_32f_C1R(roiSize, mask, &bufferSizeInBytes);
            IppUtils.VerifyIppStatus(ippStatus);

            return bufferSizeInBytes;
        }

        /// <summary>
        /// Blurs floats with a Gaussian of the given sigma over a kernelSize window. borderType
        /// decides how pixels outside the region are supplied, and borderValue is used when that
        /// type is a constant border. An Unknown border type is rejected before the native call,
        /// and pBuffer is allocated by the caller.
        /// </summary>
        public static unsafe void FilterGaussBorder_C1R(
            [NotNull] float* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize,
            int kernelSize,
            float sigma,
            IppiBorderType borderType,
            float borderValue,
            [NotNull] byte* pBuffer)
        {
            if (borderType == IppiBorderType.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiBorderType)} not initialised.", nameof(borderType));
            }

            IppStatus ippStatus = UnsafeNativeMethods.ippiFilterGaussianBorder_32f_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                kernelSize,
                sigma,
                borderType,
                borderValue,
                pBuffer);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Applies a lowpass (smoothing) mask to bytes. Both enum arguments are checked for Unknown
        /// before calling the native routine. pBuffer should be sized by
        /// FilterLowpassGetBufferSize_8u_C1R with the same roiSize and mask.
        /// </summary>
        public static unsafe void FilterLowpassBorder(
            [NotNull] byte* pSrc,
            int srcStep,
            [NotNull] byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiMaskSize mask,
            IppiBorderType borderType,
            byte borderValue,
            [NotNull] byte* pBuffer)
        {
            if (mask == IppiMaskSize.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiMaskSize)} not initialised.", nameof(mask));
            }

            if (borderType == IppiBorderType.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiBorderType)} not initialised.", nameof(borderType));
            }

            IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassBorder_8u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                mask,
                borderType,
                borderValue,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Float lowpass with the same enum checks. pBuffer should come from
        /// FilterLowpassGetBufferSize_32f_C1R.
        /// </summary>
        public static unsafe void FilterLowpassBorder(
            [NotNull] float* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiMaskSize mask,
            IppiBorderType borderType,
            float borderValue,
            [NotNull] byte* pBuffer)
        {
            if (mask == IppiMaskSize.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiMaskSize)} not initialised.", nameof(mask));
            }

            if (borderType == IppiBorderType.Unknown)
            {
                throw new System.ArgumentException($"Value of {nameof(IppiBorderType)} not initialised.", nameof(borderType));
            }

            IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassBorder_32f_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                mask,
                borderType,
                borderValue,
                pBuffer);

            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Filtering

        #region Filter Max

        /// <summary>
        /// The reported buffer size depends only on the row width and the mask, not on the number
        /// of rows.
        /// </summary>
        public static unsafe int FilterMaxGetBufferSize(
            int roiWidth,
            IppiSize maskSize)
        {
            int bufferSize = 0;
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilterMaxGetBufferSize_32f_C1R(
                roiWidth,
                maskSize,
                &bufferSize);
            IppUtils.VerifyIppStatus(ippStatus);

            return bufferSize;
        }

        /// <summary>
        /// Each output float is the maximum over a maskSize window placed by anchor. Pixels the
        /// window needs outside the region are taken by replicating the edge pixels, and pBuffer is
        /// sized by FilterMaxGetBufferSize.
        /// </summary>
        public static unsafe void FilterMaxBorderReplicate(
            [NotNull] float* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiSize maskSize,
            IppiPoint anchor,
            [NotNull] byte* pBuffer)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilterMaxBorderReplicate_32f_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                roiSize,
                maskSize,
                anchor,
                pBuffer);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Filter Max


        /// <summary>
        /// Convolves the float source with the float kernel, placing each kernel over its output
        /// pixel at anchor. dstRoiSize is the output size, and the source must extend around it by
        /// the kernel's reach, as for FilterMedian.
        /// </summary>
        public static unsafe void Filter(
            [NotNull] float* pSrc,
            int srcStep,
            [NotNull] float* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            [NotNull] float* pKernel,
            IppiSize kernelSize,
            IppiPoint anchor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilter_32f_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                dstRoiSize,
                pKernel,
                kernelSize,
                anchor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Integer-kernel convolution whose sum is divided by divisor before it is stored. For
        /// example, a 3x3 kernel of ones with divisor 9 produces a box average.
        /// </summary>
        public static unsafe void Filter(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] ushort* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            [NotNull] int* pKernel,
            IppiSize kernelSize,
            IppiPoint anchor,
            int divisor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilter_16u_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                dstRoiSize,
                pKernel,
                kernelSize,
                anchor,
                divisor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Signed 16-bit integer-kernel convolution with the same divisor rule.
        /// </summary>
        public static unsafe void Filter(
            [NotNull] short* pSrc,
            int srcStep,
            [NotNull] short* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            [NotNull] int* pKernel,
            IppiSize kernelSize,
            IppiPoint anchor,
            int divisor)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiFilter_16s_C1R(
                pSrc,
                srcStep,
                pDst,
                dstStep,
                dstRoiSize,
                pKernel,
                kernelSize,
                anchor,
                divisor);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #region Frequency-domain functions

        #region FFT

        /// <summary>
        /// Runs the inverse 2D complex FFT in place. The work is placed in a finally block after
        /// PrepareConstrainedRegions so that on .NET Framework a thread abort cannot land between
        /// DangerousAddRef and DangerousRelease and unbalance the handle's reference count.
        /// srcLineLen counts complex elements per row and is multiplied by the marshalled element
        /// size to form the byte step the native call expects.
        /// </summary>
        public static unsafe void FFTInv_2D_CtoC(
            [NotNull] Ipp32fc* pComplexData,
            int srcLineLen,
            [NotNull] FFTSpecHandle_C_32fc fftSpec)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                bool refAdded = false;
                // Holding a reference keeps the SafeHandle from freeing the native spec while the
                // raw pointer taken below is in use, even if another thread disposes the handle
                // meanwhile.
                fftSpec.DangerousAddRef(ref refAdded);
                System.IntPtr fftSpecHandle = fftSpec.DangerousGetHandle();
                UnsafeNativeMethods.IppiFFTSpec_C_32fc* fftSpecPtr = (UnsafeNativeMethods.IppiFFTSpec_C_32fc*)fftSpecHandle.ToPointer();

                IppStatus ippStatus = UnsafeNativeMethods.ippiFFTInv_CToC_32fc_C1IR(
                    pComplexData,
                    srcLineLen * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Ipp32fc)),
                    fftSpecPtr,
                    fftSpec.WorkBuffer);
                // The reference is dropped before VerifyIppStatus, so a failing status does not
                // leave the handle with a reference that is never released.
                if (refAdded) { fftSpec.DangerousRelease(); }

                IppUtils.VerifyIppStatus(ippStatus);
            }
        }

        #endregion

        #region DFT

        /// <summary>
        /// Inverse 2D DFT in place. The row step is computed from dftSpec.Width, so the data must
        /// be packed with exactly Width complex elements per row. The handle reference and
        /// constrained-region pattern is the same as in FFTInv_2D_CtoC.
        /// </summary>
        public static unsafe void DFTInv_2D_CtoC(
            [NotNull] Ipp32fc* pComplexData,
            [NotNull] DFTSpecHandle_C_32fc dftSpec)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                bool refAdded = false;
                dftSpec.DangerousAddRef(ref refAdded);
                System.IntPtr dftSpecHandle = dftSpec.DangerousGetHandle();
                UnsafeNativeMethods.IppiDFTSpec_C_32fc* dftSpecPtr = (UnsafeNativeMethods.IppiDFTSpec_C_32fc*)dftSpecHandle.ToPointer();

                IppStatus ippStatus = UnsafeNativeMethods.ippiDFTInv_CToC_32fc_C1IR(
                    pComplexData,
                    dftSpec.Width * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Ipp32fc)),
                    dftSpecPtr,
                    dftSpec.WorkBuffer);
                if (refAdded) { dftSpec.DangerousRelease(); }

                IppUtils.VerifyIppStatus(ippStatus);
            }
        }

        /// <summary>
        /// Forward 2D FFT in place. It follows the same pattern as FFTInv_2D_CtoC, with srcLineLen
        /// converted to a byte step by the marshalled element size.
        /// </summary>
        public static unsafe void FFT_2D_CtoC(
            [NotNull] Ipp32fc* pComplexData,
            int srcLineLen,
            [NotNull] FFTSpecHandle_C_32fc fftSpec)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                bool refAdded = false;
                fftSpec.DangerousAddRef(ref refAdded);
                System.IntPtr fftSpecHandle = fftSpec.DangerousGetHandle();
                UnsafeNativeMethods.IppiFFTSpec_C_32fc* fftSpecPtr = (UnsafeNativeMethods.IppiFFTSpec_C_32fc*)fftSpecHandle.ToPointer();

                IppStatus ippStatus = UnsafeNativeMethods.ippiFFTFwd_CToC_32fc_C1IR(
                    pComplexData,
                    srcLineLen * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Ipp32fc)),
                    fftSpecPtr,
                    fftSpec.WorkBuffer);
                if (refAdded) { fftSpec.DangerousRelease(); }

                IppUtils.VerifyIppStatus(ippStatus);
            }
        }

        /// <summary>
        /// Forward 2D DFT in place, with the byte step taken from dftSpec.Width as in
        /// DFTInv_2D_CtoC, so rows cannot carry padding.
        /// </summary>
        public static unsafe void DFT_2D_CtoC(
            [NotNull] Ipp32fc* pComplexData,
            [NotNull] DFTSpecHandle_C_32fc dftSpec)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                bool refAdded = false;
                dftSpec.DangerousAddRef(ref refAdded);
                System.IntPtr dftSpecHandle = dftSpec.DangerousGetHandle();
                UnsafeNativeMethods.IppiDFTSpec_C_32fc* dftSpecPtr = (UnsafeNativeMethods.IppiDFTSpec_C_32fc*)dftSpecHandle.ToPointer();

                IppStatus ippStatus = UnsafeNativeMethods.ippiDFTFwd_CToC_32fc_C1IR(
                    pComplexData,
                    dftSpec.Width * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Ipp32fc)),
                    dftSpecPtr,
                    dftSpec.WorkBuffer);
                if (refAdded) { dftSpec.DangerousRelease(); }

                IppUtils.VerifyIppStatus(ippStatus);
            }
        }

        #endregion

        #region Convolution

        /// <summary>
        /// Full convolution grows each dimension to the sum of both input sizes minus one. For
        /// example, 5x4 and 3x3 give 7x6. ConvFull's destination must have room for this size.
        /// </summary>
        public static IppiSize GetConvFullDataSize(IppiSize src1Size, IppiSize src2Size)
        {
            IppiSize result = new IppiSize
            {
                width = src1Size.width + src2Size.width - 1,
                height = src1Size.height + src2Size.height - 1
            };

            return result;
        }

        /// <summary>
        /// Computes the full 2D convolution of the two float images into pDst. pDst must hold
        /// GetConvFullDataSize(src1Size, src2Size) pixels at dstStep.
        /// </summary>
        public static unsafe void ConvFull(
            [NotNull] float* pSrc1,
            int src1Step,
            IppiSize src1Size,
            [NotNull] float* pSrc2,
            int src2Step,
            IppiSize src2Size,
            [NotNull] float* pDst,
            int dstStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiConvFull_32f_C1R(
                pSrc1,
                src1Step,
                src1Size,
                pSrc2,
                src2Step,
                src2Size,
                pDst,
                dstStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Convolution

        #region Cross Correlation

        /// <summary>
        /// Correlates the template pSrc2 across pSrc1, normalizing each value by the energies of
        /// the image patch and the template. The output has the same size as pSrc1, so pDst needs
        /// src1Size pixels.
        /// </summary>
        public static unsafe void CrossCorrSame_Norm(
            [NotNull] float* pSrc1,
            int src1Step,
            IppiSize src1Size,
            [NotNull] float* pSrc2,
            int src2Step,
            IppiSize src2Size,
            [NotNull] float* pDst,
            int dstStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiCrossCorrSame_Norm_32f_C1R(
                pSrc1,
                src1Step,
                src1Size,
                pSrc2,
                src2Step,
                src2Size,
                pDst,
                dstStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Like CrossCorrSame_Norm, but means are subtracted before normalizing, so outputs are
        /// correlation coefficients in -1..1 that do not change when a constant is added to the
        /// image.
        /// </summary>
        public static unsafe void CrossCorrSame_NormLevel(
            [NotNull] float* pSrc1,
            int src1Step,
            IppiSize src1Size,
            [NotNull] float* pSrc2,
            int src2Step,
            IppiSize src2Size,
            [NotNull] float* pDst,
            int dstStep)
        {
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiCrossCorrSame_NormLevel_32f_C1R(
                pSrc1,
                src1Step,
                src1Size,
                pSrc2,
                src2Step,
                src2Size,
                pDst,
                dstStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion Cross Correlation

        #endregion Frequency-domain functions

        /// <summary>
        /// Blends the 16-bit source into the float accumulator in place as accumulator × (1 -
        /// alpha) + source × alpha. For example, alpha 0.25 with accumulator 100 and source 200
        /// gives 125; repeated calls form a running average.
        /// </summary>
        public static unsafe void AddWeighted(
            [NotNull] ushort* pSrc,
            int srcStep,
            [NotNull] float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            float alpha)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAddWeighted_16u32f_C1IR(
                pSrc,
                srcStep,
                pSrcDst,
                srcDstStep,
                roiSize,
                alpha);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #region Logical Operations

        /// <summary>
        /// Bitwise AND of pSrc into pSrcDest in place, byte by byte over the region.
        /// </summary>
        public static unsafe void And(
            [NotNull] byte* pSrc,
            int srcStrideBytes,
            [NotNull] byte* pSrcDest,
            int srcDestStrideBytes,
            IppiSize roiSize
            )
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAnd_8u_C1IR(
                pSrc,
                srcStrideBytes,
                pSrcDest,
                srcDestStrideBytes,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Three-operand AND that writes pSrc &amp; pSrc2 to pDest, leaving both inputs unchanged.
        /// </summary>
        public static unsafe void And(
            [NotNull] byte* pSrc,
            int srcStrideBytes,
            [NotNull] byte* pSrc2,
            int src2StrideBytes,
            [NotNull] byte* pDest,
            int destStrideBytes,
            IppiSize roiSize
            )
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiAnd_8u_C1R(
                pSrc,
                srcStrideBytes,
                pSrc2,
                src2StrideBytes,
                pDest,
                destStrideBytes,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        /// <summary>
        /// Bitwise XOR of pSrc into pSrcDest in place. Applying the same pSrc twice restores the
        /// original bytes.
        /// </summary>
        public static unsafe void Xor(
            [NotNull] byte* pSrc,
            int srcStrideBytes,
            [NotNull] byte* pSrcDest,
            int srcDestStrideBytes,
            IppiSize roiSize
            )
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiXor_8u_C1IR(
                pSrc,
                srcStrideBytes,
                pSrcDest,
                srcDestStrideBytes,
                roiSize);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion

        #region Compare
        /// <summary>
        /// The comparison is fixed to equality: pDst gets 255 where a pixel equals value and 0
        /// elsewhere. This gives a byte mask usable with Copy_C1MR or Set_C1MR.
        /// </summary>
        public static unsafe void CompareC(
            [NotNull] short* pSrc,
            int srcStrideBytes,
            short value,
            [NotNull] byte* pDst,
            int dstStrideBytes,
            IppiSize roiSize)
        {
            IppStatus ippStatus = UnsafeNativeMethods.ippiCompareC_16s_C1R(
                pSrc,
                srcStrideBytes,
                value,
                pDst,
                dstStrideBytes,
                roiSize,
                IppCmpOp.Equal);
            IppUtils.VerifyIppStatus(ippStatus);
        }
        #endregion

        #region Performance-critical helper functions

        /// <summary>
        /// Counts bytes in the inclusive range 1..255, which for byte data is exactly the non-zero
        /// pixels. A row {0, 3, 0, 255} counts 2.
        /// </summary>
        public static unsafe int CountNonZero(
            [NotNull] byte* pSrc,
            int srcStrideBytes,
            IppiSize roiSize)
        {
            int countOfValuesInRange;
            IppStatus ippStatus = UnsafeNativeMethods.ippiCountInRange_8u_C1R(
                pSrc,
                srcStrideBytes,
                roiSize,
                &countOfValuesInRange,
                1,
                byte.MaxValue);
            IppUtils.VerifyIppStatus(ippStatus);

            return countOfValuesInRange;
        }

        // pSrc and pDest must not point to the same location.
        public static unsafe void DilateBorder(
            [NotNull] byte* pSrc,
            int stride,
            [NotNull] byte* pDst,
            IppiSize roiSize,
            IppiSize maskSize,
            [NotNull] byte* pMask,
            IppiPoint anchor)
        {
            // Create Spec.
            UnsafeNativeMethods.IppiMorphState* specPtr;
            // The native morphology state is built on each call from the row width, mask, mask
            // size and anchor. The dilation then reads and writes with the same stride, so source
            // and destination must share one row layout, and edge pixels are replicated at the
            // border.
            IppStatus ippStatus = UnsafeNativeMethods.legacy90ippiMorphologyInitAlloc_8u_C1R(
                roiSize.width,
                pMask,
                maskSize,
                anchor,
                &specPtr);
            IppUtils.VerifyIppStatus(ippStatus);

            // Exec.
            IppStatus dilateStatus = UnsafeNativeMethods.legacy90ippiDilateBorderReplicate_8u_C1R(
                pSrc,
                stride,
                pDst,
                stride,
                roiSize,
                IppiBorderType.Replicated,
                specPtr);

            // The state is freed before either status is verified, so the native allocation is
            // released whether or not the dilation succeeded. The dilation status is verified
            // first, so its failure is reported before any failure to free.
            ippStatus = UnsafeNativeMethods.legacy90ippiMorphologyFree(specPtr);
            IppUtils.VerifyIppStatus(dilateStatus);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        #endregion
    }
}
