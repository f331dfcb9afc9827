/*
 * Settings contract for a partial-loop injection step. It has every member of the full-loop
 * contract, plus an integer injection volume and a VolumeInput value of the time-table injection
 * volume input type.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop
{
    public interface IAliasPartialLoopInjectionType
    {
        bool AirSegment { get; set; }
        bool HeadSpacePressure { get; set; }
        float NeedleHeight { get; set; }
        int RinsingVolume { get; set; }
        int InjectionVolume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
        bool WashAfterInjection { get; set; }
        /// <summary>
        /// Pairs with InjectionVolume. The pickup-loop contract uses the same volume input type.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasInjectionVolumeInput VolumeInput { get; set; }
    }
}
