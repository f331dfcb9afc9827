/*
 * Test electrode choices 0 to 3: OFF, WE, RE_AE or ALL.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public enum TestElectrode
    {
        OFF = 0,
        WE = 1,
        RE_AE = 2,
        ALL = 3,
    }
}
