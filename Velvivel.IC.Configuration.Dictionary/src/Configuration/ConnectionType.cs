using System.Collections.Generic;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    /// <summary>
    /// Values are fixed numbers so stored integers keep their meaning; Unknown (0) is the default.
    /// </summary>
    public enum ConnectionType
    {
        Unknown = 0,
        ICControl = 1,
        VelvivelOEM = 2,
        Spark = 3,
        Detector = 4,
        EluentProductionModule = 5,

        UVVISDetector = 6,

        // The names the drivers (012) use for the same connections: the configuration read from
        // an IC (Mconfiguration, over TCPIP_LAN), a detector (Defender), a sample center
        // (SampleCenter, Spark protocol), a sample processor (SampleProcessor, over a Pipe, OEM
        // protocol) and an eluent production module (over USB_TopDown). They share the values
        // above, so MConfiguration and InstrumentControl.Connect treat them alike.
        Mconfiguration = ICControl,
        TCPIP_LAN = ICControl,
        SampleProcessor = VelvivelOEM,
        Pipe = VelvivelOEM,
        SampleCenter = Spark,
        Defender = Detector,
        USB_TopDown = EluentProductionModule,

        // No instrument behind it (007 skips such instruments).
        DEBUG = 7
    }
}
