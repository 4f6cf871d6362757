/*
 * Single-precision complex number with public fields, compared by exact component equality and
 * printed as its two parts.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps re before im in memory, so an array of these reads as interleaved
    /// float pairs through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Ipp32fc : IEquatable<Ipp32fc>
    {
        public Ipp32fc(float re, float im)
        {
            this.re = re;
            this.im = im;
        }

        public float re;
        public float im;

        public static bool operator ==(Ipp32fc lhs, Ipp32fc rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Ipp32fc lhs, Ipp32fc rhs)
        {
            return !lhs.Equals(rhs);
        }

        public override bool Equals(object obj)
        {
            return obj is Ipp32fc && this.Equals((Ipp32fc)obj);
        }

        public bool Equals(Ipp32fc other)
        {
            // Exact float comparison: a value holding NaN is never equal to itself, while 0 and -0
            // compare equal.
            return other.re == re && other.im == im;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return $"re = {re}, im = {im}";
        }
    }
}
