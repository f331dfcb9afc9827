namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// Possible parameters for the start and stop functions.
    /// </summary>
    public enum StartStopParameter
    {
        /// <summary>
        /// Only two values; the order gives Start the value 0.
        /// </summary>
        Start,
        Stop,
    }
}
