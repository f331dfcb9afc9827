namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// addressing data of a control item
    /// </summary>
    internal class ControlItem
    {
        /// <summary>
        /// Index of the service item
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Node-ID of the device
        /// </summary>
        public int NID { get; set; }

        /// <summary>
        /// Process-ID of the device
        /// </summary>
        public int PID { get; set; }
    }
}
