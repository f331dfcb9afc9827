/*
 * Picks the concrete key identification class for a reflected property, method or parameter.
 * Properties and parameters are matched against bool, double, int and string in that order.
 * Properties are then refined by the LimitAttribute, PossibleValuesAttribute and
 * FormattingAttribute they carry. Methods become RCKeyIdentificationExecutable, which calls back
 * here for each parameter. Anything unsupported throws RCFatalException wrapping
 * NotSupportedException.
 */
using System;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.Types;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal static class RCKeyIdentificationFactory {

    /// <summary>
    /// For a member of any kind other than property or method, such as a field or event, this
    /// throws.
    /// </summary>
    internal static IRCKeyIdentification Create(MemberInfo memberInfo) {
      return CreateKeyIdentification(memberInfo);
    }

    /// <summary>
    /// Only the parameter name and type are passed on, so parameters get plain identifications with
    /// no default, limit or possible values.
    /// </summary>
    internal static IRCKeyIdentification Create(ParameterInfo parameterInfo) {
      return CreateKeyIdentificationByIdAndType(parameterInfo.Name, parameterInfo.ParameterType);
    }

    private static IRCKeyIdentification CreateKeyIdentification(MemberInfo memberInfo) {
      IRCKeyIdentification result;
      if (memberInfo is PropertyInfo) {
        result = CreateKeyIdentificationByPropertyInfo((PropertyInfo)memberInfo);
      }
      else if (memberInfo is MethodInfo) {
        result = new RCKeyIdentificationExecutable((MethodInfo)memberInfo);
      }
      else {
        throw new RCFatalException(new NotSupportedException());
      }
      return result;
    }

    private static IRCKeyIdentification CreateKeyIdentificationByIdAndType(string id, Type type) {
      IRCKeyIdentification result;
      // IsAssignableFrom asks whether a bool fits the declared type, so it is also true for
      // object; an object-typed parameter therefore becomes a bool identification because bool is
      // tested first, and the order of these tests matters.
      if (type.IsAssignableFrom(typeof(bool))) {
        result = new RCKeyIdentificationBool(id);
      }
      else if (type.IsAssignableFrom(typeof(double))) {
        result = new RCKeyIdentificationDouble(id);
      }
      else if (type.IsAssignableFrom(typeof(int))) {
        result = new RCKeyIdentificationInt(id);
      }
      else if (type.IsAssignableFrom(typeof(string))) {
        result = new RCKeyIdentificationString(id);
      }
      else {
        throw new RCFatalException(new NotSupportedException());
      }
      return result;
    }

    private static IRCKeyIdentification CreateKeyIdentificationByPropertyInfo(PropertyInfo propertyInfo) {
      IRCKeyIdentification result;
      Type type = propertyInfo.PropertyType;
      // Same test order as for parameters: bool, then double, int and string.
      if (type.IsAssignableFrom(typeof(bool))) {
        result = new RCKeyIdentificationBoolEx(propertyInfo);
      }
      else if (type.IsAssignableFrom(typeof(double))) {
        // LimitAttribute is checked before PossibleValuesAttribute, so a property with both gets
        // only limits and its possible values are never read; FormattingAttribute then chooses the
        // variant that also carries Increment and DecimalPlaces.
        if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(LimitAttribute))) {
          if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
            result = new RCKeyIdentificationDefSubFormattingLimitDouble(propertyInfo);
          }
          else {
            result = new RCKeyIdentificationDefSubLimitDouble(propertyInfo);
          }
        }
        else if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(PossibleValuesAttribute))) {
          if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
            result = new RCKeyIdentificationDefSubPosFormattingDouble(propertyInfo);
          }
          else {
            result = new RCKeyIdentificationDefSubPosDouble(propertyInfo);
          }
        }
        else if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
          result = new RCKeyIdentificationDefSubFormattingDouble(propertyInfo);
        }
        else {
          result = new RCKeyIdentificationDoubleEx(propertyInfo);
        }
      }
      else if (type.IsAssignableFrom(typeof(int))) {
        // Int follows the same decision tree as double, ending in the int counterparts.
        if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(LimitAttribute))) {
          if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
            result = new RCKeyIdentificationDefSubFormattingLimitInt(propertyInfo);
          }
          else {
            result = new RCKeyIdentificationDefSubLimitInt(propertyInfo);
          }
        }
        else if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(PossibleValuesAttribute))) {
          if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
            result = new RCKeyIdentificationDefSubPosFormattingInt(propertyInfo);
          }
          else {
            result = new RCKeyIdentificationDefSubPosInt(propertyInfo);
          }
        }
        else if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(FormattingAttribute))) {
          result = new RCKeyIdentificationDefSubFormattingInt(propertyInfo);
        }
        else {
          result = new RCKeyIdentificationIntEx(propertyInfo);
        }
      }
      else if (type.IsAssignableFrom(typeof(string))) {
        // Strings ignore LimitAttribute and FormattingAttribute; only PossibleValuesAttribute
        // changes the class chosen.
        if (AttributeHelper.HasCustomAttribute<PropertyInfo>(propertyInfo, typeof(PossibleValuesAttribute))) {
          result = new RCKeyIdentificationDefSubPosString(propertyInfo);
        }
        else {
          result = new RCKeyIdentificationStringEx(propertyInfo);
        }
      }
      else {
        // Any other property type, such as long or DateTime, matches none of the tests and is
        // rejected.
        throw new RCFatalException(new NotSupportedException());
      }
      return result;
    }
  }
}
