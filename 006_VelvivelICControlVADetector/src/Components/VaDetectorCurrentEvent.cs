namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Event type with no members; it carries no data.
    /// </summary>
    public class VaDetectorCurrentEvent
    {
    }
}
