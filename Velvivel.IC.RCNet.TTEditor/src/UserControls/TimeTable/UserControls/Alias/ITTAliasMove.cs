/*
 * Move settings: position type, rack and needle position, depth, and a location with an int column
 * and a string row.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    internal interface ITTAliasMove
    {
        int PositionType { get; set; }

        int RackPosition { get; set; }

        int NeedlePosition { get; set; }

        float Depth { get; set; }

        int Column { get; set; }

        string Row { get; set; }
    }
}
