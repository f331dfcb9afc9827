namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// Takes packets of device commands for sending (MainThread queues them).
    /// </summary>
    internal interface IPacket
    {
        void AddPacket(Packet packet);
    }
}
