namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Gives access to the device capabilities.
    /// </summary>
    public interface IBOService
    {
        ICapabilities Capabilities { get; }

        /// <summary>
        /// Creates the configuration business object of the given module type.
        /// </summary>
        IGenericConfigBO Create(IServiceProvider serviceProvider, string moduleType);

        /// <summary>
        /// Creates the method business object for a configuration and its configuration object.
        /// </summary>
        IGenericMethodBO Create(IConfiguration config, ConfigurationObject configurationObject);
    }
}
