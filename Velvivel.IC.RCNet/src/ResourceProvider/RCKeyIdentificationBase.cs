/*
 * Base for key identifications that keeps the ID passed to the constructor and starts Name and
 * Unit as empty strings for callers to set later; subclasses may replace ID through its protected
 * setter.
 */
using System.Diagnostics.CodeAnalysis;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal abstract class RCKeyIdentificationBase : IRCKeyIdentification, IRCKeyIdentificationUnit {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationBase(string id) {
      this.ID = id;
      // Name and Unit start as empty strings, not null.
      this.Name = string.Empty;
      this.Unit = string.Empty;
    }

    #region IRCKeyIdentification Member

    public string ID { get; protected set; }

    public string Name { get; set; }

    #endregion

    #region IRCKeyIdentificationUnit Member

    public string Unit { get; set; }

    #endregion

  }

}
