/*
 * Exposes a static, writable sub-device number that stays 0 until assigned.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class ResLockIF
    {
        public static int SUBDEV_ELCDETECTOR;
    }
}
