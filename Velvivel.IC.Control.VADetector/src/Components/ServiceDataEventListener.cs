/*
 * Abstract callback that receives an RSServiceItem when that item fires.
 */
namespace  Velvivel.IC.Control.VADetector.Components {
    public abstract class ServiceDataEventListener
    {
        public abstract void serviceDataEvent(RSServiceItem rsServiceItem);
    }
}
