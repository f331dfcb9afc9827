/*
 * Event settings that hold only a settable name.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events
{
    public interface ITTEvent
    {
        string Name { get; set; }
    }
}
