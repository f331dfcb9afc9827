namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Properties of one chromatographic, auxiliary or monitor trace held in the configuration.
    /// </summary>
    public interface IConfigSignalProperties : IConfigSignalPropertiesBase
    {
    }
}
