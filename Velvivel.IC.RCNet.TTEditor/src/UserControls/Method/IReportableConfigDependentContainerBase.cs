namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Configuration dependent container whose business object can be reported.
    /// </summary>
    public interface IReportableConfigDependentContainerBase : IConfigDependentContainerBase, IReportableContainer
    {
    }
}
