using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;



namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Base config business object for all the config related to Line Controller
    /// </summary>
    /// <typeparam name="TConfig">Generated config type</typeparam>
    public abstract class LCConfigBaseBO<TConfig> : DriverConfigBaseBO<TConfig>, IGenericLCConfigBO
    where TConfig: LCConfigBaseType
    {
        #region IGenericLCConfigBO Members

        /// <summary>
        /// Explicit interface implementation: callers reach the LC configuration through
        /// IGenericLCConfigBO without knowing TConfig, and the cast throws if Config does not
        /// implement ILCConfiguration.
        /// </summary>
        ILCConfiguration IGenericLCConfigBO.Config
        {
            get
            {
                return (ILCConfiguration)Config;
            }
        }

        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="serviceProvider">Service provider instance</param>
        /// <param name="service">Service instance</param>
        /// <param name="moduleType">Module type</param>
        protected LCConfigBaseBO(IServiceProvider serviceProvider, IBOService service, string moduleType)
            : base(serviceProvider, service, moduleType)
        {
        }
    }
}
