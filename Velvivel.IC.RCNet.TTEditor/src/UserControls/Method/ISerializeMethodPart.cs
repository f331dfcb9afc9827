namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Method part that is copied and serialized with the method.
    /// </summary>
    public interface ISerializeMethodPart : IMethodPart
    {
    }
}
