/*
 * Contract for a conductivity detector entry, exposing only a settable integer Index.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector
{
    public interface ITTConductivityDetector
    {
        int Index { get; set; }
    }
}
