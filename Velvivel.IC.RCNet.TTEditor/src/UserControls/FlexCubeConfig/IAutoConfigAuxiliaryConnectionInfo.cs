using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of the AutoConfig data of the FlexCube
    /// </summary>
    public interface IAutoConfigAuxiliaryConnectionInfo :
        DriverBaseBO.IBusinessObject, 
        IAutoConfigConnectionInfo
    {
        /// <summary>
        /// Determines whether auxiliary connection is used.
        /// 
        /// <para>Available in firmware versions 01.90 or above. As of communication protocol definition
        /// 'SlaveConnectionInfo' is only available for FlexCube modules with Chemical gate or Font Pump modules.
        /// Those modules are treated as Velvivel Interface box so that another module can be connected behind
        /// them.  '<see cref="AutoConfigConnectionInfo"/>' specifies the behavior for such module when extending the
        ///  FlexCube module by another module following the box.</para>
        /// </summary>
        bool UseAuxiliaryConnection { get; }
    }
}
