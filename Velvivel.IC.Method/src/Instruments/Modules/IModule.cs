namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// Marks the settings classes of one instrument module inside a method.
    /// </summary>
    public interface IModule
    {
    }
}
