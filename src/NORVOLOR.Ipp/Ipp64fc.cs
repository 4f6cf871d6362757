/*
 * Double-precision complex number with public fields, compared by exact component equality and
 * printed as its two parts.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps re before im in memory, so an array of these reads as interleaved
    /// double pairs through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Ipp64fc : IEquatable<Ipp64fc>
    {
        public Ipp64fc(double re, double im)
        {
            this.re = re;
            this.im = im;
        }

        public double re;
        public double im;

        public static bool operator ==(Ipp64fc lhs, Ipp64fc rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Ipp64fc lhs, Ipp64fc rhs)
        {
            return !lhs.Equals(rhs);
        }

        public override bool Equals(object obj)
        {
            return obj is Ipp64fc && this.Equals((Ipp64fc)obj);
        }

        public bool Equals(Ipp64fc other)
        {
            // Exact double comparison: a value holding NaN is never equal to itself, while 0 and
            // -0 compare equal.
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
