using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Business object that encapsulates the connection information parameters for a host computer.
    /// </summary>
    public sealed class ConfigConnectionInfo : ConnectionInfoBase
    {
        /// <summary>
        /// Creates the connection info
        /// </summary>
        /// <param name="root">Root of the business object tree</param>
        /// <param name="defaultData">connection infos with default settings</param>
        public ConfigConnectionInfo(bool isInfrastructure, LCConfigBaseType root, ConfigConnectionInfo defaultData)
            : base(isInfrastructure, root, defaultData)
        {
        }
        #region ISerializableBusinessObject Members

        /// <summary>
        /// Returns the base serializer type, with no UseAuxiliaryConnection element. This is what
        /// tells the main connection apart from the auxiliary one in XML.
        /// </summary>
        protected override object CreateSerializerObject()
        {
            return new ConnectionInfoType();
        }

        #endregion
    }
}
