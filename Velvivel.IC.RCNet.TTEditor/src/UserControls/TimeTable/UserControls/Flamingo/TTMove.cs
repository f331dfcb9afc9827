/*
 * Flamingo move settings held as ints: position type, external position, depth, vial and lift
 * position. The enums below, TTPositionType, TTExternalPositionType and TTLiftPosition, share
 * those names.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo
{
    internal interface ITTMove
    {
        int PositionType { get; set; }

        int ExternalPosition { get; set; }

        int Depth { get; set; }

        int Vial { get; set; }

        int LiftPosition { get; set; }
    }

    public enum TTPositionType { VialFromSequence, VialFromMethod, ExternalPosition, NextVialFromSequence, VialFromSequencePlusOne }

    /// <summary>
    /// Starts at 1, so 0 is not a named external position.
    /// </summary>
    public enum TTExternalPositionType { Rinse = 1, Disposal = 2, Special = 3, Standard = 4 }

    public enum TTLiftPosition { Home = 0, Work = 1, UserDefined = 2 }
}
