// Stand-in for the host's RapidControl API (Agilent.RapidControl.ControlInterfaces): event data of the mass spec data
// event.
using System;

namespace Agilent.RapidControl.ControlInterfaces
{
    public class MassSpecDataEventArgs : EventArgs
    {
    }
}
