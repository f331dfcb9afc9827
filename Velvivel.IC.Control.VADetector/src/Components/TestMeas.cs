/*
 * Test measurement choices with fixed values: OFF, NOISE, MEAS.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public enum TestMeas
    {
        OFF = 0,
        NOISE = 1,
        MEAS = 2,
    }
}
