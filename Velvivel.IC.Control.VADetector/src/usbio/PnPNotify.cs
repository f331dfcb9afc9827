/*
 * Turns plug-and-play notifications on and off for a device interface GUID through a USBIO COM
 * object. Only the parameterless constructor creates that object. An instance built with the other
 * constructor therefore returns 0 from both enable and disable without calling the COM object.
 * OnAdd and OnRemove are empty virtual hooks for subclasses to override.
 */
using USBIOCOMLib;
using Velvivel.IC.Control.VADetector.usbio;

namespace Velvivel.IC.Control.VADetector.usbio {
    public class PnPNotify : IPnPNotifyInterface {

        private readonly USBIOInterfaceClass mIUSBIOInterface;

        private readonly IPnPNotifyInterface mPnInterf;

        public int DisablePnPNotification(string guid)
        {
            // Stays 0 when there is no COM object or the GUID is null, so those cases look the
            // same as the COM call's result of 0.
            var nret = 0;
            if ((mIUSBIOInterface != null) && (guid != null))
            {
                mIUSBIOInterface.DisablePnPNotification(guid, out nret);
            }
            return nret;
        }

        private int EnablePnPNotification(string guid, IPnPNotifyInterface ipnPNotifyInterface)
        {       
                var nRet = 0;
                if ((mIUSBIOInterface != null) && (guid != null))
                {
                    mIUSBIOInterface.EnablePnPNotification(guid, out nRet);
                    // Assigns the parameter only, so the caller's argument is unchanged.
                    ipnPNotifyInterface = (nRet != 0) ? null : this;
                }
                return nRet;           
        }

        public PnPNotify()
        {
            mPnInterf = null;
            mIUSBIOInterface = new USBIOInterfaceClass();
        }

        public PnPNotify(IPnPNotifyInterface pninterface)
        {
            mPnInterf = pninterface;
        }

        public int EnablePnPNotification(string guid)
        {
            // A null GUID returns this fixed nonzero code without calling the private overload.
            if (guid == null) return -536866816; // strange value

            // Passes the stored interface when one was supplied, otherwise this object.
            return mPnInterf == null ? EnablePnPNotification(guid, this) : EnablePnPNotification(guid, mPnInterf);
        }

        public virtual void OnAdd()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
