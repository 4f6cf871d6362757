/*
 * Declares the managed entry points into two native libraries built around Intel IPP: current
 * image, signal, core and compression calls come from LibName, and the calls prefixed legacy90
 * come from LegacyLibName. Every declaration is an extern static method, so callers pass raw
 * pointers to memory that must stay fixed for the whole call, together with row steps in bytes and
 * an IppiSize region of interest. Most calls return an IppStatus that the caller must check, while
 * the allocators return pointers and the free calls return nothing. Several groups form a
 * sequence: query a size, allocate that many bytes, initialize a spec or state in it, run the
 * operation with a work buffer, then release the memory with the matching free call.
 */
using System.Runtime.InteropServices;
using System.Security;

using NORVOLOR.Ipp.Primitives;

namespace NORVOLOR.Ipp.Native
{
    /// <summary>
    ///     Contains the wrapper methods to call the native Intel Integrated Performance Primitives method calls.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static partial class UnsafeNativeMethods
    {
        /// <summary>
        ///     The name of the library containing all native method calls.
        /// </summary>
        private const string LibName = "NORVOLOR.Ipp.Native.dll";
        
        /// <summary>
        ///     The name of the library containing legacy native method calls.
        /// </summary>
        private const string LegacyLibName = "NORVOLOR.Ipp.Native.Legacy.dll";

        #region DLL Import Declarations

        #region Non Legacy

        #region Ipp

        /// <summary>
        /// Converts HLS pixels to RGB on four-channel 16-bit data. The AC4 suffix means only the
        /// first three channels are converted and the fourth (alpha) channel of the destination is
        /// left untouched. Steps are row strides in bytes, so a 100-pixel-wide row needs at least
        /// 100 * 4 * 2 = 800 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHLSToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// 8-bit form of the same conversion, where a 100-pixel row needs a step of at least 400
        /// bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHLSToRGB_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHSVToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUVToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Forward RGB to HLS conversion. Source and destination share one ROI size, so each buffer
        /// must hold roiSize.height rows of its own step.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHLS_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHLS_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// The HSV, LUV, XYZ and YCC conversions here share the same four-channel layout and alpha
        /// rule; only the color model differs.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHSV_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToLUV_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToXYZ_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToYCC_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiXYZToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiYCCToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);

        #endregion
        
        #region Ipps

        /// <summary>
        /// Computes the error function of n floats from a into r; the A24 suffix selects the
        /// accuracy level of about 24 correct bits, the full float mantissa.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsErf_32f_A24(float* a, float* r, int n);
        /// <summary>
        /// Double form; A53 asks for about 53 correct bits, the full double mantissa. Both arrays
        /// must hold n elements.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsErf_64f_A53(double* a, double* r, int n);

        #endregion
        
        #region Ippcore

        /// <summary>
        /// Releases memory obtained from ippMalloc. Memory from ippsMalloc_8u has its own ippsFree,
        /// and neither call accepts pointers from the managed heap or from Marshal allocations.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void ippFree(void* ptr);
        /// <summary>
        /// Fills *pFeaturesMask with the CPU feature bits the library detects and pCpuidInfoRegs
        /// with raw CPUID registers, so that array needs room for four uint values.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippGetCpuFeatures(ulong* pFeaturesMask, uint* pCpuidInfoRegs);
        /// <summary>
        /// Returns a pointer to a null-terminated ASCII message for a status code. The text is held
        /// by the library, so it is read (for example with new string(sbyte*)) and not passed to a
        /// free call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe sbyte* ippGetStatusString(IppStatus StsCode);
        /// <summary>
        /// Selects the code path for the current processor; calls made before it may run generic
        /// code. The legacy library has its own init calls further down.
        /// </summary>
        [DllImport(LibName)]
        internal static extern IppStatus ippInit();
        /// <summary>
        /// Allocates length bytes of aligned native memory, returning null on failure. The block is
        /// released only through ippFree.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void* ippMalloc(int length);
        /// <summary>
        /// Restricts dispatching to the features in the mask, replacing the choice that ippInit
        /// makes, for example to compare results of different code paths.
        /// </summary>
        [DllImport(LibName)]
        internal static extern IppStatus ippSetCpuFeatures(CpuFeatures featuresMask);

        #endregion

        #region Ippi

        /// <summary>
        /// Keeps a weighted running average in place: each float in pSrcDst becomes pSrcDst * (1 -
        /// alpha) + pSrc * alpha. With alpha 0.1, an accumulator value of 100 and a source pixel of
        /// 200 gives 110.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddWeighted_16u32f_C1IR(
            ushort* pSrc,
            int srcStep,
            float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            float alpha);

        /// <summary>
        /// Writes the mean and standard deviation of the single-channel ROI through the two double
        /// pointers, which must point at writable storage such as locals taken by address.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            double* pMean, 
            double* pStdDev);

        /// <summary>
        /// Float form of the same statistic; the results are still doubles.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_32f_C1R(
            float* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            double* pMean, 
            double* pStdDev);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_8u_C1R(
            byte* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            double* pMean, 
            double* pStdDev);

        /// <summary>
        /// Finds the smallest and largest float and where each lies. Each IppiPoint receives x as
        /// column and y as row, counted from pSrc.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMaxIndx_32f_C1R(
            float* pSrc, 
            int step, 
            IppiSize roiSize, 
            float* pMinVal, 
            float* pMaxVal, 
            IppiPoint* pMinIndex, 
            IppiPoint* pMaxIndex);

        /// <summary>
        /// Writes, for every pixel, the Euclidean distance to the nearest zero pixel of the 8-bit
        /// source as a float. pBuffer must hold at least the bytes reported by
        /// ippiTrueDistanceTransformGetBufferSize_8u32f_C1R for the same roiSize.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiTrueDistanceTransform_8u32f_C1R(
            byte* pSrc, 
            int srcStep, 
            float* pDst, 
            int dstStep, 
            IppiSize roiSize, 
            byte* pBuffer);

        /// <summary>
        /// Called before the transform. The size depends only on roiSize, so one buffer can be
        /// reused across images of equal size.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiTrueDistanceTransformGetBufferSize_8u32f_C1R(
            IppiSize roiSize, 
            int* pBufferSize);

        #endregion
        
        #region Ipps

        /// <summary>
        /// Decompresses LZO data. *pDstLen goes in as the capacity of pDst and comes back as the
        /// number of bytes written, so it must be reset before the variable is reused.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDecodeLZO_8u(byte* pSrc, uint srcLen, byte* pDst, uint* pDstLen);
        /// <summary>
        /// Compresses srcLen bytes with a state prepared by ippsEncodeLZOInit_8u. As with decoding,
        /// *pDstLen is the capacity on input and the output length on return. srcLen must not
        /// exceed the maxInputLen the state was built for.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZO_8u(byte* pSrc, uint srcLen, byte* pDst, uint* pDstLen, IppLZOState_8u* pLZOState);
        /// <summary>
        /// First step of encoding: reports in *pSize how many bytes the state for this method and
        /// maximum input length needs.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZOGetSize(IppLZOMethod method, uint maxInputLen, uint* pSize);
        /// <summary>
        /// Builds the encoder state in the memory at pLZOState, which must hold the size from
        /// ippsEncodeLZOGetSize called with the same method and maxInputLen.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZOInit_8u(IppLZOMethod method, uint maxInputLen, IppLZOState_8u* pLZOState);

        #endregion
        
        #region Ipp

        /// <summary>
        /// Adds pSrc into pSrcDst in place on the three color channels of a four-channel 16-bit
        /// image. The sum is then divided by 2 to the power scaleFactor with rounding and
        /// saturated. For 60000 + 10000, a scaleFactor of 0 clamps to 65535, while a scaleFactor of
        /// 1 gives 35000.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_AC4IRSfs(
            ushort* pSrc,
            int srcStep,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Single-channel form of the same scaled, saturating in-place add.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_C1IRSfs(
            ushort* pSrc,
            int srcStep,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Four-channel form; unlike AC4, the fourth channel is added too.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_C4IRSfs(
            ushort* pSrc,
            int srcStep,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Adds a constant to every pixel in place with the same scaling. With a scaleFactor of 0,
        /// results clamp at 65535.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddC_16u_C1IRSfs(
            ushort value,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Adds Gaussian noise with the given mean and standard deviation in place, saturating to
        /// the 16-bit range. The generator seed is passed by pointer.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddRandGauss_16u_C1IR(
            ushort* pSrcDst,
            int srcDstStep, 
            IppiSize roiSize,
            ushort mean,
            ushort stdev,
            uint* pSeed);

        /// <summary>
        /// Float form of the in-place Gaussian noise.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddRandGauss_32f_C1IR(
            float* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            float mean,
            float stdev,
            uint* pSeed);

        /// <summary>
        /// Widens 16-bit values to float without scaling, so 65535 becomes 65535.0f.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u32f_C1R(
            ushort* pSrc, 
            int srcStep, 
            float* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Narrows to 8 bits by saturation, not by scaling, so 200 stays 200 and 1000 becomes 255.
        /// ippiScale_16u8u_C1R maps the whole range instead.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u8u_C1R(
            ushort* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Four-channel form of the saturating narrow.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u8u_C4R(
            ushort* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Converts float to signed 16-bit using roundMode, then saturates to -32768..32767.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f16s_C1R(
            float* pSrc,
            int srcStep,
            short* pDst,
            int dstStep,
            IppiSize roiSize,
            IppRoundMode roundMode);

        /// <summary>
        /// Float to unsigned 16-bit: after rounding, negatives become 0 and values over 65535
        /// become 65535.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f16u_C1R(
            float* pSrc,
            int srcStep,
            ushort* pDst,
            int dstStep,
            IppiSize roiSize,
            IppRoundMode roundMode);

        /// <summary>
        /// Float to 8-bit with rounding and saturation to 0..255, so -3 becomes 0 and 300 becomes
        /// 255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f8u_C1R(
            float* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize,
            IppRoundMode roundMode);

        /// <summary>
        /// Widens 8-bit values to 16-bit unchanged; 255 stays 255 and is not stretched to 65535.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_8u16u_C1R(
            byte* pSrc, 
            int srcStep, 
            ushort* pDst, 
            int dstStep, 
            IppiSize roiSize);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_8u16u_C4R(
            byte* pSrc, 
            int srcStep, 
            ushort* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Masked copy: only pixels whose byte in pMask is non-zero are written, and the other
        /// destination pixels keep their prior values. The mask has its own step.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16s_C1MR(
            short* pSrc,
            int srcStep,
            short* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        /// <summary>
        /// Plain ROI copy. Source and destination may have different steps, so a region can be cut
        /// from or pasted into a larger image.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16s_C1R(
            short* pSrc, 
            int srcStep, 
            short* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Copies the three color channels and leaves the fourth channel of the destination
        /// unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_AC4R(
            ushort* pSrc, 
            int srcStep, 
            ushort* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Unsigned 16-bit masked copy with the same non-zero mask rule as ippiCopy_16s_C1MR.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C1MR(
            ushort* pSrc,
            int srcStep,
            ushort* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            ushort* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Copies one channel of a four-channel image. pSrc and pDst point at the chosen channel of
        /// the first pixel, and the function advances four values per pixel, so offsetting both
        /// pointers by 2 selects the third channel.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C4CR(
            ushort* pSrc,
            int srcStep, 
            ushort* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Float masked copy with the same non-zero mask rule.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32f_C1MR(
            float* pSrc,
            int srcStep,
            float* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32f_C1R(
            float* pSrc, 
            int srcStep, 
            float* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// 32-bit integer masked copy with the same non-zero mask rule.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32s_C1MR(
            int* pSrc,
            int srcStep,
            int* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        /// <summary>
        /// 8-bit form of the copy that leaves the alpha channel as it was.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_AC4R(
            byte* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize);

        /// <summary>
        /// Writes a single-channel image into one channel of a four-channel destination. pDst
        /// points at the target channel, and the other three channels are left as they were.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1C4R(
            byte* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// 8-bit masked copy with the same non-zero mask rule.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1MR(
            byte* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1R(
            byte* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// 8-bit single-channel-of-four copy; both pointers are offset to the chosen channel.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C4CR(
            byte* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Copies all four channels, so a 100-pixel row moves 400 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C4R(
            byte* pSrc, 
            int srcStep, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Copies the source into a larger destination surrounded by replicated edge pixels.
        /// topBorderHeight rows go above and leftBorderWidth columns to the left, and the rest of
        /// the growth goes below and to the right. A 100x50 source into a 104x54 destination with
        /// top 2 and left 2 leaves 2 rows below and 2 columns to the right.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_16s_C1R(
            short* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            short* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth);

        /// <summary>
        /// Unsigned 16-bit border replication with the same layout rules.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_16u_C1R(
            ushort* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            ushort* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth);

        /// <summary>
        /// In-place form: pSrc points at the source ROI inside a larger buffer that already has
        /// room for the borders, and the border pixels are written into that buffer using
        /// srcDstStep.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_32f_C1IR(
            float* pSrc,
            int srcDstStep,
            IppiSize srcRoiSize,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth);

        /// <summary>
        /// Float form of the out-of-place border replication.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_32f_C1R(
            float* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            float* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth);

        /// <summary>
        /// 8-bit form of the out-of-place border replication.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_8u_C1R(
            byte* pSrc,
            int srcStep,
            IppiSize srcRoiSize,
            byte* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int topBorderHeight,
            int leftBorderWidth);

        /// <summary>
        /// First step of a 2-D complex DFT of any size. It reports the bytes needed for the spec,
        /// for the temporary init memory and for the work buffer used by the forward and inverse
        /// calls. flag selects how results are normalized, and hint trades speed for accuracy.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTGetSize_C_32fc(
            IppiSize roiSize,
            int flag, 
            IppHintAlgorithm hint, 
            int* pSizeSpec,
            int* pSizeInit,
            int* pSizeBuf);

        /// <summary>
        /// Builds the spec in pDFTSpec, using pMemInit as scratch. Both must be sized from
        /// ippiDFTGetSize_C_32fc called with the same roiSize, flag and hint.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTInit_C_32fc(
            IppiSize roiSize,
            int flag, 
            IppHintAlgorithm hint, 
            IppiDFTSpec_C_32fc* pDFTSpec,
            int* pMemInit);

        /// <summary>
        /// FFT sizing uses orders rather than sizes: the width is 2 to the orderX and the height is
        /// 2 to the orderY, so a 512x256 image uses orderX 9 and orderY 8.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTGetSize_C_32fc(
            int orderX, 
            int orderY, 
            int flag, 
            IppHintAlgorithm hint, 
            int* pSizeSpec, 
            int* pSizeInit, 
            int* pSizeBuf);

        /// <summary>
        /// Builds the FFT spec in memory sized by ippiFFTGetSize_C_32fc for the same orders, flag
        /// and hint.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInit_C_32fc(
            int orderX, 
            int orderY, 
            int flag, 
            IppHintAlgorithm hint, 
            IppiFFTSpec_C_32fc* pDFTSpec,
            int* pMemInit);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFree(void* pDFTSpec);

        /// <summary>
        /// Shifts every pixel left by value bits in place, and bits shifted past 16 are lost.
        /// Shifting 12-bit data by 4 turns 0x0FFF into 0xFFF0.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLShiftC_16u_C1IR(
            uint value,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize);

        /// <summary>
        /// Bitwise AND of pSrc into pSrcDst, pixel by pixel.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAnd_8u_C1IR(
            byte* pSrc,
            int srcStep,
            byte* pSrcDst,
            int srcDstStep,
            IppiSize roiSize);

        /// <summary>
        /// Three-buffer AND that leaves both sources unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAnd_8u_C1R(
            byte* pSrc1,
            int src1Step,
            byte* pSrc2,
            int src2Step,
            byte* pDst,
            int dstStep,
            IppiSize roiSize);

        /// <summary>
        /// Compares each pixel with value using ippCmpOp and writes 255 to pDst where the
        /// comparison holds and 0 elsewhere. The result is an 8-bit mask of the kind the C1MR calls
        /// take.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCompareC_16s_C1R(
            short* pSrc,
            int srcStep,
            short value,
            byte* pDst,
            int dstStep,
            IppiSize roiSize, 
            IppCmpOp ippCmpOp);

        /// <summary>
        /// Counts pixels whose value lies in lowerBound..upperBound, with both ends included, and
        /// writes the total to *counts. With bounds 10 and 20, pixels of 10, 15 and 20 count and 21
        /// does not.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCountInRange_8u_C1R(
            byte* pSrc,
            int srcStep,
            IppiSize roiSize,
            int* counts,
            byte lowerBound,
            byte upperBound);

        /// <summary>
        /// Forward 2-D DFT in place on interleaved complex floats. It uses a spec from
        /// ippiDFTInit_C_32fc and a work buffer of the pSizeBuf bytes reported by the size query.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTFwd_CToC_32fc_C1IR(
            Ipp32fc* pSrcDst,
            int srcDstStep,
            IppiDFTSpec_C_32fc* pDFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Inverse transform with the same spec. Whether the result is divided by the pixel count
        /// depends on the flag given at init.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTInv_CToC_32fc_C1IR(
            Ipp32fc* pSrcDst,
            int srcDstStep,
            IppiDFTSpec_C_32fc* pDFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Forward FFT in place. The ROI size is fixed by the spec's orders, so this call takes no
        /// IppiSize.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTFwd_CToC_32fc_C1IR(
            Ipp32fc* pSrcDst,
            int srcDstStep,
            IppiFFTSpec_C_32fc* pFFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Inverse in-place FFT with the same spec and buffer rules.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInv_CToC_32fc_C1IR(
            Ipp32fc* pSrcDst,
            int srcDstStep,
            IppiFFTSpec_C_32fc* pFFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Out-of-place inverse FFT that leaves pSrc unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInv_CToC_32fc_C1R(
            Ipp32fc* pSrc,
            int srcStep,
            Ipp32fc* pDst,
            int dstStep,
            IppiFFTSpec_C_32fc* pFFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Gaussian blur of a float image with a square kernel of kernelSize and the given sigma.
        /// borderType decides how pixels outside the ROI are supplied, and borderValue is used when
        /// that type asks for a constant. pBuffer is the work memory.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterGaussianBorder_32f_C1R(
            float* pSrc,
            int srcStep,
            float* pDst,
            int dstStep,
            IppiSize roiSize,
            int kernelSize,
            float sigma,
            IppiBorderType borderType,
            float borderValue,
            byte* pBuffer);

        /// <summary>
        /// Lowpass (averaging) filter with the mask size given by mask. pBuffer must hold the bytes
        /// reported by ippiFilterLowpassGetBufferSize_32f_C1R for the same roiSize and mask.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassBorder_32f_C1R(
            float* pSrc,
            int srcStep,
            float* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiMaskSize mask,
            IppiBorderType borderType,
            float borderValue,
            byte* pBuffer);

        /// <summary>
        /// 8-bit form, with its buffer sized by ippiFilterLowpassGetBufferSize_8u_C1R.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassBorder_8u_C1R(
            byte* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiMaskSize mask,
            IppiBorderType borderType,
            byte borderValue,
            byte* pBuffer);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassGetBufferSize_32f_C1R(
            IppiSize roiSize,
            IppiMaskSize mask,
            int* pBufferSize);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassGetBufferSize_8u_C1R(
            IppiSize roiSize,
            IppiMaskSize mask,
            int* pBufferSize);

        /// <summary>
        /// Maps each pixel through pTable. nBitSize sets how many source bits form the index, so
        /// the table needs 2 to the nBitSize entries, for example 4096 for 12-bit data.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            ushort* pDst, 
            int dstStep,
            IppiSize roiSize, 
            ushort* pTable, 
            int nBitSize);

        /// <summary>
        /// Same lookup producing 32-bit results from 16-bit indices.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_16u32u_C1R(
            ushort* pSrc, 
            int srcStep, 
            uint* pDst, 
            int dstStep,
            IppiSize roiSize, 
            uint* pTable, 
            int nBitSize);

        /// <summary>
        /// Four-channel 8-bit lookup. pTable points at three tables, one per color channel, each
        /// with 2 to the nBitSize entries, and the fourth channel is not written.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_8u_AC4R(
            byte* pSrc, 
            int srcStep, 
            byte* pDst,
            int dstStep,
            IppiSize roiSize, 
            byte** pTable,
            int nBitSize);

        /// <summary>
        /// 8-bit indices to 32-bit values; with nBitSize 8, the table has 256 entries.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_8u32u_C1R(
            byte* pSrc, 
            int srcStep, 
            uint* pDst, 
            int dstStep,
            IppiSize roiSize, 
            uint* pTable,
            int nBitSize);

        /// <summary>
        /// Finds the largest float and its column and row within the ROI.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMaxIndx_32f_C1R(
            float* pSrc,
            int srcStep,
            IppiSize roiSize,
            float* pMax,
            int* pIndexX,
            int* pIndexY);

        /// <summary>
        /// Mean of the 16-bit ROI, returned as a double.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            double* pMean);

        /// <summary>
        /// Writes the smallest and largest value of the ROI. The MinMax declarations that follow
        /// differ only in pixel type.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_16s_C1R(
            short* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            short* pMin, 
            short* pMax);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            IppiSize roiSize,
            ushort* pMin, 
            ushort* pMax);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_32f_C1R(
            float* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            float* pMin, 
            float* pMax);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_8u_C1R(
            byte* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            byte* pMin, 
            byte* pMax);

        /// <summary>
        /// Multiplies four-channel 16-bit pixels in place, then divides by 2 to the scaleFactor
        /// with rounding and saturation. 300 * 300 = 90000 with scaleFactor 8 gives 90000 / 256,
        /// about 351.6, which is stored as 352.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMul_16u_C4IRSfs(
            ushort* pSrc, 
            int srcStep,
            ushort* pSrcDst, 
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Multiplies the three color channels by constants. value points at three ushort values,
        /// one per channel, and the fourth channel is left unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMulC_16u_AC4IRSfs(
            ushort* value,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Maps the whole 0..65535 range linearly onto 0..255 instead of clamping, so 65535 becomes
        /// 255 and 32768 lands near 128. hint chooses between speed and accuracy.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScale_16u8u_C1R(
            ushort* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppHintAlgorithm hint);

        /// <summary>
        /// Same linear remapping from the full signed 32-bit range onto 0..255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScale_32s8u_C1R(
            int* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize,
            IppHintAlgorithm hint);

        /// <summary>
        /// Writes value only where the mask byte is non-zero.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSet_32f_C1MR(
            float value,
            float* pDst,
            int dstStep,
            IppiSize roiSize,
            byte* pMask,
            int maskStep);

        /// <summary>
        /// Fills the whole ROI with value.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSet_8u_C1R(
            byte value, 
            byte* pDst, 
            int dstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Subtracts in place as pSrcDst = pSrcDst - pSrc, then scales and saturates to the signed
        /// 16-bit range.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSub_16s_C1IRSfs(
            short* pSrc, 
            int srcStep,
            short* pSrcDst,
            int srcDstStep,
            IppiSize roiSize, 
            int scaleFactor);

        /// <summary>
        /// Unsigned form: results below zero clamp to 0, so 100 - 200 gives 0.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSub_16u_C1IRSfs(
            ushort* pSrc, 
            int srcStep,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Subtracts a constant in place with scaling and saturation to -32768..32767.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSubC_16s_C1IRSfs(
            short value,
            short* pSrcDst,
            int srcDstStep,
            IppiSize roiSize, 
            int scaleFactor);

        /// <summary>
        /// Unsigned constant subtraction that clamps at 0.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSubC_16u_C1IRSfs(
            ushort value,
            ushort* pSrcDst,
            int srcDstStep,
            IppiSize roiSize,
            int scaleFactor);

        /// <summary>
        /// Sums the ROI into a double, which holds totals far beyond int: 4096 * 4096 pixels of
        /// 65535 add up to about 1.1e12.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_16s_C1R(
            short* pSrc,
            int srcStep,
            IppiSize roiSize,
            double* pSum);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_16u_C1R(
            ushort* pSrc, 
            int srcStep, 
            IppiSize roiSize, 
            double* pSum);

        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_8u_C1R(
            byte* pSrc,
            int srcStep,
            IppiSize roiSize, 
            double* pSum);

        /// <summary>
        /// Reorders the color channels. dstOrder holds three source channel indices, so {2, 1, 0}
        /// swaps the first and third channels. The fourth channel is not written.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_AC4R(
            byte* pSrc,
            int srcStep, 
            byte* pDst, 
            int dstStep,
            IppiSize roiSize,
            int* dstOrder);

        /// <summary>
        /// Expands three-channel pixels to four channels in the order given by the four entries of
        /// dstOrder. val supplies a constant for a channel that dstOrder does not fill from the
        /// source.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_C3C4R(
            byte* pSrc,
            int srcStep, 
            byte* pDst,
            int dstStep, 
            IppiSize roiSize, 
            int* dstOrder, 
            byte val);

        /// <summary>
        /// In-place reorder of all four channels; dstOrder has four entries.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_C4IR(
            byte* pSrcDst, 
            int srcDstStep,
            IppiSize roiSize,
            int* dstOrder);

        /// <summary>
        /// Clamps in place. With a less-than operation, values below threshold are raised to it;
        /// with greater-than, values above it are lowered to it. A threshold of 1000 with
        /// greater-than turns 1500 into 1000.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_16u_C1IR(
            ushort* pSrcDst, 
            int srcDstStep,
            IppiSize roiSize, 
            ushort threshold, 
            IppCmpOp ippCmpOp);

        /// <summary>
        /// Lowers every float above threshold to threshold, in place.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_GT_32f_C1IR(
            float* pSrcDst, 
            int srcDstStep,
            IppiSize roiSize,
            float threshold);

        /// <summary>
        /// Replaces values above threshold with value rather than with the threshold itself.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_GTVal_16s_C1R(
            short* pSrc, 
            int srcStep, 
            short* pDst,
            int dstStep, 
            IppiSize roiSize, 
            short threshold, 
            short value);

        /// <summary>
        /// Two-sided replacement: values below thresholdLT become valueLT, and values above
        /// thresholdGT become valueGT. With 10/0 and 100/255, the inputs 5, 50 and 150 become 0, 50
        /// and 255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTValGTVal_16s_C1R(
            short* pSrc,
            int srcStep,
            short* pDst,
            int dstStep,
            IppiSize roiSize,
            short thresholdLT,
            short valueLT,
            short thresholdGT,
            short valueGT);

        /// <summary>
        /// Unsigned 16-bit form of the two-sided replacement.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTValGTVal_16u_C1R(
            ushort* pSrc,
            int srcStep, 
            ushort* pDst,
            int dstStep,
            IppiSize roiSize, 
            ushort thresholdLT, 
            ushort valueLT, 
            ushort thresholdGT, 
            ushort valueGT);

        /// <summary>
        /// Bitwise XOR of pSrc into pSrcDst, in place.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiXor_8u_C1IR(
            byte* pSrc, 
            int srcStep, 
            byte* pSrcDst, 
            int srcDstStep, 
            IppiSize roiSize);

        /// <summary>
        /// Forward 1-D DFT of any length, with real and imaginary parts in separate double arrays.
        /// Each array holds the length given at init.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTFwd_CToC_64f(
            double* pSrcRe,
            double* pSrcIm, 
            double* pDstRe, 
            double* pDstIm, 
            IppsDFTSpec_C_64f* pDFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Same transform on interleaved complex doubles, using its own spec type.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTFwd_CToC_64fc(
            Ipp64fc* pSrc,
            Ipp64fc* pDst, 
            IppsDFTSpec_C_64fc* pDFTSpec,
            byte* pBuffer);

        /// <summary>
        /// Size query for the split-array DFT: spec bytes, temporary init bytes and work buffer
        /// bytes for this length, flag and hint.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTGetSize_C_64f(
            int length,
            int flag, 
            IppHintAlgorithm hint, 
            int* pSizeSpec,
            int* pSizeInit,
            int* pSizeBuf);

        /// <summary>
        /// Builds the DFT spec in pDFTSpec, using pMemInit as scratch. Both are sized by
        /// ippsDFTGetSize_C_64f called with the same arguments.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTInit_C_64f(
            int length,
            int flag, 
            IppHintAlgorithm hint, 
            IppsDFTSpec_C_64f* pDFTSpec,
            int* pMemInit);

        /// <summary>
        /// Forward FFT on split arrays. The length is 2 to the order given at init.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTFwd_CToC_64f(
            double* pSrcRe,
            double* pSrcIm,
            double* pDstRe,
            double* pDstIm,
            IppsFFTSpec_C_64f* pFFTSpec,
            byte* pBuffer);
        
        /// <summary>
        /// Size query for a 1-D FFT of length 2 to the order, so order 10 means 1024 points.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTGetSize_C_64f(
            int order,
            int flag,
            IppHintAlgorithm hint, 
            int* pSpecSize,
            int* pSpecBufferSize,
            int* pBufferSize);

        /// <summary>
        /// Unlike the DFT init, this call returns the spec pointer through ppFFTSpec, placed inside
        /// the memory at pSpec. pSpecBuffer is temporary memory sized by pSpecBufferSize. Later
        /// calls use *ppFFTSpec, not pSpec.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTInit_C_64f(
            IppsFFTSpec_C_64f** ppFFTSpec,
            int order, 
            int flag, 
            IppHintAlgorithm hint,
            int* pSpec,
            int* pSpecBuffer);

        /// <summary>
        /// Releases memory from ippsMalloc_8u; this call is separate from ippFree.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void ippsFree(void* ptr);

        /// <summary>
        /// Allocates len bytes of aligned native memory, or returns null. Specs and work buffers
        /// for the calls above can be taken from here.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe byte* ippsMalloc_8u(int len);

        #endregion
        
        #endregion

        #region Legacy (Functions that exists only in Legacy dll)

        #region Ipp

        /// <summary>
        /// Initializes dispatching for the legacy computer-vision functions. Like legacy90ippiInit
        /// and legacy90ippmInit, it belongs to the legacy library and is separate from ippInit.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern IppStatus legacy90ippcvInit();

        /// <summary>
        /// Dilates an 8-bit image using a state built by legacy90ippiMorphologyInitAlloc_8u_C1R;
        /// borderType chooses how pixels beyond the ROI are supplied.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiDilateBorderReplicate_8u_C1R(
            byte* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep,
            IppiSize roiSize, 
            IppiBorderType borderType, 
            IppiMorphState* pState);

        /// <summary>
        /// Reports the work buffer size for a Gaussian filter of this ROI and kernel size.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilterGaussGetBufferSize_32f_C1R(
            IppiSize roiSize,
            int kernelSize,
            int* pBufferSize);

        /// <summary>
        /// Maximum filter: each output is the largest float under maskSize, with the mask placed by
        /// anchor. pBuffer is sized by legacy90ippiFilterMaxGetBufferSize_32f_C1R.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilterMaxBorderReplicate_32f_C1R(
            float* pSrc,
            int srcStep, 
            float* pDst,
            int dstStep,
            IppiSize roiSize,
            IppiSize maskSize,
            IppiPoint anchor,
            byte* pBuffer);

        /// <summary>
        /// The buffer size depends only on the ROI width and the mask, so one buffer serves images
        /// of any height with that width.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilterMaxGetBufferSize_32f_C1R(
            int roiWidth,
            IppiSize maskSize,
            int* pBufferSize);

        /// <summary>
        /// Releases a state created by legacy90ippiMorphologyInitAlloc_8u_C1R, once per state after
        /// its last use.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiMorphologyFree(IppiMorphState* pState);

        /// <summary>
        /// Builds a morphology state for roiWidth with the given mask and anchor and returns it
        /// through ppState. Unlike the Init calls above, the library allocates this memory itself,
        /// which is why a separate free call exists.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiMorphologyInitAlloc_8u_C1R(
            int roiWidth,
            byte* pMask,
            IppiSize maskSize,
            IppiPoint anchor,
            IppiMorphState** ppState);

        /// <summary>
        /// Expands a bit-packed image to one byte per pixel. srcBitOffset is the bit position of
        /// the first pixel within its first byte, so a row starting at the fourth bit uses offset
        /// 3.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiConvert_1u8u_C1R(
            byte* pSrc,
            int srcStep,
            int srcBitOffset,
            byte* pDst,
            int dstStep,
            IppiSize roiSize);

        /// <summary>
        /// Full 2-D convolution, whose output is (w1 + w2 - 1) by (h1 + h2 - 1). A 100x80 image
        /// with a 5x3 kernel gives 104x82, and pDst must be that large.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiConvFull_32f_C1R(
            float* pSrc1,
            int src1Step,
            IppiSize src1Size,
            float* pSrc2,
            int src2Step,
            IppiSize src2Size,
            float* pDst,
            int dstStep);

        /// <summary>
        /// Normalized cross-correlation of the template over the source; the output is the same
        /// size as the source ROI.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiCrossCorrSame_Norm_32f_C1R(
            float* pSrc,
            int srcStep,
            IppiSize srcRoiSize, 
            float* pTpl, 
            int tplStep, 
            IppiSize tplRoiSize,
            float* pDst,
            int dstStep);

        /// <summary>
        /// Like the previous call, but means are subtracted first, so a uniform brightness change
        /// does not alter the score.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiCrossCorrSame_NormLevel_32f_C1R(
            float* pSrc,
            int srcStep, 
            IppiSize srcRoiSize, 
            float* pTpl, 
            int tplStep, 
            IppiSize tplRoiSize,
            float* pDst,
            int dstStep);

        /// <summary>
        /// Dilation without border handling. The mask is placed at each output pixel by anchor, so
        /// the source must be readable around the ROI wherever the mask reaches. pMask holds
        /// maskSize bytes that are non-zero where the element is set.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiDilate_8u_C1R(
            byte* pSrc,
            int srcStep, 
            byte* pDst,
            int dstStep, 
            IppiSize dstRoiSize,
            byte* pMask,
            IppiSize maskSize,
            IppiPoint anchor);

        /// <summary>
        /// Erosion with the same mask, anchor and margin rules as legacy90ippiDilate_8u_C1R.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiErode_8u_C1R(
            byte* pSrc,
            int srcStep,
            byte* pDst,
            int dstStep, 
            IppiSize dstRoiSize,
            byte* pMask,
            IppiSize maskSize,
            IppiPoint anchor);

        /// <summary>
        /// Integer convolution: each output is the kernel-weighted sum of the source divided by
        /// divisor. A 3x3 kernel of ones with divisor 9 gives a box average, so nine pixels of 90
        /// produce 90.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilter_16s_C1R(
            short* pSrc,
            int srcStep,
            short* pDst,
            int dstStep, 
            IppiSize dstRoiSize,
            int* pKernel,
            IppiSize kernelSize,
            IppiPoint anchor,
            int divisor);

        /// <summary>
        /// Unsigned 16-bit form with the same kernel and divisor rule.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilter_16u_C1R(
            ushort* pSrc,
            int srcStep,
            ushort* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            int* pKernel,
            IppiSize kernelSize, 
            IppiPoint anchor, 
            int divisor);

        /// <summary>
        /// Float convolution takes no divisor; the kernel weights are applied directly.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilter_32f_C1R(
            float* pSrc,
            int srcStep, 
            float* pDst,
            int dstStep,
            IppiSize dstRoiSize,
            float* pKernel, 
            IppiSize kernelSize, 
            IppiPoint anchor);

        /// <summary>
        /// Median filter over maskSize placed by anchor. The source must extend around the ROI as
        /// far as the mask reaches.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiFilterMedian_16s_C1R(
            short* pSrc,
            int srcStep,
            short* pDst,
            int dstStep, 
            IppiSize dstRoiSize,
            IppiSize maskSize,
            IppiPoint anchor);

        /// <summary>
        /// Histogram with nLevels - 1 equal bins between lowerLevel and upperLevel. pHist needs
        /// nLevels - 1 entries, and pLevels receives nLevels boundaries. nLevels 5 over 0..100
        /// gives boundaries 0, 25, 50, 75 and 100.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiHistogramEven_16s_C1R(
            short* pSrc,
            int srcStep,
            IppiSize roiSize,
            int* pHist,
            int* pLevels,
            int nLevels,
            int lowerLevel, 
            int upperLevel);

        /// <summary>
        /// Unsigned 16-bit form of the even histogram.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiHistogramEven_16u_C1R(
            ushort* pSrc,
            int srcStep,
            IppiSize roiSize,
            int* pHist,
            int* pLevels,
            int nLevels,
            int lowerLevel,
            int upperLevel);

        /// <summary>
        /// Four-channel form in which the three color channels get separate histograms. Each
        /// pointer argument points at three values or arrays, one per channel.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiHistogramEven_8u_AC4R(
            byte* pSrc,
            int srcStep,
            IppiSize roiSize, 
            int** pHist,
            int** pLevels,
            int* nLevels,
            int* lowerLevel,
            int* upperLevel);

        /// <summary>
        /// 8-bit single-channel form of the even histogram.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiHistogramEven_8u_C1R(
            byte* pSrc,
            int srcStep,
            IppiSize roiSize, 
            int* pHist,
            int* pLevels,
            int nLevels,
            int lowerLevel,
            int upperLevel);

        /// <summary>
        /// Histogram whose bin boundaries are supplied in pLevels instead of being computed; pHist
        /// receives nLevels - 1 counts.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiHistogramRange_32f_C1R(
            float* pSrc,
            int srcStep, 
            IppiSize roiSize, 
            int* pHist, 
            float* pLevels, 
            int nLevels);

        /// <summary>
        /// Initializes the legacy image functions.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern IppStatus legacy90ippiInit();

        /// <summary>
        /// Piecewise-linear remap in place: pLevels lists nLevels input points and pValues their
        /// outputs, with interpolation between them. Levels 0 and 100 mapped to 0 and 1000 send 50
        /// to 500.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiLUT_Linear_16s_C1IR(
            short* pSrcDst,
            int srcDstStep, 
            IppiSize roiSize, 
            int* pValues,
            int* pLevels, 
            int nLevels);

        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiLUT_Linear_16u_C1IR(
            ushort* pSrcDst, 
            int srcDstStep, 
            IppiSize roiSize, 
            int* pValues, 
            int* pLevels, 
            int nLevels);

        /// <summary>
        /// Float form of the linear remap, with float levels and values.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiLUT_Linear_32f_C1IR(
            float* pSrcDst, 
            int srcDstStep, 
            IppiSize roiSize, 
            float* pValues, 
            float* pLevels,
            int nLevels);

        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiLUT_Linear_8u_C1IR(
            byte* pSrcDst,
            int srcDstStep, 
            IppiSize roiSize, 
            int* pValues, 
            int* pLevels, 
            int nLevels);

        /// <summary>
        /// Reports the work buffer size for a resize between these rectangles with this channel
        /// count and interpolation; the result feeds the ResizeSqrPixel calls.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeGetBufSize(
            IppiRect srcROI, 
            IppiRect dstROI, 
            int nChannel,
            int interpolation, 
            int* pSize);

        /// <summary>
        /// Resizes by mapping a source x to x * xFactor + xShift, and y likewise. A 640-wide source
        /// ROI with xFactor 0.5 fills 320 destination columns. pBuffer is sized by
        /// legacy90ippiResizeGetBufSize.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_16s_C1R(
            short* pSrc,
            IppiSize srcSize,
            int srcStep,
            IppiRect srcROI,
            short* pDst,
            int dstStep,
            IppiRect dstROI, 
            double xFactor,
            double yFactor, 
            double xShift, 
            double yShift,
            int interpolation,
            byte* pBuffer);

        /// <summary>
        /// Four-channel 16-bit resize with the same mapping; the alpha channel of the destination
        /// is left unchanged.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_16u_AC4R(
            ushort* pSrc,
            IppiSize srcSize, 
            int srcStep, 
            IppiRect srcROI,
            ushort* pDst,
            int dstStep,
            IppiRect dstROI,
            double xFactor,
            double yFactor,
            double xShift,
            double yShift,
            int interpolation,
            byte* pBuffer);

        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_16u_C1R(
            ushort* pSrc,
            IppiSize srcSize, 
            int srcStep, 
            IppiRect srcROI,
            ushort* pDst,
            int dstStep,
            IppiRect dstROI, 
            double xFactor,
            double yFactor,
            double xShift,
            double yShift, 
            int interpolation,
            byte* pBuffer);

        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_32f_C1R(
            float* pSrc,
            IppiSize srcSize, 
            int srcStep, 
            IppiRect srcROI,
            float* pDst,
            int dstStep,
            IppiRect dstROI, 
            double xFactor,
            double yFactor, 
            double xShift, 
            double yShift, 
            int interpolation,
            byte* pBuffer);

        /// <summary>
        /// 8-bit four-channel resize that leaves the destination alpha channel unchanged.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_8u_AC4R(
            byte* pSrc,
            IppiSize srcSize, 
            int srcStep,
            IppiRect srcROI,
            byte* pDst,
            int dstStep,
            IppiRect dstROI, 
            double xFactor,
            double yFactor, 
            double xShift,
            double yShift, 
            int interpolation,
            byte* pBuffer);

        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippiResizeSqrPixel_8u_C1R(
            byte* pSrc,
            IppiSize srcSize, 
            int srcStep,
            IppiRect srcROI,
            byte* pDst,
            int dstStep, 
            IppiRect dstROI, 
            double xFactor,
            double yFactor,
            double xShift, 
            double yShift,
            int interpolation, 
            byte* pBuffer);

        /// <summary>
        /// Determinant of a square widthHeight matrix. srcStride1 is the byte distance between rows
        /// and srcStride2 the distance between elements in a row, so a packed 3x3 double matrix
        /// uses 24 and 8.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippmDet_m_64f(
            double* pSrc,
            int srcStride1,
            int srcStride2,
            int widthHeight, 
            double* pBuffer, 
            double* pDst);

        /// <summary>
        /// Eigenvalues and eigenvectors of a symmetric matrix; the values go to pDstValues and the
        /// vectors are laid out by the destination strides.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern unsafe IppStatus legacy90ippmEigenValuesVectorsSym_m_64f(
            double* pSrc,
            int srcStride1,
            int srcStride2,
            double* pBuffer,
            double* pDstVectors,
            int dstStride1,
            int dstStride2,
            double* pDstValues,
            int widthHeight);

        /// <summary>
        /// Initializes the legacy matrix functions.
        /// </summary>
        [DllImport(LegacyLibName)]
        internal static extern IppStatus legacy90ippmInit();

        #endregion
        
        #endregion

        #endregion
    }
}
