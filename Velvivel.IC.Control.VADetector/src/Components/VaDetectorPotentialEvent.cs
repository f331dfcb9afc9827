namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Tells the potential the detector applies now.
    /// </summary>
    public class VaDetectorPotentialEvent : InfoEvent, DevEventIF
    {
        private readonly double potential;

        public VaDetectorPotentialEvent(string deviceId, int index, double potential) : base(deviceId, index)
        {
            this.potential = potential;
        }
    }
}
