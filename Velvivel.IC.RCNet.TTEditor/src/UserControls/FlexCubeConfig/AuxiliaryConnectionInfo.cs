/*
 * Adds a UseAuxiliaryConnection flag to the connection settings held by ConnectionInfoBase. It
 * keeps the flag in step on every copy path: from another instance, from and to the
 * AuxiliaryConnectionInfoType serializer object, and from an auto-config result. Each override
 * lets the base copy its fields first and then copies the flag.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Business object that encapsulates the auxiliary Connection information parameters for a host computer.
    /// </summary>
    public sealed class AuxiliaryConnectionInfo : ConnectionInfoBase, IAuxiliaryConnectionInfo
    {
        /// <summary>
        /// Starts as false, the bool default, and the constructor itself does not assign it.
        /// </summary>
        private bool m_useAuxiliaryConnection;

        /// <summary>
        /// Use this auxiliary connection
        /// </summary>
        public bool UseAuxiliaryConnection
        {
            get { return m_useAuxiliaryConnection; }
            set
            {
                // Change notification is raised only when the value actually changes, so copying
                // an equal flag stays silent.
                if (m_useAuxiliaryConnection != value)
                {
                    m_useAuxiliaryConnection = value;
                    OnPropertyChanged("UseAuxiliaryConnection");
                }
            }
        }
        
        /// <summary>
        /// Creates the auxiliary connection info
        /// </summary>
        /// <param name="root">Root of the business object tree</param>
        /// <param name="defaultData">auxiliary connection infos with default settings</param>
        public AuxiliaryConnectionInfo(bool isInfrastructure, LCConfigBaseType root, AuxiliaryConnectionInfo defaultData)
            : base(isInfrastructure, root, defaultData)
        {
            /* UseAuxiliaryConnection is not initialized */
        }
        #region ISerializableBusinessObject Members

        protected override object CreateSerializerObject()
        {
            return new AuxiliaryConnectionInfoType();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast throws InvalidCastException when src is not an AuxiliaryConnectionInfo.
            // Copying through the property setter raises notification on change.
            UseAuxiliaryConnection = ((AuxiliaryConnectionInfo)src).UseAuxiliaryConnection;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            // serObj must be an AuxiliaryConnectionInfoType, the type CreateSerializerObject
            // returns.
            UseAuxiliaryConnection = ((AuxiliaryConnectionInfoType)serObj).UseAuxiliaryConnection;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            ((AuxiliaryConnectionInfoType)serObj).UseAuxiliaryConnection = UseAuxiliaryConnection;
        }

        #endregion

        internal override void CopyFromAutoConfigResult(IAutoConfigAuxiliaryConnectionInfo autoConfigResult)
        {
            base.CopyFromAutoConfigResult(autoConfigResult);

            // Set through the setter, so a flag changed by auto-configuration raises change
            // notification.
            UseAuxiliaryConnection = autoConfigResult.UseAuxiliaryConnection;
        }
    }
}
