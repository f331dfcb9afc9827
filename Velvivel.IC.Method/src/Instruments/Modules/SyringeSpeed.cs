namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Syringe motion speeds. The values run 1 to 3, from Slow to Fast, and none of them is zero.
    /// </summary>
    public enum SyringeSpeed
    {
        /// <summary>
        /// Slow syringe motion.
        /// </summary> 
        [EnumDescription("Slow")]
        Slow = 1,

        /// <summary>
        /// Normal syringe motion.
        /// </summary> 
        [EnumDescription("Normal")]
        Normal = 2,

        /// <summary>
        /// Fast syringe motion.
        /// </summary> 
        [EnumDescription("Fast")]
        Fast = 3,
    }
}
