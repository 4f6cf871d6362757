/*
 * Eigen decomposition and determinant of a square double matrix through native routines. The
 * decomposition first takes the determinant and, when it is nonzero but tiny, scales the matrix up
 * in place. It then decomposes the matrix and divides the eigenvalues and the source back by the
 * same factor.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using NORVOLOR.Ipp.Native;

    public static class MatrixOperations
    {
        static MatrixOperations()
        {
            IppUtils.Init();
        }

        public static unsafe void EigenValuesVectorsSym_64f_oi(double* pSrc, int stride, double* pValues, double* pVectors)
        {
            double[] buffer = new double[stride * stride];
            int elementSize = sizeof(double);
            // Byte distance between rows of the n × n matrix, where n is stride; elements in a row
            // sit elementSize bytes apart, so storage is dense row-major.
            int strideStepSize = stride * elementSize;

            double det = IppmDet_64f(pSrc, stride);

            bool scaled = false;
            double scale = 1.0;

            // Zero skips scaling, as the factor would divide by zero. Example: stride 2, det 1e-12
            // gives scale = sqrt(587.4) ≈ 24.24; scaling every element by s multiplies det by s^n,
            // lifting it to about 5.874e-10.
            if (det != 0 && Math.Abs(det) < 0.0000000005874)
            {
                scaled = true;
                scale = Math.Pow(0.0000000005874 / Math.Abs(det), 1 / (double)stride);

                for (int i = 0; i < stride * stride; ++i)
                {
                    pSrc[i] = pSrc[i] * scale;
                }
            }

            fixed (double* pBuffer = buffer)
            {
                // If this throws, pSrc is left scaled.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.legacy90ippmEigenValuesVectorsSym_m_64f(pSrc, strideStepSize, elementSize, pBuffer, pVectors, strideStepSize, elementSize, pValues, stride));

                if (scaled)
                {
                    for (int i = 0; i < stride; ++i)
                    {
                        pValues[i] = pValues[i] / scale;
                    }

                    for (int i = 0; i < stride * stride; ++i)
                    {
                        pSrc[i] = pSrc[i] / scale;
                    }
                }
            }
        }

        private static unsafe double IppmDet_64f(double* pSrc, int stride)
        {
            double[] buffer = new double[stride * (stride + 1)];
            int elementSize = sizeof(double);
            int strideStepSize = stride * elementSize;
            double det = 0;

            fixed (double* pBuffer = buffer)
            {
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.legacy90ippmDet_m_64f(pSrc, strideStepSize, elementSize, stride, pBuffer, &det));
            }

            return det;
        }
    }
}
