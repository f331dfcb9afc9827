/*
 * Carries one end-of-data flag, fixed at construction, as analytical result data info.
 */
using Agilent.RapidControl.AnalyticalResults;

namespace Velvivel.IC.RCNet.Helper
{
    public class AnalyticalResultDataInfo : IRCAnalyticalResultDataInfo
    {

        public AnalyticalResultDataInfo(bool endOfData)
        {
            EndOfData = endOfData;
        }

        public bool EndOfData { get; }

    }
}
