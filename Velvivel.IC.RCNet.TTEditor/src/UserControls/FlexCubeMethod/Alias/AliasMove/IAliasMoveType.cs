/*
 * Declares, as an interface visible only inside its assembly, the settable row, column, depth,
 * needle, rack and position-type values of an alias move.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove
{
    /// <summary>
    /// Interface of an alias moveType.
    /// </summary>
    interface IAliasMoveType
    {
        /// <summary>
        /// Row is a string while Column is an int.
        /// </summary>
        string Row { get; set; }
        TTNeedlePosition NeedlePosition { get; set; }
        float Depth { get; set; }
        int Column { get; set; }
        TTAliasPositionType PositionType { get; set; }
        TTRackPosition RackPosition { get; set; }
    }
}
