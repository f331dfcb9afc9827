/*
 * Integer identification with allowed values; the list is filled by the generic base and exposed
 * here as an int array.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubPosInt : RCKeyIdentificationDefSubPos<int>, IRCKeyIdentificationPossibleValuesInt {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubPosInt(PropertyInfo propertyInfo)
      : base(propertyInfo) {
    }

    #region IRCKeyIdentificationPossibleValuesInt Member

    /// <summary>
    /// Returns a new copy on each call.
    /// </summary>
    public int[] PossibleValues { get { return this.possibleValues.ToArray(); } }

    #endregion
  }
}
