/*
 * Double identification with allowed values; the list is filled by the generic base and exposed
 * here as a double array.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubPosDouble : RCKeyIdentificationDefSubPos<double>, IRCKeyIdentificationPossibleValuesDouble {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubPosDouble(PropertyInfo propertyInfo)
      : base(propertyInfo) {
    }

    #region IRCKeyIdentificationPossibleValuesDouble Member

    /// <summary>
    /// Each call returns a fresh copy of the list.
    /// </summary>
    public double[] PossibleValues { get { return this.possibleValues.ToArray(); } }

    #endregion
  }
}
