namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Enumerations of the Virgo method editor.
    /// </summary>
    internal static class Enums
    {
        /// <summary>
        /// The four pumps of a Virgo, by their zero-based position (pump number minus one).
        /// </summary>
        internal enum Pump
        {
            Pump1,
            Pump2,
            Pump3,
            Pump4
        }
    }
}
