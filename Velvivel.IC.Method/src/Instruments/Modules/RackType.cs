namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Enumeration overview of Samplc Rack Types avaliable.
    /// </summary>
    public enum RackType
    {
        /// <summary>
        /// 48 Vials
        /// </summary>
        [EnumDescription("48 Vials")]
        Vials48 = 3,

        /// <summary>
        /// 12 Vials
        /// </summary>
        [EnumDescription("12 Vials")]
        Vials12 = 4,

        /// <summary>
        /// 96 Well Low
        /// </summary>
        [EnumDescription("96 Well Low")]
        Well96Low = 0,

        /// <summary>
        /// 96 Well High
        /// </summary>
        [EnumDescription("96 Well High")]
        Well96High = 1,

        /// <summary>
        /// 384 Well Low
        /// </summary>
        [EnumDescription("384 Well Low")]
        Well384Low = 2,

        /// <summary>
        /// None
        /// </summary>
        [EnumDescription("None")]
        None = 5,
    }
}
