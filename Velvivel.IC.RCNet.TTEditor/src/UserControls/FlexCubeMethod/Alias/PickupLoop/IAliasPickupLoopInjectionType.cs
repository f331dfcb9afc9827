/*
 * Settings contract for a pickup-loop injection step. It matches the partial-loop contract, except
 * that TransportVolume takes the place of RinsingVolume.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop
{
    public interface IAliasPickupLoopInjectionType
    {
        bool AirSegment { get; set; }
        bool HeadSpacePressure { get; set; }
        float NeedleHeight { get; set; }
        /// <summary>
        /// This is an integer, like the volumes in the other loop contracts, and this interface
        /// sets no range on it.
        /// </summary>
        int TransportVolume { get; set; }
        int InjectionVolume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
        bool WashAfterInjection { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasInjectionVolumeInput VolumeInput { get; set; }
    }
}
