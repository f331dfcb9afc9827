/*
 * Plain data holder for one gradient device setting, with identity, port and flow, ratio, time and
 * volume values; it has no logic, and each property defaults to zero or null.
 */
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary;
using Velvivel.IC.Method;
using Velvivel.IC.Method.TimeProgram;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DoseIn;

namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    public class GradientData
    {
        public int DeviceID { get; set; }

        public string DeviceName { get; set; }

        public float Flow { get; set; }

        public int Port { get; set; }

        public float Ratio { get; set; }

        public float Time { get; set; }

        public float Volume { get; set; }
    }
}
