/*
 * Event data holding only a settable name; it is internal to this assembly.
 */
using System;

namespace Velvivel.IC.RCNet.Virgo.RunTimeEventArgs
{
    class RunTimeProgramParallelEventArgs : EventArgs
    {
        public string Name { get; set; }
    }
}
