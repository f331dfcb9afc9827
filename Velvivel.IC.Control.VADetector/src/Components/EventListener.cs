
/*
 * Declares a public class with no fields, methods or base type.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class EventListener
    {
    }
}
