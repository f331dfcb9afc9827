/*
 * Double key identification whose FormattingAttribute supplies a step Increment and DecimalPlaces.
 * The base constructor first sets the default and qualifier values, and then this constructor
 * copies the formatting values. Both stay 0 when the attribute is absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubFormattingDouble : RCKeyIdentificationDefSub<double>, IRCKeyIdentificationFormattingDouble {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubFormattingDouble(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      FormattingAttribute formatting;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, FormattingAttribute>(propertyInfo, out formatting)) {
        // Increment is copied unchanged as a double.
        this.Increment = formatting.Increment;
        this.DecimalPlaces = formatting.DecimalPlaces;
      }
    }

    #region IRCKeyIdentificationFormattingDouble Member

    public int DecimalPlaces { get; private set; }

    public double Increment { get; private set; }

    #endregion
  }
}
