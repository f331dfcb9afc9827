/*
 * Business object with units that can be told its configuration has changed.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigDependentBusinessObject : IBusinessObjectWithUnits
    {
        void NotifyConfigChange();
    }
}
