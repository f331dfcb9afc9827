/*
 * Holds a run's ID, acquire flag, name and description. All four are set once through the
 * constructor and exposed read-only through the result run info interface.
 */
using Agilent.RapidControl.AnalyticalResults;

namespace Velvivel.IC.RCNet.Helper
{
    public class AnalyticalResultRunInfo : IRCAnalyticalResultRunInfo
    {
        public AnalyticalResultRunInfo(string id, bool acquire, string name, string description)
        {
            ID = id;
            Acquire = acquire;
            Name = name;
            Description = description;
        }

        public string ID { get; }

        public bool Acquire { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
