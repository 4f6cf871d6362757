using System;

using NORVOLOR.Ipp.Native;

namespace NORVOLOR.Ipp
{
    /// <summary>
    /// Lossless Data Compression 
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// Runs IppUtils.Init before any member is used, so the native library is set up before the
        /// first call.
        /// </summary>
        static Compression()
        {
            IppUtils.Init();
        }

        #region LZO

        /// <summary>
        /// Compresses a memory block with the LZO1XMT algorithm.
        /// </summary>
        /// <param name="pSrc">pointer to the source (uncompressed) block.</param>
        /// <param name="srcLength">size in bytes of the source block.</param>
        /// <param name="pDst">pointer to the destination (compressed) buffer.</param>
        /// <param name="dstLength">capacity of destination buffer in bytes.</param>
        /// <returns>size in bytes of the compressed block pDst.</returns>
        public static unsafe Int32 LzoCompress(byte* pSrc, Int32 srcLength, byte* pDst, Int32 dstLength)
        {
            UInt32 requiredSize;
            // srcLength must not be negative; the unchecked cast to UInt32 would turn it into a
            // huge size.
            IppStatus result = UnsafeNativeMethods.ippsEncodeLZOGetSize(
                IppLZOMethod.LZO1XMT, (UInt32)srcLength, &requiredSize);
            IppUtils.VerifyIppStatus(result);

            // The encoder state is sized from the query above and is freed in the finally block
            // even when initialisation or encoding fails.
            UnsafeNativeMethods.IppLZOState_8u* pState = (UnsafeNativeMethods.IppLZOState_8u*)UnsafeNativeMethods.ippsMalloc_8u((Int32)requiredSize);
            try
			{
	            result = UnsafeNativeMethods.ippsEncodeLZOInit_8u(IppLZOMethod.LZO1XMT, (UInt32)srcLength, 
		            pState);
	            IppUtils.VerifyIppStatus(result);

	            // actualSize goes in as the capacity of pDst and comes back as the number of bytes
	            // written, which is what is returned.
	            UInt32 actualSize = (UInt32)dstLength;
	            result = UnsafeNativeMethods.ippsEncodeLZO_8u(pSrc, (UInt32)srcLength, pDst, &actualSize,
		            pState);
	            IppUtils.VerifyIppStatus(result);

	            return (Int32)actualSize;
            }
            finally
            {
	            UnsafeNativeMethods.ippsFree(pState);
            }
        }

        /// <summary>
        /// Decompresses a memory block compressed by the LzoCompress method.
        /// </summary>
        /// <param name="pSrc">pointer to the source (compressed) block.</param>
        /// <param name="srcLength">size in bytes of the source block.</param>
        /// <param name="pDst">pointer to the destination (uncompressed) buffer.</param>
        /// <param name="dstLength">size of destination buffer.</param>
        /// <returns>size in bytes of the decompressed block pDst.</returns>
        public static unsafe Int32 LzoDecompress(byte* pSrc, Int32 srcLength, byte* pDst, Int32 dstLength)
        {
			// dlength is in and out: it starts as the capacity of pDst and holds the decompressed
			// length after the call.
			UInt32 dlength = (UInt32)dstLength;
            IppStatus result = UnsafeNativeMethods.ippsDecodeLZO_8u(pSrc, (UInt32)srcLength, pDst, &dlength);
            IppUtils.VerifyIppStatus(result);

			return (Int32)dlength;
        }

        #endregion
    }
}
