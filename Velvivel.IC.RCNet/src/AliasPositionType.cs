namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Various alias position alternatives
    /// </summary>
    public enum AliasPositionType
    {
        /// <summary>
        /// Values are implicit from 0, so inserting a member shifts every later value.
        /// </summary>
        VialFromSequence,
        Rack,
        Waste,
        Wash,
        VialFromSequencePlusOne,
        NextVialFromSequence
    }
}
