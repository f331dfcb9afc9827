/*
 * Move step settings: integer vial and depth, plus external position, lift position and position
 * type. Unlike the pump and stirrer contracts, it extends no base interfaces.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move
{
    public interface IMoveType
    {
        int Vial { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTExternalPositionType ExternalPosition { get; set; }
        int Depth { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTLiftPosition LiftPosition { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo.TTPositionType PositionType { get; set; }
    }
}
