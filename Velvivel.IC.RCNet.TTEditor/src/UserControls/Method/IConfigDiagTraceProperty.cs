namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Properties of one diagnostic trace held in the configuration.
    /// </summary>
    public interface IConfigDiagTraceProperty : IConfigPart
    {
        int RawdataChannel { get; }
        string TraceName { get; }
        double YAxisMultiplier { get; }
        double SampleInterval { get; }
    }
}
