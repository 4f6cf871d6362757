/*
 * Image width and height pair with sequential layout, compared by both fields and printed as
 * labelled values.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Width is stored before height in memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IppiSize : IEquatable<IppiSize>
    {
        /// <summary>
        /// No range check: zero or negative sizes are stored as given.
        /// </summary>
        public IppiSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width;
        public int height;

        public static bool operator ==(IppiSize lhs, IppiSize rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(IppiSize lhs, IppiSize rhs)
        {
            return !lhs.Equals(rhs);
        }

        public override bool Equals(object obj)
        {
            return obj is IppiSize && this.Equals((IppiSize)obj);
        }

        public bool Equals(IppiSize other)
        {
            // Both dimensions must match, so IppiSize(2, 3) differs from IppiSize(3, 2).
            return other.width == width && other.height == height;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return $"width = {width}, height = {height}";
        }
    }
}
