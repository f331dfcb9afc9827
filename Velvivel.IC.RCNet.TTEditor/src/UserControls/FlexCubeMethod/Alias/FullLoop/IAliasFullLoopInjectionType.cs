/*
 * Settings contract for a full-loop injection step: two flags, a float needle height, an integer
 * rinsing volume, the syringe speed, and a flag for washing after injection.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop
{
    public interface IAliasFullLoopInjectionType
    {
        bool AirSegment { get; set; }
        bool HeadSpacePressure { get; set; }
        float NeedleHeight { get; set; }
        int RinsingVolume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
        bool WashAfterInjection { get; set; }
    }
}
