namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Syringe motions a sampler step can take. The numbers are set by hand, so they stay fixed if
    /// the members are reordered.
    /// </summary>
    public enum SyringeMode
    {
        /// <summary>
        /// Fill syringe
        /// </summary> 
        [EnumDescription("Fill")]
        Fill = 1,

        /// <summary>
        /// Eject syringe
        /// </summary>
        [EnumDescription("Eject")]
        Eject = 0,

        /// <summary>
        /// Aspirate syringe
        /// </summary>
        [EnumDescription("Aspirate")]
        Aspirate = 2,

        /// <summary>
        /// Dispense syringe
        /// </summary>
        [EnumDescription("Dispense")]
        Dispense = 3,
    }
}
