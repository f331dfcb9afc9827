/*
 * Two time units with fixed values: seconds 0, milliseconds 1.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public enum TimeUnit
    {
        SECONDS = 0,
        MILLISECONDS = 1
    }
    
}
