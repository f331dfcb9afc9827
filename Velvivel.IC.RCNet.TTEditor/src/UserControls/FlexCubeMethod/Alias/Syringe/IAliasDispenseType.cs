/*
 * Settings for a syringe dispense step: an integer volume, the syringe port and the speed. Unlike
 * the aspirate contract, it has no volume-input choice.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public interface IAliasDispenseType
    {
        int Volume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasSyringePort SyringePort { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
    }
}
