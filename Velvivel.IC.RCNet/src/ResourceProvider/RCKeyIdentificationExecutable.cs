/*
 * Describes a method as an executable key identification whose ID is the method name. The
 * constructor turns each parameter into a plain typed identification through
 * RCKeyIdentificationFactory. It then sorts the parameter into an input or an output collection by
 * reflection flags and ParameterDirectionAttribute. The collections are built once and handed out
 * directly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationExecutable : RCKeyIdentificationBase, IRCKeyIdentificationExecutable {

    private RCKeyIdentificationCollection keyIdentificationCollectionIn;
    private RCKeyIdentificationCollection keyIdentificationCollectionOut;

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationExecutable(MethodInfo methodInfo)
      : base(methodInfo.Name) {

      ParameterInfo[] parameters = methodInfo.GetParameters();
      this.keyIdentificationCollectionIn = new RCKeyIdentificationCollection();
      this.keyIdentificationCollectionOut = new RCKeyIdentificationCollection();

      foreach (ParameterInfo param in parameters) {
        ParameterDirectionAttribute pda;
        // Parameters without ParameterDirectionAttribute count as In.
        ParameterDirectionAttribute.DirectionFlag direction = ParameterDirectionAttribute.DirectionFlag.In;
        if (AttributeHelper.GetCustomAttribute<ParameterInfo, ParameterDirectionAttribute>(param, out pda)) {
          direction = pda.Direction;
        }

        // Created before sorting; ref and out parameters have by-reference types, which match none
        // of the factory's four types and throw.
        IRCKeyIdentification keyIdentification = RCKeyIdentificationFactory.Create(param);
        // An In match wins, so a direction with both bits set lands only in InParameters.
        if (param.IsIn || this.IsIn(direction)) {
          this.keyIdentificationCollectionIn.Add(keyIdentification);
        }
        else if (param.IsOut || this.IsOut(direction)) {
          this.keyIdentificationCollectionOut.Add(keyIdentification);
        }
        else {
          // Reached only when neither reflection flag nor any direction bit is set; such
          // parameters count as inputs.
          this.keyIdentificationCollectionIn.Add(keyIdentification);
        }
      }
    }

    private bool IsOut(ParameterDirectionAttribute.DirectionFlag direction) {
      // True whenever the Out bit is set, whatever other bits are also set.
      return (direction & ParameterDirectionAttribute.DirectionFlag.Out) == ParameterDirectionAttribute.DirectionFlag.Out;
    }

    private bool IsIn(ParameterDirectionAttribute.DirectionFlag direction) {
      return (direction & ParameterDirectionAttribute.DirectionFlag.In) == ParameterDirectionAttribute.DirectionFlag.In;
    }

    #region IRCKeyIdentificationExecutable Member

    public IRCKeyIdentificationCollection InParameters {
      // Returns the live collection, not a copy.
      get { return this.keyIdentificationCollectionIn; }
    }

    public IRCKeyIdentificationCollection OutParameters {
      get { return this.keyIdentificationCollectionOut; }
    }

    #endregion
  }
}
