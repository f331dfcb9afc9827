namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Carries the detector temperature measured last.
    /// </summary>
    public class DetectorTempEvent : InfoEvent
    {
        private readonly double temperature;

        public DetectorTempEvent(string deviceId, int index, double temperature) : base(deviceId, index)
        {
            this.temperature = temperature;
        }
    }
}
