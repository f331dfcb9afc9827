/*
 * Contract for a pump entry, exposing only a settable integer Index.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump
{
    public interface ITTPump
    {
        int Index { get; set; }
    }
}
