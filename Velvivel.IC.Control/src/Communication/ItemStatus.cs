using Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// status value of an item reported by a device
    /// </summary>
    internal class ItemStatus
    {
        /// <summary>
        /// Index of the device
        /// </summary>
        public int DeviceID { get; set; }

        /// <summary>
        /// Index of the service item
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// identifier of the item
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// value of the item
        /// </summary>
        public object ItemValue { get; set; }

        /// <summary>
        /// identifier of the service
        /// </summary>
        public int ServiceID { get; set; }

        /// <summary>
        /// type of the item value
        /// </summary>
        public ItemValueType ValueType { get; set; }
    }
}
