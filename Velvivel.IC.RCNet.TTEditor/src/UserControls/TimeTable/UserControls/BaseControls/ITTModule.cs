/*
 * A module setting with an int rate and an on/off switch.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.BaseControls
{
    public interface ITTModule
    {
        int Rate { get; set; }
        bool OnOff { get; set; }
    }
}
