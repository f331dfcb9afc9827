/*
 * Groups a device ID, a module index and a device property into one mutable record.
 */
namespace Velvivel.IC.Control
{
    using Velvivel.IC.Control.Interfaces;
    using log4net;

    internal class ModuleError
    {
        public int DeviceID { get; set; }
        public int ModuleIndex { get; set; }
        public DeviceProperty Property { get; set; }
    }
}
