/*
 * Wait settings that hold a single double wait time.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.General
{
    public interface ITTWait
    {
        double WaitTime { get; set; }
    }
}
