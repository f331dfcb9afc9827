/*
 * Wraps a key-value array so it can be passed on as analytical result data or run diagnostic
 * result data.
 */
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.KeyValueInterfaces;


namespace Velvivel.IC.RCNet.Helper
{
    public class AnalyticalResultData : IRCAnalyticalRunDiagnosticResultData, IRCAnalyticalResultData
    {

        public AnalyticalResultData(IRCKeyValue[] values)
        {
            Values = values;
        }

        public IRCKeyValue[] Values { get; }

    }
}
