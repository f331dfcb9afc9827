using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type Status.
    /// </summary>
    public partial interface IStatus : IStatusPart, IBusinessObjectWithUnits, IBusinessObjectWithDefault, IConfigDependentBusinessObjectRoot, IBusinessObjectRoot, IReportResourceSupport
    {
        /// <summary>
        /// Property Get\Set for Container.
        /// </summary>
        new IStatusContainerBase Container { get; }

        /// <summary>
        /// The new keyword narrows inherited members to status types. For example, Default returns
        /// IStatus instead of the base type.
        /// </summary>
        new ResourceMapper ResourceMapper { get; }
        new IStatus Default { get; }
        new IConfiguration Configuration { get; }
        void SetDefaults();
    }
}
