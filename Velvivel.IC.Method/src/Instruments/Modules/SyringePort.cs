namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Syringe Port to connect with syringe valve
    /// </summary>
    public enum SyringePort
    {
        /// <summary>
        /// Needle.
        /// </summary>
        [EnumDescription("Needle")]
        Needle = 0,

        /// <summary>
        /// Wash.
        /// </summary>
        [EnumDescription("Wash")]
        Wash = 1,

        /// <summary>
        /// Wast.
        /// </summary>
        [EnumDescription("Waste")]
        Waste = 2,
    }
}
