namespace NORVOLOR.Ipp
{
    /// <summary>
    /// LZO compression methods
    /// </summary>
    internal enum IppLZOMethod
    {
        /// <summary>
        /// Single-thread, 64k-ptr, O(N)
        /// </summary>
        LZO1XST,
        /// <summary>
        /// Multi-thread,  64k-ptr, O(N)
        /// </summary>
        LZO1XMT,
        /// <summary>
        /// Single-thread, 4 Gb,    O(N)
        /// </summary>
        LZO1X1ST
    }
}
