/*
 * Syringe start position as an int; TTAliasSyringePort numbers Wash 1, Needle 2 and Waste 3.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    public interface ITTAliasSyringeSwitchPosition
    {
        int StartPosition { get; set; }
    }

    public enum TTAliasSyringePort { Needle = 2, Waste = 3, Wash = 1 }
}
