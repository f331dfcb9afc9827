using Velvivel.IC.Method.Um.Bean;
using Velvivel.IC.Method.Apis.Serialisation.Services;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class LiveEvent
    {
    }
}
