using Velvivel.IC.Method.Apis.Serialisation.Services;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class EventListener
    {
    }
}
