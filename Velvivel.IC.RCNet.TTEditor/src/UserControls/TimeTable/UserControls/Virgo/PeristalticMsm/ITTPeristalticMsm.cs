/*
 * Contract for a peristaltic entry: integer Index and Rate plus a boolean OnOff switch.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm
{
    public interface ITTPeristalticMsm
    {
        int Index { get; set; }
        int Rate { get; set; }
        bool OnOff { get; set; }
    }
}
