/*
 * Event data with a settable name and integer count, internal to this assembly.
 */
using System;

namespace Velvivel.IC.RCNet.Virgo.RunTimeEventArgs
{
    class RunTimeProgramLoopEventArgs : EventArgs
    {
        public int Count { get; set; }
        public string Name { get; set; }
    }
}
