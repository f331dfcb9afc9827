namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of a position of a LcValve.
    /// </summary>
    public interface ILcValvePositionDescription : ILcValvePositionDescriptionBase, DriverBaseBO.IBusinessObject
    {
    }
}
