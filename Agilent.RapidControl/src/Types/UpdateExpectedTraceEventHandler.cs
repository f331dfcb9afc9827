namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    ///method ui interface events to ask client for timeframe and signal
    ///data to plot on an axis in the method ui.
    /// </summary>
    /// <param name="nTraceNumber">for 2D use 1, for Trace A=1, B=2, etc</param>
    /// <param name="dTime">array of time</param>
    /// <param name="dData">array of data</param>
    [ComVisible(false)]
    public delegate void UpdateExpectedTraceEventHandler(int nTraceNumber, double[] dTime, double[] dData);
}
