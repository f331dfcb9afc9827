using System;
using System.Reflection;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Reflection lookups on business objects, whose typed properties hide those of their base
    /// classes under the same name.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Finds the public instance property of the given name, taking the one declared furthest
        /// down the class hierarchy when a derived class hides a base property; null if none.
        /// </summary>
        public static PropertyInfo FindInstanceProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (pi != null)
                {
                    return pi;
                }
            }
            return null;
        }
    }
}
