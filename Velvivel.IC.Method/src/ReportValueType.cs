namespace Velvivel.IC.Method
{
    /// <summary>
    /// Report value type enum. EmpowerXml writes the member name as the field's type attribute.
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
