/*
 * Pairs a process ID with a service ID and carries nothing else.
 */
namespace Velvivel.IC.Control.Devices
{
    internal class SystemProcess
    {
        public int ProcessID { get; set; }
        public int ServiceID { get; set; }
    }
}
