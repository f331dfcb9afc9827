/*
 * Internal trace point feed: AddDataPoint stores points, chromatogram and monitor points are read
 * one at a time with counts, and collection starts, stops and is marked at injection.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    using Helper;
    using Velvivel.IC.Method.ChannelData;

    #endregion Using Directives

    internal interface IDataPointFeed
    {
        int NumberOfChromTraceDataPoints { get; }
        int NumberOfMonitorTraceDataPoints { get; }

        DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber);
        DataPoint NextMonitorTraceDataPoint();
        void AddDataPoint(IDataPoint dataPoint);

        void SetInjected();

        bool StartCollecting();
        void StopCollecting();
    }
}
