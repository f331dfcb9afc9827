/*
 * Settings for a syringe aspirate step: an integer volume, the syringe port, the syringe speed and
 * how the volume is entered. The dispense contract lacks only the volume input.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public interface IAliasAspirateType
    {
        int Volume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasSyringePort SyringePort { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeVolumeInput VolumeInput { get; set; }
    }
}
