/*
 * Contract pairing an integer Index with an integer StartPosition for an injector.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector
{
    public interface ITTInjectorStartPosition
    {
        int Index { get; set; }
        int StartPosition { get; set; }
    }
}
