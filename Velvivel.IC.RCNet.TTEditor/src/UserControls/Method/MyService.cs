/*
 * Service entry point that creates business objects for the FlexCube driver and hands out its
 * resource managers. The constructor loads the device capabilities once, and the IBOService
 * members reuse them and forward to the config and method factories. Only configuration and method
 * objects are built, while the status, command, device-settings and diagnostic factories and the
 * schema resolution engine return null, so callers must handle null from those.
 */
using System;
using System.Resources;
using System.IO;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    //---------------------------------------------------------------------------------
    // The business object factory class
    // This class is a plugin interface for the new Configuration Editor
    // The Driver Developer has to implement this class for his driver
    // this classs support the Generic Configuration Editor
    //---------------------------------------------------------------------------------
    public class MyService : IConfigBOService,
                             IStatusBOService,
                             IMethodBOService,
                             ICommandBOService,
                             IDeviceSettingsBOService,
                             IDiagBOService,
                             IGetXmlResourceManagerService
    {
        #region fields

        /// <summary>Contains the loaded device capabilities.</summary>
        private readonly FlexCubeDeviceCapabilitiesBO m_capabilitiesBO;

        #endregion

        #region construction

        public MyService()
        {
            // Passing this lets the capabilities root refer back to the service, and the
            // capabilities XML is read here, once per service instance.
            m_capabilitiesBO = new FlexCubeDeviceCapabilitiesBO(this);
        }

        #endregion

        #region IBOService

        /// <summary>
        /// Returns the same loaded root on each call rather than reloading it.
        /// </summary>
        ICapabilities IBOService.Capabilities { get { return m_capabilitiesBO.DeviceCapabilities; } }

        /// <summary>
        /// The same configuration BO as IConfigBOService.Create with a module type.
        /// </summary>
        IGenericConfigBO IBOService.Create(IServiceProvider serviceprovider, string moduleType)
        {
            // The cast selects the explicit IConfigBOService implementation, which a plain call on
            // this could not reach because both members are explicit.
            return ((IConfigBOService)this).Create(serviceprovider, moduleType);
        }

        /// <summary>
        /// The same method BO as IMethodBOService.Create.
        /// </summary>
        IGenericMethodBO IBOService.Create(IConfiguration config, ConfigurationObject configurationObject)
        {
            // Same forwarding pattern, here to IMethodBOService.Create.
            return ((IMethodBOService)this).Create(config, configurationObject);
        }

        #endregion

        #region IConfigBOService

        IGenericConfigBO IConfigBOService.Create(IServiceProvider serviceprovider, string moduleType)
        {
            // The module type is passed through to the config object, while the overload below
            // omits it.
            return new FlexCubeConfigBO(serviceprovider, this, moduleType);
        }

        IGenericConfigBO IConfigBOService.Create(IServiceProvider serviceprovider)
        {
            return new FlexCubeConfigBO(serviceprovider, this);
        }

        System.Resources.ResourceManager IConfigBOService.ResourceManager
        {
            get
            {
                // Configuration and method objects draw on separate resource sets.
                return FlexCubeConfigResources.ResourceManager;
            }
        }

        #endregion

        #region IStatusBOService

        IGenericStatusBO IStatusBOService.Create(IGenericConfigBO configBO)
        {
            return null;
        }

        #endregion

        #region IMethodBOService

        IGenericMethodBO IMethodBOService.Create(IConfiguration config, ConfigurationObject configurationObject)
        {
            // A non-null config of any type other than FlexCubeConfig makes this cast throw
            // InvalidCastException.
            return new FlexCubeMethodBO((FlexCubeConfig.FlexCubeConfig)config, configurationObject);
        }

        ISchemaResolutionEngine IMethodBOService.CreateSchemaResolutionEngine()
        {
            return null;
        }

        System.Resources.ResourceManager IMethodBOService.ResourceManager
        {
            get
            {
                return FlexCubeMethod.FlexCubeMethodResources.ResourceManager;
            }
        }

        #endregion

        #region  IGetXmlResourceManagerService


        System.Resources.ResourceManager IGetXmlResourceManagerService.XmlResourceManager
        {
            get
            {
                // The FlexCubeConfig qualifier picks the XmlResources class from that namespace.
                return FlexCubeConfig.XmlResources.ResourceManager;
            }
        }

        #endregion

        #region ICommandBOService

        IGenericCommandBO ICommandBOService.Create(IConfiguration config)
        {
            return null;
        }

        #endregion

        #region IDeviceSettingsBOService

        IGenericDeviceSettingsBO IDeviceSettingsBOService.Create(IGenericConfigBO configBO)
        {
            return null;
        }

        #endregion

        #region IDiagBOService

        IGenericDiagBO IDiagBOService.Create(IGenericConfigBO configBO)
        {
            return null;
        }

        #endregion
    }
}
