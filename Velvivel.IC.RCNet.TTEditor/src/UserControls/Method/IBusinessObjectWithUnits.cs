/*
 * Declares a business object that sets up its units when SetupUnits is called.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IBusinessObjectWithUnits : IBusinessObject
    {
        void SetupUnits();
    }
}
