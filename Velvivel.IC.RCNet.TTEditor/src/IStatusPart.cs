using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type StatusPart.
    /// </summary>
    public partial interface IStatusPart : IBusinessObjectWithUnits, IBusinessObjectWithDefault
    {
        /// <summary>
        /// Property Get\Set for Default.
        /// </summary>
        new IStatusPart Default { get; }

        /// <summary>
        /// Property Get\Set for Root.
        /// </summary>
        IStatus Root { get; }
    }
}
