/*
 * Ordered list of key identifications with its own ID and Name; RCKeyIdentificationExecutable
 * fills one for inputs and one for outputs through Add.
 */
using System.Collections.Generic;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationCollection : IRCKeyIdentificationCollection {

    private List<IRCKeyIdentification> keyIdentifications;

    public RCKeyIdentificationCollection() {
      this.keyIdentifications = new List<IRCKeyIdentification>();
    }

    public void Clear() {
      this.keyIdentifications.Clear();
    }

    public void Add(IRCKeyIdentification keyIdentification) {
      // Nulls and duplicates are accepted, and insertion order is kept.
      this.keyIdentifications.Add(keyIdentification);
    }

    #region IRCKeyIdentificationCollection Member

    public IRCKeyIdentification[] Entries {
      get {
        // Builds a new array on every call, so changing the returned array leaves the stored list
        // untouched.
        return this.keyIdentifications.ToArray();
      }
    }

    #endregion

    #region IRCKeyIdentification Member

    public string ID { get; set; }

    public string Name { get; set; }

    #endregion
  }
}
