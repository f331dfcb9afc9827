/*
 * Supplies key/value building blocks for RapidControl: two key identifications that carry an id,
 * name, unit, limits and a value, and a factory that picks a key-value implementation from a
 * value's runtime type. RCKeyIdentification is built from a reflected property, method or
 * parameter. It takes its display name and unit from Name and Unit attributes when they are
 * present. For properties, read and write capability sets its access mode.
 */
using Agilent.RapidControl.Types;
using log4net;
using System;
using System.Reflection;
using System.Xml.Serialization;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    /// <summary>
    /// The limits are only stored and exposed; neither the constructor nor SetValue compares the
    /// value with MinValue or MaxValue.
    /// </summary>
    public class RCKeyIdentificationDoubleExEx : IRCKeyIdentification, IRCKeyValueValue, IRCKeyIdentificationUnit, IRCKeyIdentificationDouble, IRCKeyIdentificationLimitDouble, IRCKeyIdentificationLimit
    {
        private double value;

        public string ID { get; private set; }
        public string Name { get; private set; }
        public string Unit { get; private set; }
        public double MaxValue { get; private set; }
        public double MinValue { get; private set; }

        public RCKeyIdentificationDoubleExEx(string id, string name, string unit, double min, double max, double value)
        {
            this.ID = id;
            this.Name = name;
            this.Unit = unit;
            this.MinValue = min;
            this.MaxValue = max;
            this.value = value;
        }

        #region IKeyValueValue Members

        public object GetValue()
        {
            return value;
        }

        /// <summary>
        /// Unboxes directly to double, so the argument must be a boxed double; a boxed int or float
        /// throws InvalidCastException.
        /// </summary>
        public void SetValue(object value)
        {
            this.value = ((double)value);
        }

        #endregion
        
    }

    /// <summary>
    /// Integer counterpart of the double identification, with its limits likewise stored but not
    /// compared against the value.
    /// </summary>
    public class RCKeyIdentificationInteger : IRCKeyIdentification, IRCKeyValueValue, IRCKeyIdentificationUnit, IRCKeyIdentificationInt, IRCKeyIdentificationLimitInt, IRCKeyIdentificationLimit
    {
        private int value;

        public string ID { get; private set; }
        public string Name { get; private set; }
        public string Unit { get; private set; }
        public int MaxValue { get; private set; }
        public int MinValue { get; private set; }

        public RCKeyIdentificationInteger(string id, string name, string unit, int min, int max, int value)
        {
            this.ID = id;
            this.Name = name;
            this.Unit = unit;
            this.MinValue = min;
            this.MaxValue = max;
            this.value = value;
        }

        #region IKeyValueValue Members

        public object GetValue()
        {
            return value;
        }

        public void SetValue(object value)
        {
            // The argument must be exactly a boxed int; a boxed long or double throws
            // InvalidCastException.
            this.value = ((int)value);
        }

        #endregion
    }

    static class KeyValueFactory
    {
        /// <summary>
        /// Chooses the implementation from the runtime type of value, so value must not be null.
        /// For example, Create("speed", 2.5) yields an RCKeyValueDouble with ID "speed" holding
        /// 2.5.
        /// </summary>
        public static IRCKeyValueEx Create(string id, object value)
        {
            IRCKeyValueEx k = CreateKeyValue(value.GetType());

            if (k != null)
            {
                k.ID = id;
                ((IRCKeyValueValue)k).SetValue(value);
            }

            return k;
        }

        public static IRCKeyValueEx CreateKeyValue(Type t)
        {
            // IsAssignableFrom is called on the requested type, so a t of bool, or of a base type
            // or interface of bool such as object or IComparable, matches this first branch. The
            // order of the checks therefore decides such cases. Any type matching none of the
            // branches is rejected with a fatal NotSupportedException.
            if (t.IsAssignableFrom(typeof(bool)))
                return new RCKeyValueBool();
            if (t.IsAssignableFrom(typeof(double)))
                return new RCKeyValueDouble();
            if (t.IsAssignableFrom(typeof(int)))
                return new RCKeyValueInt();
            if (t.IsAssignableFrom(typeof(string)))
                return new RCKeyValueString();

            throw new RCFatalException(
                new NotSupportedException(string.Format("There is no implementation of IRCKeyValueEx that supports the type '{0}'.",t))
                );
        }
    }

    /// <summary>
    /// Key identification whose AccessMode is filled in from reflection metadata.
    /// </summary>
    class RCKeyIdentification : RCKeyIdentificationBase, IRCKeyIdentificationAccessModeEx
    {
        public RCKeyIdentification(String id) :
            base(id)
        {
        }

        public RCKeyIdentification(MemberInfo memberInfo) :
            base(memberInfo.Name)
        {
            // A property takes its display name and unit from attributes, falling back to the
            // member name and an empty unit. It gets get_set, get_ or _set_ depending on CanRead
            // and CanWrite.
            if (memberInfo is PropertyInfo)
            {
                PropertyInfo pInfo = (PropertyInfo)memberInfo;

                Attributes.NameAttribute nameAttribute;
                if (Attributes.AttributeHelper.GetCustomAttribute(pInfo, out nameAttribute))
                    Name = nameAttribute.Name;
                else
                    Name = memberInfo.Name;


                Attributes.UnitAttribute unitAttribute;
                if (Attributes.AttributeHelper.GetCustomAttribute(pInfo, out unitAttribute))
                    Unit = unitAttribute.Unit;
                else
                    Unit = string.Empty;

                if (pInfo.CanRead && pInfo.CanWrite)
                {
                    this.AccessMode = eKeyIdentificationAccessModeTypes.get_set;
                }
                else if (pInfo.CanRead)
                {
                    this.AccessMode = eKeyIdentificationAccessModeTypes.get_;
                }
                else if (pInfo.CanWrite)
                {
                    this.AccessMode = eKeyIdentificationAccessModeTypes._set_;
                }
            }
            else if (memberInfo is MethodInfo)
            {
                // Methods become callable keys; fields, events and every other member kind are
                // rejected.
                this.AccessMode = eKeyIdentificationAccessModeTypes.call;
            }
            else
            {
                throw new RCFatalException(new NotSupportedException("type of member is not supported"));
            }
        }

        public RCKeyIdentification(ParameterInfo parameterInfo) :
            base(parameterInfo.Name)
        {
            // For parameters, Name and Unit are assigned only when the matching attribute exists;
            // otherwise they keep whatever the base constructor set.
            this.ID = parameterInfo.Name;

            Attributes.NameAttribute nameAttribute;
            if (Attributes.AttributeHelper.GetCustomAttribute(parameterInfo, out nameAttribute))
                this.Name = nameAttribute.Name;

            Attributes.UnitAttribute unitAttribute;
            if (Attributes.AttributeHelper.GetCustomAttribute(parameterInfo, out unitAttribute))
                this.Unit = unitAttribute.Unit;
        }

        public eKeyIdentificationAccessModeTypes AccessMode
        {
            get;
            set;
        }
    }
}
