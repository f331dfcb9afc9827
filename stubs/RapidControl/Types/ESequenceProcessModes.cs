// Stand-in for the host's RapidControl API (Agilent.RapidControl.Types): the ways a driver can process a sequence.
using System;

namespace Agilent.RapidControl.Types
{
    [Flags]
    public enum ESequenceProcessModes
    {
        Standard = 1,
        WaitForReady = 2,
        Packed = 4,
        RetainedInjections = 8
    }
}
