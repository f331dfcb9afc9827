namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Different options of rack targets.
    /// </summary>
    public enum RackPosition
    {
        /// <summary>
        /// Convert from AliasPositionType by name, not by number. NextVialFromSequence is 3 here
        /// but 5 there.
        /// </summary>
        VialFromSequence,
        VialFromMethod,
        ExternalPosition,
        NextVialFromSequence,
        VialFromSequencePlusOne
    }

    /// <summary>
    /// Rack movement target types.
    /// </summary>
    public enum RackPositionType
    {
        Rack,
        ExternalPosition
    }
}
