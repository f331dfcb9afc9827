/*
 * Plain holder with no behaviour that bundles a device number, a TimeProgramEngineState and a
 * TimeProgramEntry.
 */
namespace Velvivel.IC.RCNet
{
    class TimeProgramEngineEventHandlerArgs
    {
        public int DeviceNumber { get; set; }
        public TimeProgramEngineState State { get; set; }
        public TimeProgramEntry TimeProgramEntry { get; set; }
    }
}
