/*
 * Amperometric detector entry contract, exposing only a settable integer Index.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector
{
    public interface ITTAmperometricDetector
    {
        int Index { get; set; }
    }
}
