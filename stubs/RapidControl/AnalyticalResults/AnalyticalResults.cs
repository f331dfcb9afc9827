// Stand-in for the host's RapidControl API (Agilent.RapidControl.AnalyticalResults): analytical results (sets of
// identified values) that a driver delivers for a run.
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.AnalyticalResults
{
    public interface IRCAnalyticalResultData
    {
        IRCKeyValue[] Values { get; }
    }

    public interface IRCAnalyticalRunDiagnosticResultData : IRCAnalyticalResultData
    {
    }

    public interface IRCAnalyticalResultDataInfo
    {
        bool EndOfData { get; }
    }

    public interface IRCAnalyticalResultRunInfo
    {
        string ID { get; }
        bool Acquire { get; }
        string Name { get; }
        string Description { get; }
    }

    public interface IRCControlAnalyticalResults
    {
        void GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo);
    }
}
