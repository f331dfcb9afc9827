/*
 * Lets instances answer ICustomAttributeProvider queries by forwarding each one to GetType().
 * Class-level attributes of the actual subclass are therefore reported, not those on properties.
 * DefaultValue here is the project's own attribute, aliased over the System.ComponentModel one.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Helper
{
    public class CustomAttributeProviderBase : PropertyBindingBase, ICustomAttributeProvider
    {
        [Name("Attribute_Name_Config_DeviceID")]
        [DefaultValue("")]
        public string DeviceID { get; set; }      
        public object[] GetCustomAttributes(bool inherit)
        {
            return GetType().GetCustomAttributes(inherit);
        }

        public object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return GetType().GetCustomAttributes(attributeType, inherit);
        }

        public bool IsDefined(Type attributeType, bool inherit)
        {
            return GetType().IsDefined(attributeType, inherit);
        }
    }
}
