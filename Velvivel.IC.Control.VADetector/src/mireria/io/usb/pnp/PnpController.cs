namespace Velvivel.IC.Control.VADetector.mireria.io.usb.pnp
{
   using System;
   using usbio;
   using mireria.device.mdevices;
   //========================================================
   // OK reusable class 
   // 
   public sealed class PnpController : PnPNotify
   {
    //=======================

      [NonSerialized]
      internal static PnpController INSTANCE=null;
      /// <summary>
      /// Listeners are called in order of registration while the controller lock is held.
      /// </summary>
      [NonSerialized]
      internal System.Collections.ArrayList PNP_NOTIFY_LISTENER=null;
      internal static System.Collections.ArrayList USB_DEVICES=null;
      /// <summary>
      /// Filled by CreateDeviceList and emptied one at a time by PopAddedDevice in OnAdd.
      /// </summary>
      internal static System.Collections.ArrayList ADDED_DEVICES=null;
      internal static System.Collections.ArrayList REMOVED_DEVICES=null;
      public static System.Collections.ArrayList AddedDevices
      {
            get
            {
                return ADDED_DEVICES;
            }
      }
      public static System.Collections.ArrayList RemovedDevices
      {
            get
            {
                return REMOVED_DEVICES;
            }
      }
      public static System.Collections.ArrayList DeviceList
      {
            get
            {
                // Returns a copy, so callers can iterate it while a plug event replaces the list.
                return (System.Collections.ArrayList)USB_DEVICES.Clone();
            }
      }

      //============================
      private PnpController() 
      {
          PNP_NOTIFY_LISTENER=new System.Collections.ArrayList();
      }
      //============================

      public static PnpController GetInstance(IPnpNotifyListener pnpNotify)
      { 
            // This check is not locked; two threads calling at once could each create an instance.
            if (INSTANCE == null)
            {
                INSTANCE = new PnpController();
                // for distribution of added and removed devices
                INSTANCE.AddPnpListener(pnpNotify);
                USB_DEVICES=new System.Collections.ArrayList();
                ADDED_DEVICES=new System.Collections.ArrayList();
                REMOVED_DEVICES=new System.Collections.ArrayList();
                
                // The device lists must exist before this call, since OnAdd and OnRemove use them.
                INSTANCE.EnablePnPNotification("{1041A00E-934D-47b2-8886-DAFF452BD30C}");

                // build the initial device list
                INSTANCE.OnAdd();
            }
            
      return INSTANCE;
      }

      public void AddPnpListener(IPnpNotifyListener l)
      {
        lock(this)
        {
            PNP_NOTIFY_LISTENER.Add(l);
        }      
      }

      public void RemovePnpListener(IPnpNotifyListener l)
      {
        lock(this)
        {
            SupportClass.CollectionSupport.Remove(PNP_NOTIFY_LISTENER,l);
        }
      }

      // overwritten abstract method
      // delivered only after EnablePnPNotification
      public override void OnAdd()
      {
         lock(this)
         { 
            CreateDeviceList();

            // notify listeners of added devices
            UsbDevice dev;
            // Each added device goes to every listener before the next one is popped.
            while ((dev=PopAddedDevice())!=null)
            {
               System.Collections.IEnumerator entry=PNP_NOTIFY_LISTENER.GetEnumerator();    
               while (entry.MoveNext())
               {
                     IPnpNotifyListener x=(IPnpNotifyListener)entry.Current;
                     if (x!=null)
                     {
                       x.AddUsbDevice(dev);
                     }
               }
            }
         }

      }

      public override void OnRemove()
      {
         lock(this)
         {
           CreateDeviceList();

           // notify listeners of removed devices
           UsbDevice dev;
           while ((dev=PopRemovedDevice())!=null)
           {
              System.Collections.IEnumerator entry=PNP_NOTIFY_LISTENER.GetEnumerator();
              while (entry.MoveNext())
              {
                    IPnpNotifyListener x=(IPnpNotifyListener)entry.Current;
                    if (x!=null)
                    {
                      x.RemoveUsbDevice(dev);
                    }
              }
           }
         }
      }

      //===========================================
      public static bool HasEnumError()
       {
	     // Always false.
	     return false;
	   }

	   //===========================================

       // called from IUsbNotifyListener interface
       public static IUsbDeviceIf GetDevice(int deviceNumber)
       {
         // deviceNumber is an index into the current list, and an index out of range throws.
         return (UsbDevice)USB_DEVICES[deviceNumber];
       }

      public static UsbDevice GetDevice(int vid,int pid,int rev,String serialNumber)
      {
         System.Collections.IEnumerator entry=USB_DEVICES.GetEnumerator();
         while (entry.MoveNext())
         {
             UsbDevice dev=(UsbDevice)entry.Current;
             // A value of -1 stands for vendor 2224; -1 in pid, rev or an empty serial makes that
             // field match any device.
             vid=(vid==-1)?2224:vid;
             if (dev != null)
             {
               int i_pid=(pid == -1)?-1:dev.PRODUCT_ID;
               int i_rev=(rev == -1)?-1:dev.REVISION;
               String str_IN_RemotePort_SN=(serialNumber.Equals(String.Empty))?String.Empty:dev.SERIAL_NUMBER;
               // The first device that matches is returned, even if more would match.
               if (dev.VENDOR_ID==vid && i_pid==pid && i_rev==rev && str_IN_RemotePort_SN.Equals(serialNumber))
               {
                  return dev;
               }
            }
         }
         // not found
         return null;   
      }

      public static UsbDevice GetDevice(UsbDevice udi)
      {
         return GetDevice(udi.VENDOR_ID,udi.PRODUCT_ID,udi.REVISION,udi.SERIAL_NUMBER);
      }


     public static UsbDevice PopAddedDevice() 
     {
        System.Collections.IEnumerator entry=ADDED_DEVICES.GetEnumerator();
        while (entry.MoveNext())
        {
            UsbDevice dev=(UsbDevice)entry.Current;
            // Only the first element is taken, and the method returns before the enumerator moves
            // on, so changing the list here is allowed.
            SupportClass.CollectionSupport.Remove(ADDED_DEVICES,dev);
            return dev;
        }
        return null;
     }

      //=======================================

       // called from IUsbNotifyListener interface
       public static UsbDevice PopRemovedDevice() 
       { 
        System.Collections.IEnumerator entry=REMOVED_DEVICES.GetEnumerator();
        while (entry.MoveNext())
        {
            UsbDevice dev=(UsbDevice)entry.Current;
            SupportClass.CollectionSupport.Remove(REMOVED_DEVICES,dev);
            return dev;
        }
        return null;        
       }

      //=======================================
      private static void CreateDeviceList() 
      {
         int sts=0;
         
	     // func destroys device list, if its already exists
	     usbio.UsbIo.DestroyDeviceList(UsbDefs.DEVICE_LIST_HANDLE);
	     
	     // and creates new device list
	     // UsbDefs.DEVICE_LIST_HANDLE is 0 after error
	     UsbDefs.DEVICE_LIST_HANDLE=(int)usbio.UsbIo.CreateDeviceList("{1041A00E-934D-47b2-8886-DAFF452BD30C}");
         // On a handle of 0 the old USB_DEVICES list is kept, and no add or remove is reported.
         if (UsbDefs.DEVICE_LIST_HANDLE == 0)
            return;
         
	     // allocate temporary device list and create new
	     System.Collections.ArrayList vDev=new System.Collections.ArrayList();
	     
	     // set device to found devices and for added devices too
 	     for (int i=0;i<127 && sts==0;i++)
	     {
            UsbDevice Ud=new UsbDevice();
		    
            // Scanning stops at the first instance that cannot be opened, or after 127 instances.
            sts=Ud.Open(i,UsbDefs.DEVICE_LIST_HANDLE,"{1041A00E-934D-47b2-8886-DAFF452BD30C}");
            // ... can be opened, check if new device -> add to vAdd
            if (sts==0)
            {
               // Devices are matched by vendor, product, revision and serial, so the object a
               // listener already holds is kept with its new instance number.
               UsbDevice oldObject=PnpController.GetDevice(Ud);
               // get old object to not loose pointers etc.
               if (oldObject!=null && !vDev.Contains(oldObject))
               {
                  // the new object is not kept, so release it
                  Ud.Close();

                  // save new instance number in appropriate instance
                  oldObject.INSTANCE_NUMBER=i;
                  
                  // put in the device list at current device index
                  vDev.Insert(i,oldObject);
               }
               else
               {

                  // save new instance number in appropriate instance
                  Ud.INSTANCE_NUMBER=i;
                  
                  // put in the list at current index
                  vDev.Insert(i,Ud);
 
                  // Only devices that were not in the previous list are reported as added.
                  ADDED_DEVICES.Add(Ud);    
               }
            }
	     }
       
         // lost devices
	     for (int i=0;i<USB_DEVICES.Count;i++)
	     {
  		    // Old entries not in the new list are closed before they are reported as removed.
  		    UsbDevice Ud=(UsbDevice)USB_DEVICES[i];        
            
            // if vDev doesn't hold any of the old ids -> add to vRem
            if (!vDev.Contains(Ud))
            {
               // the device is REMOVED -> so we close it before 
               Ud.Close();   
               // to notify higher level of lost devices
               REMOVED_DEVICES.Add(Ud);
            }
	     }
         //=====ADDED ==================================
         // replace old device list with new one
	     USB_DEVICES=vDev;	     
      }

      public void CloseAll() 
      {
         lock(this)
         {
            // einzelne Devices schliessen  
            for (int i=0;i<USB_DEVICES.Count;i++)
	        {
  		      UsbDevice Ud=(UsbDevice)USB_DEVICES[i];        
  		      // Each device is closed before the native device list is destroyed.
  		      Ud.Close();     
            }
            
            // und das Feld Löschen
            USB_DEVICES.Clear();
	        
            // and destroys device list
	        usbio.UsbIo.DestroyDeviceList(UsbDefs.DEVICE_LIST_HANDLE);
            // 0 is a reserved (invalide device list Handle)
            UsbDefs.DEVICE_LIST_HANDLE=0;
         }
      }
   }
}
