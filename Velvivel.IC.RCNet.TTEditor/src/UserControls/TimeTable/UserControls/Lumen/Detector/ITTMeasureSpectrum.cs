namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector
{
    /// <summary>
    /// The spectrum measurement has no parameters of its own.
    /// </summary>
    public interface ITTMeasureSpectrum
    {
    }
}
