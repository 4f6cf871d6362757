/*
 * Wraps native Fourier transform specification structures in SafeHandle subclasses, so their
 * unmanaged memory is freed when the handle is disposed or finalized. Each constructor rejects
 * FourierFlag.Unknown, asks the native library for spec, init and work-buffer sizes, allocates
 * those blocks, initializes the spec, frees the init block, and stores the spec pointer as the
 * handle. The work buffer lives as long as the handle and is exposed internally through
 * WorkBuffer. ReleaseHandle frees the work buffer first and then the spec. The base class's static
 * constructor runs IppUtils.Init before any handle is built.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

using NORVOLOR.Ipp.Native;

namespace NORVOLOR.Ipp
{
    /// <summary>
    /// Base for every spec handle here; it supplies the zero-means-invalid rule shared by the
    /// subclasses.
    /// </summary>
    public abstract class FourierSpecHandle : SafeHandle
    {
        static FourierSpecHandle()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Starting at IntPtr.Zero with ownsHandle true means ReleaseHandle runs only after a
        /// subclass has called SetHandle with a real spec pointer.
        /// </summary>
        protected FourierSpecHandle() : base(IntPtr.Zero, true)
        {
        }

        /// <summary>
        /// While the handle is zero, SafeHandle skips ReleaseHandle, so a constructor that throws
        /// before SetHandle never reaches the release code.
        /// </summary>
        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }
    }

    #region Double precision Fourier transform

    public class DFTSpecHandle_C_64f : FourierSpecHandle
    {

        public unsafe DFTSpecHandle_C_64f(Int32 order, FourierFlag flag, IppHintAlgorithm hint)
        {
            // The flag check comes before any native allocation, so throwing here leaves nothing
            // to release.
            if (flag == FourierFlag.Unknown)
            {
                throw new ArgumentException("Value of FourierFlag not initialised.", "flag");
            }

            Int32 specSize;
            Int32 initSize;
            Int32 bufferSize;
            // One call reports all three sizes in bytes for this order, flag and hint; the
            // allocations below depend on them.
            IppStatus result = UnsafeNativeMethods.ippsDFTGetSize_C_64f(order, (Int32)flag, hint,
				&specSize, &initSize, &bufferSize);
            IppUtils.VerifyIppStatus(result);

            UnsafeNativeMethods.IppsDFTSpec_C_64f* pSpec = (UnsafeNativeMethods.IppsDFTSpec_C_64f*)UnsafeNativeMethods.ippMalloc(specSize);
            void* pInitBuf = null;
            // A zero init size means the library needs no scratch memory for initialization, and
            // pInitBuf stays null.
            if (initSize > 0)
            {
                pInitBuf = UnsafeNativeMethods.ippMalloc(initSize);
            }

            if (bufferSize > 0)
            {
                // The work buffer goes into the field before SetHandle, so ReleaseHandle can find
                // it later.
                workBuffer = (byte*)UnsafeNativeMethods.ippMalloc(bufferSize);
            }

            result = UnsafeNativeMethods.ippsDFTInit_C_64f(order, (Int32)flag, hint, pSpec, (Int32*)pInitBuf);
            IppUtils.VerifyIppStatus(result);

            // The init block is freed right after initialization because it is not kept in any
            // field.
            if (initSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuf);
            }

            // Storing the spec pointer last makes the handle valid only after initialization has
            // succeeded.
            SetHandle((IntPtr)pSpec);
        }

        internal unsafe byte* WorkBuffer
        { 
            get { return workBuffer; }
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
			// workBuffer is null when the library asked for no work buffer, and the null check
			// skips freeing it then.
			if (workBuffer != null)
            {
                UnsafeNativeMethods.ippFree(workBuffer);
            }
           
			UnsafeNativeMethods.ippsFree(this.handle.ToPointer());
			return true;
		}

        private unsafe byte* workBuffer;
	}
    #endregion

    #region Double precision fast Fourier transform

	public class FFTSpecHandle_C_64f : FourierSpecHandle
    {

        public unsafe FFTSpecHandle_C_64f(Int32 order, FourierFlag flag, IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Unknown)
            {
                throw new ArgumentException("Value of FourierFlag not initialised.", "flag");
            }

			Int32 specSize;
            Int32 initSize;
            Int32 bufferSize;
            IppStatus result = UnsafeNativeMethods.ippsFFTGetSize_C_64f(order, (Int32)flag, hint,
				&specSize, &initSize, &bufferSize);
            IppUtils.VerifyIppStatus(result);

            // This block is only raw storage handed to the library; the handle keeps the pointer
            // returned through pSpecAlloc instead.
            void* pSpec = UnsafeNativeMethods.ippMalloc(specSize);
            void* pInitBuf = null;
            if (initSize > 0)
            {
                pInitBuf = UnsafeNativeMethods.ippMalloc(initSize);
            }

            if (bufferSize > 0)
            {
                workBuffer = (byte*)UnsafeNativeMethods.ippMalloc(bufferSize);
            }

			// The init call writes the usable spec pointer here, and that pointer, not pSpec,
			// becomes the handle.
			UnsafeNativeMethods.IppsFFTSpec_C_64f* pSpecAlloc;
            result = UnsafeNativeMethods.ippsFFTInit_C_64f(&pSpecAlloc, order, (Int32)flag, hint,
				(Int32*)pSpec, (Int32*)pInitBuf);
            IppUtils.VerifyIppStatus(result);

            if (initSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuf);
            }

            SetHandle((IntPtr)pSpecAlloc);
        }

        internal unsafe byte* WorkBuffer
        { get { return workBuffer; } }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if (workBuffer != null)
            {
                UnsafeNativeMethods.ippFree(workBuffer);
            }

            UnsafeNativeMethods.ippsFree(this.handle.ToPointer());
	        return true;
        }

        private unsafe byte* workBuffer;
	}
    #endregion
    #region Fourier transform C32 float

				public class FFTSpecHandle_C_32fc : FourierSpecHandle
    {

	    public unsafe FFTSpecHandle_C_32fc(Int32 width, Int32 height, FourierFlag flag, IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Unknown)
            {
                throw new ArgumentException("Value of FourierFlag not initialised.", "flag");
            }

            Width = width;
            Height = height;
            // Orders come from the base-2 logarithm of each side: a width of 256 gives 8, and
            // because the cast drops any fraction, 300 (log2 about 8.2) also gives 8.
            OrderX = (int)Log2(width);
            OrderY = (int)Log2(height);

			Int32 specSize;
            Int32 initSize;
            Int32 bufferSize;
            IppStatus result =
				UnsafeNativeMethods.ippiFFTGetSize_C_32fc(OrderX, OrderY, (Int32)flag, hint,
				&specSize, &initSize, &bufferSize);
            IppUtils.VerifyIppStatus(result);

            UnsafeNativeMethods.IppiFFTSpec_C_32fc* pSpec = (UnsafeNativeMethods.IppiFFTSpec_C_32fc*)UnsafeNativeMethods.ippMalloc(specSize);
            void* pInitBuf = null;
            if (initSize > 0)
            {
                pInitBuf = UnsafeNativeMethods.ippMalloc(initSize);
            }

            if (bufferSize > 0)
            {
                workBuffer = (byte*)UnsafeNativeMethods.ippMalloc(bufferSize);
            }

            // The spec is built from OrderX and OrderY rather than from Width and Height.
            result = UnsafeNativeMethods.ippiFFTInit_C_32fc(OrderX, OrderY, (Int32)flag, hint, pSpec,
				(Int32*)pInitBuf);
            IppUtils.VerifyIppStatus(result);

            if (initSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuf);
            }

            SetHandle((IntPtr)pSpec);
        }

        internal unsafe byte* WorkBuffer
        {
            get { return workBuffer; }
        }

        /// <summary>
        /// Base-2 orders passed to the native size and init calls; they can differ from log2 of
        /// Width and Height when a side is not a power of two.
        /// </summary>
        public Int32 OrderX { get; private set; }
        public Int32 OrderY { get; private set; }

        /// <summary>
        /// The sizes as given to the constructor, kept for callers.
        /// </summary>
        public Int32 Width { get; private set; }
        public Int32 Height { get; private set; }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if (workBuffer != null)
            {
                UnsafeNativeMethods.ippFree(workBuffer);
            }

            // The result reports success only when the native free returns NoError, so SafeHandle
            // sees any release failure.
            IppStatus result = UnsafeNativeMethods.ippiFree(this.handle.ToPointer());
			return (result == IppStatus.NoError);
		}

        /// <summary>
        /// Computes the logarithm by change of base, as ln(value) / ln(2); for example, 1024 gives
        /// 10.
        /// </summary>
        private double Log2(double value)
        {
            return Math.Log(value) / Math.Log(2);
        }

        private unsafe byte* workBuffer;
	}
    #endregion

    #region Complex DFT 32f float

	public class DFTSpecHandle_C_32fc : FourierSpecHandle
    {

        public unsafe DFTSpecHandle_C_32fc(Int32 width, Int32 height, FourierFlag flag,
			IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Unknown)
            {
                throw new ArgumentException("Value of FourierFlag not initialised.", "flag");
            }

            Width = width;
			Height = height;

			Int32 specSize;
            Int32 initSize;
            Int32 bufferSize;
			// The two-dimensional DFT spec is sized from the image dimensions directly, so no
			// orders are computed here.
			IppiSize roiSize = new IppiSize(width, height);
			IppStatus result = UnsafeNativeMethods.ippiDFTGetSize_C_32fc(roiSize, (Int32)flag, hint,
				&specSize, &initSize, &bufferSize);
            IppUtils.VerifyIppStatus(result);

            UnsafeNativeMethods.IppiDFTSpec_C_32fc* pSpec = (UnsafeNativeMethods.IppiDFTSpec_C_32fc*)UnsafeNativeMethods.ippMalloc(specSize);
            void* pInitBuf = null;
            if (initSize > 0)
            {
                pInitBuf = UnsafeNativeMethods.ippMalloc(initSize);
            }

            if (bufferSize > 0)
            {
                workBuffer = (byte*)UnsafeNativeMethods.ippMalloc(bufferSize);
            }

            result = UnsafeNativeMethods.ippiDFTInit_C_32fc(roiSize, (Int32)flag, hint, pSpec,
				(Int32*)pInitBuf);
            IppUtils.VerifyIppStatus(result);

            if (initSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuf);
            }

            SetHandle((IntPtr)pSpec);
        }

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if (workBuffer != null)
            {
                UnsafeNativeMethods.ippFree(workBuffer);
            }

            IppStatus result = UnsafeNativeMethods.ippiFree(this.handle.ToPointer());
			return (result == IppStatus.NoError);
        }

        internal unsafe byte* WorkBuffer
        { get { return workBuffer; } }

        public Int32 Width { get; private set; }
        public Int32 Height { get; private set; }

        private unsafe byte* workBuffer;
    }
    #endregion
}
