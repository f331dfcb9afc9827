/*
 * Absorbance detector settings that hold a single int channel.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector
{
    public interface ITTAbsorbanceDetector
    {
        int Channel { get; set; }
    }
}
