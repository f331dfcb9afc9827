namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// Enumeration Containing the list of Old vial racks.
    /// </summary>
    public enum OldRackType
    {
        /// <summary>
        /// 48 Vials
        /// </summary>
        [EnumDescription("48 Vials")]
        Vials48 = 39,

        /// <summary>
        /// 2*48 vials
        /// </summary>
        [EnumDescription("2 x 48 Vials")]
        Vials96 = 33,
    }
}
