namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Tells whether the potentiostat runs (a sequence started) or stopped.
    /// </summary>
    public class VaDetectorPotentiostatEvent : InfoEvent
    {
        private readonly bool active;

        public VaDetectorPotentiostatEvent(string deviceId, int index, bool active) : base(deviceId, index)
        {
            this.active = active;
        }
    }
}
