namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Report value type enum.
    /// </summary>
    public enum ReportValueType
    {
        /// <summary>
        /// Tells a reader whether a reported value is text, floating point or integer.
        /// </summary>
        String,
        Float,
        Int
    };
}
