/*
 * Set lines settings: index, output signal text and an int pulse length.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox
{
    public interface ITTSetLines
    {
        int Index { get; set; }

        string OutputSignal { get; set; }

        int PulseLength { get; set; }
    }
}
