using System.Collections.Generic;

namespace Velvivel.IC.Method.InstrumentConfiguration
{
    /// <summary>
    /// The configured system a method is made for: its instruments with their modules, and the MSB
    /// devices (remote boxes, dosing units) of the IC and of the sample processor. Lists start empty.
    /// </summary>
    public class SystemConfiguration
    {
        public InstrumentList InstrumentList { get; set; } = new InstrumentList();

        public MsbDeviceConfig IcConfig { get; set; } = new MsbDeviceConfig();

        public MsbDeviceConfig SampleProcessorConfig { get; set; } = new MsbDeviceConfig();
    }

    public class InstrumentList
    {
        public List<InstrumentDefinition> Instruments { get; set; } = new List<InstrumentDefinition>();
    }

    /// <summary>
    /// One configured instrument; Type is its article number, e.g. "19301100".
    /// </summary>
    public class InstrumentDefinition
    {
        public string Type { get; set; }

        public List<InstrumentModuleDefinition> InstrumentModules { get; set; } = new List<InstrumentModuleDefinition>();
    }

    public class InstrumentModuleDefinition
    {
        public string Type { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// The MSB devices attached to one instrument.
    /// </summary>
    public class MsbDeviceConfig
    {
        public List<RemoteBoxConfig> RemoteBoxes { get; set; } = new List<RemoteBoxConfig>();

        public List<DosinoConfig> Dosinos { get; set; } = new List<DosinoConfig>();
    }

    /// <summary>
    /// A configured dosing unit: serial number and cylinder volume in mL.
    /// </summary>
    public class DosinoConfig
    {
        public string SerialNumber { get; set; }

        public int Volume { get; set; }
    }
}
