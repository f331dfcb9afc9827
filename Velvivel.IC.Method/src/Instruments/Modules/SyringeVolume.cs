namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Syringe sizes in microlitres. Each value equals its volume, so Vol500 converts to the number
    /// 500.
    /// </summary>
    public enum SyringeVolume
    {
        /// <summary>
        ///  250 µL syringe
        /// </summary>
        [EnumDescription("250")]
        Vol250 = 250,

        /// <summary>
        ///  500 µL syringe
        /// </summary>
        [EnumDescription("500")]
        Vol500 = 500,

        /// <summary>
        ///  1000 µL syringe
        /// </summary>
        [EnumDescription("1000")]
        Vol1000 = 1000,
    }
}
