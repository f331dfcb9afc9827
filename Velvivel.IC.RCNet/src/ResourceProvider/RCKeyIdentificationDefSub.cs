/*
 * Generic key identification for a property that adds a typed default value and Optional and
 * Unique flags. The constructor reads DefaultValueAttribute and QualifierAttribute through
 * AttributeHelper. CreateDefaultValue later turns the stored default into a key value under this
 * identification's ID. The formatting, limit and possible-values subclasses build on this class
 * and do their own attribute reads after this constructor has finished.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSub<T> : RCKeyIdentification, IRCKeyIdentificationDefault, IRCKeyIdentificationSubItem {

    private T defaultValue;

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSub(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      DefaultValueAttribute da;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, DefaultValueAttribute>(propertyInfo, out da)) {
        // The attribute's Default must cast to T directly, or construction throws; for example, a
        // boxed int 5 does not unbox as double.
        this.defaultValue = (T)da.Default;
      }
      else {
        // Without the attribute the default is default(T): false, 0, 0.0, or null for string.
        this.defaultValue = default(T);
      }

      // Without QualifierAttribute both Optional and Unique stay false.
      QualifierAttribute qualifierAttribute;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, QualifierAttribute>(propertyInfo, out qualifierAttribute)) {
        this.Optional = qualifierAttribute.Optional;
        this.Unique = qualifierAttribute.Unique;
      }
    }

    #region IRCKeyIdentificationDefault Member

   /// <summary>
   /// Creates IRCKeyValue from RCKeyIdentification
   /// </summary>
   /// <returns>IRCKeyValue</returns>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "CreateDefaultValue calls in child class")]
    public IRCKeyValue CreateDefaultValue() {
      // Uses the default captured at construction, so later attribute changes are not seen.
      return KeyValueFactory.Create(base.ID, this.defaultValue);
    }

    #endregion

    #region IRCKeyIdentificationSubItem Member

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Optional calls in child class")]
    public bool Optional { get; private set; }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Unique calls in child class")]
    public bool Unique { get; private set; }

    #endregion
  }
}
