/*
 * Border handling kinds 0 to 7, plus in-memory bit flags combined with them.
 */
namespace NORVOLOR.Ipp
{
    public enum IppiBorderType
    {
        Unknown         = 0,
        Replicated      = 1,
        Wrap            = 2,
        Mirror          = 3,
        MirrorR         = 4,
        Default         = 5,
        Const           = 6,
        Transp          = 7,
        InMemTop        = 0x10,
        InMemBottom     = 0x20,
        InMemLeft       = 0x40,
        InMemRight      = 0x80,
        /// <summary>
        /// Union of the four side flags above: 0x10|0x20|0x40|0x80 = 0xF0; FirstStageInMem does the
        /// same one hex digit higher.
        /// </summary>
        InMem           = 0xF0,

        FirstStageInMemTop   = 0x100,
        FirstStageInMemBottom = 0x200,
        FirstStageInMemLeft  = 0x400,
        FirstStageInMemRight = 0x800,
        FirstStageInMem      = 0xF00,
    }
}
