/*
 * Settings for a syringe eject step: only a port and a speed, with no volume member.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public interface IAliasEjectType
    {
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasSyringePort SyringePort { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeSpeed SyringeSpeed { get; set; }
    }
}
