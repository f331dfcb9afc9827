/*
 * Extends the spectrum feed with its trace type and number, plus injection marking and start and
 * stop of collection.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    #endregion Using Directives

    public interface ISpectrumTraceDataFeed: ISpectrumTraceFeed
    {
        Helper.TraceBase.TraceDataType TraceType { get; }
        int TraceNumber { get; }

        void SetInjected();

        bool StartCollecting();
        void StopCollecting();

    }
}
