// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
namespace MelviRix.Data.Core
{
    /// <summary>
    /// Value types of math channels
    /// </summary>
    public enum MathChValueType
    {
        /// <summary>Bit that marks a calculated channel number</summary>
        calculus = 0x40000000,
    }
}
