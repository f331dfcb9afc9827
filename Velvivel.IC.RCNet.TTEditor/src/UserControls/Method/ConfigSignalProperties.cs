namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Adds nothing to the base class; it exists so plain signal settings have a concrete, sealed
    /// type.
    /// </summary>
    public sealed class ConfigSignalProperties : ConfigSignalPropertiesBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="root">Needed by the propertygrid for the list property units</param>
        public ConfigSignalProperties(ConfigBaseType root)
            : base(root)
        {
        }
    }
}
