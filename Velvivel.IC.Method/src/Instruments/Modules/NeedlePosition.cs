namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Nedlpositions used with normal hirarchical Sampler.
    /// </summary>
    public enum NeedlePosition
    {
        /// <summary>
        /// Itermediate position above rack, sample cooling and wash vial
        /// </summary>
        [EnumDescription("Top")]
        Top = 3,

        /// <summary>
        /// Position to aspirate or dispense sample
        /// </summary>
        [EnumDescription("Bottom")]
        Bottom = 5,

        /// <summary>
        /// Position to wash with inner or outer fluid. The needle will never go deeper than 1.5 cm below the top.
        /// </summary>
        [EnumDescription("Wash")]
        Wash = 1,

        /// <summary>
        /// Position to aspirate or dispense in wash vial. Normally just used with a dosino.
        /// </summary>
        [EnumDescription("Waste")]
        Waste = 2,

        /// <summary>
        /// Position used with a dosino to get close to the rack for water for dilution.
        /// </summary>
        [EnumDescription("Exchange")]
        Exchange = 4,
    }
}
