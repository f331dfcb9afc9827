/*
 * Basic trace feed: add data points, take chromatogram points per device and trace or monitor
 * points one by one with their counts, and Reset.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    using Velvivel.IC.Method.ChannelData;

    #endregion Using Directives

    public interface ITraceFeed
    {
        int NumberOfChromTraceDataPoints { get; }
        int NumberOfMonitorTraceDataPoints { get; }

        DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber);
        DataPoint NextMonitorTraceDataPoint();
        void AddDataPoint(IDataPoint dataPoint);
        void Reset();
    }
}
