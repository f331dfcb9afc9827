/*
 * Scan lines settings: index, input signal text, and a double timeout with a UseTimeOut flag.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox
{
    public interface ITTScanLines
    {
        int Index { get; set; }

        string InputSignal { get; set; }

        double TimeOut { get; set; }

        bool UseTimeOut { get; set; }
    }
}
