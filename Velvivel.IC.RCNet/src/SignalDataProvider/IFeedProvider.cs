/*
 * Creates feeds: a trace feed for a given data type and trace number, or a spectrum feed for a
 * trace number.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    using RCNet.Helper;

    #endregion Using Directives

    public interface IFeedProvider
    {
        ITraceDataFeed InitTraceChannel(TraceBase.TraceDataType traceDataType, int traceNumber);
        ISpectrumTraceDataFeed InitSpectrumTraceChannel(int traceNumber);
    }
}
