namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Tells whether the measuring cell is switched on.
    /// </summary>
    public class VaDetectorCellEvent : InfoEvent
    {
        private readonly bool cellOn;

        public VaDetectorCellEvent(string deviceId, int index, bool cellOn) : base(deviceId, index)
        {
            this.cellOn = cellOn;
        }
    }
}
