using log4net;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo
{
  public class VirgoModule : InstrumentsInstrumentModulesModule
  {
    #region Constructors

    /// <summary>
    /// Leaves DeviceID at zero, so callers must set it themselves.
    /// </summary>
    public VirgoModule()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VirgoModule"/> class.
    /// </summary>
    public VirgoModule(int deviceID)
    {
      this.DeviceID = deviceID;
    }
    #endregion Constructors

    #region Properties
        
    /// <summary>
    /// Declared here, not on the base module type; set by the constructor or directly.
    /// </summary>
    public int DeviceID { get; set; }
    #endregion Properties
  }
}
