// Stand-in for the host's RapidControl API (Agilent.RapidControl.Types.RCDriverException), the
// exception a driver throws for its own faults (thrown by Velvivel.IC.RCNet and Velvivel.IC.RCNet.TTEditor).
using System;

namespace Agilent.RapidControl.Types
{
    public class RCDriverException : Exception
    {
        public RCDriverException(string message)
            : base(message)
        {
        }
    }
}
