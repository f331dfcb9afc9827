/*
 * Holds the start position of a syringe switch step, typed as a syringe port value.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe
{
    public interface IAliasSyringeSwitchPositionType
    {
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe.TTAliasSyringePort StartPosition { get; set; }
    }
}
