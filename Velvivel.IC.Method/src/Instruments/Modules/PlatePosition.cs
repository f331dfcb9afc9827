namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// PlatePosition indicates position of rack on hirerarchical sampler.
    /// </summary>
    public enum PlatePosition
    {
        /// <summary>
        /// Left rack position. Normally name Left-Plate.
        /// </summary>
        [EnumDescription("L")]
        Left = 10,

        /// <summary>
        /// Right rack position. Normally name Right-Plate.
        /// </summary>
        [EnumDescription("R")]
        Right = 1,
    }
}
