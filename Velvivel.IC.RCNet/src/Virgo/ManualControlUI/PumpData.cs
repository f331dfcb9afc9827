/*
 * Holds one pump's flow, pressure limits in MPa, column pressure limit and pump type as settable
 * properties, with defaults set in the constructor.
 */
using System.Windows;
using Velvivel.IC.RCNet.Virgo.ManualControlUI;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.RCNet.Virgo.ManualControlUI
{
    public class PumpData
    {
        /// <summary>
        /// New instances start with flow 0.5, a pressure range of 0.0 to 35.0 MPa, ColumnPMaxMPa
        /// -1.0 and type Regular.
        /// </summary>
        public PumpData()
        {
            Flow = 0.5;
            PMinMPa = 0.0;
            PMaxMPa = 35.0;
            ColumnPMaxMPa = -1.0;
            PumpType = PumpTypeEnum.Regular;
        }

        /// <summary>
        /// Four pump kinds; a new PumpData starts as Regular.
        /// </summary>
        public enum PumpTypeEnum
        {
            Regular,
            DoseInGradient,
            Gradient,
            Regeneration
        }



        public double Flow { get; set; }
        public double PMaxMPa { get; set; }
        public double PMinMPa { get; set; }
        public double ColumnPMaxMPa { get; set; }
        public PumpTypeEnum PumpType { get; set; }
    }
}
