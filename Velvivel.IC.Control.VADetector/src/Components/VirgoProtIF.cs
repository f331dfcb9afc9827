
/*
 * setHead returns a ProtocolIF for a process and service id. Listeners are added per node and
 * removed with or without a node id.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VirgoProtIF
    {
        ProtocolIF setHead(int processId, int serviceId);
        void add(int processId, int serviceId, int nodeId, ServiceListener listener);
        void remove(ServiceListener listener, int nodeId);
        void remove(ServiceListener listener);
    }
    
}
