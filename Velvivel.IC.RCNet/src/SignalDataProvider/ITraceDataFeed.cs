/*
 * Extends the trace feed with its data type and trace number, plus injection marking and start and
 * stop of collection.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    using Helper;

    #endregion Using Directives

    public interface ITraceDataFeed : ITraceFeed
    {
        TraceBase.TraceDataType TraceType { get; }
        int TraceNumber { get; }

        void SetInjected();

        bool StartCollecting();
        void StopCollecting();

    }
}
