using System;
using System.IO;
using System.Collections;

namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
	using UsbIo = usbio.UsbIo;
	using IOStructs = usbio.structs.IOStructs;
	using UsbioSetConfiguration = usbio.structs.UsbioSetConfiguration;
	using USBCommonDescriptor = usbio.structs.USBCommonDescriptor;
	using USBStringDescriptor = usbio.structs.USBStringDescriptor;
	using USBDeviceDescriptor = usbio.structs.USBDeviceDescriptor;
	using SupportClass = mireria.device.mdevices.SupportClass;
	
	/// <summary>Liste der unterstützten Bulk-Endpunkte des Geräts. </summary>
	
	// @CHANGE11
	// VID und PIDs enthalten statische Werte
	public class UsbDevice:IUsbDeviceIf
	{
		/// <summary>
		/// Bit 7 of a USB endpoint address marks the IN direction and the low bits hold the
		/// endpoint number. So 0x03 is OUT endpoint 3, 0x84 is IN endpoint 4 and 0x82 is IN
		/// endpoint 2.
		/// </summary>
		public const int BULK_OUT_EP = 0x03; // Bulk Out Endpoint  = 3 BULK_EP2
		public const int BULK_IN_EP = 0x84; // Bulk In Endpoint = 132  BULK_EP1
		public const int INTERRUPT_IN_EP = 0x82; // Interrupt IN Endpoint = 130  INT_EP1
		
		// ** Beachten: Die Applikation MUSS nach erfolgreichem open() die vom System zur Verfügung gestellte
		// ** Geräteinformation mit der anfragenden vergleichen => CHECK_DEVICE_IDENTITY
		
		/// <summary> Einstellungswert für Konfigurationsindex.</summary>
		public const short CONFIG_INDEX = 0;
		
		/// <summary>Einstellungswert dafür, aus wievielen Interface die Konfiguration besteht</summary>
		public const short CONFIG_NB_OF_INTERFACES = 1;
		
		/// <summary> Einstellungswert für Interface.</summary>
		public const short CONFIG_INTERFACE = 0;
		
		/// <summary> Einstellungswert für Interface Alternate Setting.</summary>
		public const short CONFIG_ALT_SETTING = 0;
		
		/// <summary> Einstellungswert für maximale Transfergröße.</summary>
		public const int CONFIG_TRAN_SIZE = 1024;
		
		/// <summary>Hält die usbReader, um sie zu stoppen</summary>
		protected internal ArrayList USB_READER;
		
		/// <summary> Hält die usbWriter, um sie zu stoppen.</summary>
		protected internal ArrayList USB_WRITER;
		
		/// <summary> Hält die Device Vendor ID.</summary>
		public int VENDOR_ID;
		
		/// <summary> Hält die Device Produkt ID.</summary>
		public int PRODUCT_ID;
		
		/// <summary> Hält die Device Revision.</summary>
		public int REVISION;
		
		/// <summary> Hält die Device Class ID.</summary>
		public int CLASS_ID;
		
		/// <summary> Hält die Device-Seriennumber.</summary>
		public String SERIAL_NUMBER;
		
		/// <summary> Hält den Namen des Device-Produkts.</summary>
		protected internal String PRODUCT_NAME;
		
		/// <summary> true=Mouse, nicht unterstützt. </summary>
		public bool MOUSE = false;

		/// <summary> Hält die Device-Instanznummer.</summary>
		public int INSTANCE_NUMBER;
		
		/// <summary>Hardwaredescriptor</summary>
		protected internal USBDeviceDescriptor M_DEVICE_DESCRIPTOR;
		
		/// <summary> Usbio-Klasse.</summary>
		private readonly UsbIo mUsbIo;

		/// <summary>
		/// Returns the serial number of the device.
		/// 
		/// </summary>
		/// <returns> Returns the defs.USB-serial number.
		/// </returns>
		public virtual String Serial
		{
			get
			{
				return SERIAL_NUMBER;
			}
			
		}

		/// <summary>
		/// Returns the name of the product if available.
		/// </summary>
		/// <returns> Returns the name of the product.
		/// </returns>
        public virtual String ProductName
		{
			get
			{
				return PRODUCT_NAME;
			}
			
		}

		/// <summary>
		/// Returns the instance number of the device.
		/// </summary>
		/// <returns> Returns the instance number of the device.
		/// </returns>
		public virtual int InstanceNumber
		{
			get
			{
				return INSTANCE_NUMBER;
			}
			
		}
		
		/// <summary>
		/// Erzeugt aus einem gegebenem UsbInput/OutputStream-Objektes Input- und Output-StreamSynch-Objekte
        /// Klassen zur Gewährleistung der gegenseitigen Ausgrenzung: UsbStream ==> metr\device\mdevices\usbio
        /// </summary>
        /// <returns>  returns signed bytes
		/// </returns>
		public virtual Stream InputStream
		{
			get
			{
				// Each access creates a new stream object, so keep the returned instance instead
				// of reading the property again. As a signed byte, 0x84 has the value -124, but
				// its bit pattern still names the endpoint.
				return new UsbInputStreamSynch(this, (SByte) SupportClass.Identity(UsbDevice.BULK_IN_EP));
			}

		}
		
		/// <summary>
		/// Erzeugt aus einem gegebenem UsbInput/OutputStream-Objektes Input- und Output-StreamSynch-Objekte
		/// Klassen zur Gewährleistung der gegenseitigen Ausgrenzung: UsbStream ==> metr\device\mdevices\usbio
        /// </summary>
        /// <returns>  returns signed bytes
		/// </returns>
		public virtual Stream EventStream
		{
			get
			{
				// Reads the interrupt endpoint, while InputStream reads the bulk endpoint. Both
				// share the static UsbInputStreamSynch.Timeout.
				return new UsbInputStreamSynch(this, (SByte) SupportClass.Identity(UsbDevice.INTERRUPT_IN_EP));
			}
			
		}
		
		/// <summary>
		/// Erzeugt aus einem gegebenem UsbInput/OutputStream-Objektes Input- und Output-StreamSynch-Objekte
		/// Klassen zur Gewährleistung der gegenseitigen Ausgrenzung: UsbStream ==> metr\device\mdevices\usbio 
        /// </summary>
        /// <returns>  returns signed bytes
		/// </returns>
		public virtual Stream OutputStream
		{
			get
			{
				// A new stream on bulk OUT endpoint 3 on every access.
				return new UsbOutputStreamSynch(this, (SByte) SupportClass.Identity(UsbDevice.BULK_OUT_EP));
			}
		}

		/// <summary>
		/// Setzt den Read-Timeout für Reader und Input-Streams.
		/// </summary>
		public virtual int ReadTimeout
		{
		    set
			{
				// Both targets are static, so the timeout applies to every reader and input stream
				// in the process, not only to this device.
				UsbReader.ReadTimeout = value;
				UsbInputStreamSynch.Timeout = value;
			}

		}
		
		/// <summary> Dieser Instanz der Klasse, initialisiert den Array für Reader und die
		/// für die Writer. 
        /// Ein Usb_Reader ist ein Thread, der Daten eines spezifischen Endpunkts liest. 
        /// </summary>
		public UsbDevice()
		{
			M_DEVICE_DESCRIPTOR = new USBDeviceDescriptor();
			mUsbIo = new UsbIo();
			// These capacities are only initial sizes, and the lists grow as more threads are
			// registered.
			USB_READER = new ArrayList(2); // Bulk-Out, Interrupt-In
			USB_WRITER = new ArrayList(1); // Bulk-In
		}
		
		public virtual int GetConfigurationInfo(ref IOStructs.USBIOConfigurationInfo config)
		{
			return mUsbIo.GetConfigurationInfo(ref config);
		}
		
		/// <summary> Öffnet das Gerät über die interne UsbIo-Instanz und liest dessen Kenndaten.
		/// 
		/// </summary>
		/// <param name="instanceNumber">Device-Instanznummer (null ist das erste Instance)
		/// </param>
		/// <param name="deviceList">Zeiger auf die Liste der anzufordernden Geräte
		/// </param>
		/// <param name="interfaceGuid">Die Interface-GUID
		/// </param>
		/// <returns> Fehlercode.
		/// </returns>
		public virtual int Open(int instanceNumber, int deviceList, String interfaceGuid)
		{
			// INSTANCE_NUMBER is recorded even when opening fails. A non-zero code from any step
			// returns at once and skips the later steps.
			int result = mUsbIo.Open(instanceNumber, deviceList, interfaceGuid);
			INSTANCE_NUMBER = instanceNumber;
			if (result != 0)
			{
				return result;
			}

		    // The return code of this call is not checked, so a failure here does not stop Open.
		    IOStructs.USBIOConfigurationInfo configurationInfo = default(IOStructs.USBIOConfigurationInfo);
		    mUsbIo.GetConfigurationInfo(ref configurationInfo);
		    result = mUsbIo.GetDeviceDescriptor(M_DEVICE_DESCRIPTOR);
		    if (result != 0)
		    {
		        return result;
		    }
		    // The identity fields are set only after a successful descriptor read. On an earlier
		    // error they keep their previous values.
		    VENDOR_ID = (int) M_DEVICE_DESCRIPTOR.ID_VENDOR;
		    PRODUCT_ID = (int) M_DEVICE_DESCRIPTOR.ID_PRODUCT;
		    REVISION = (int) M_DEVICE_DESCRIPTOR.BCD_DEVICE;
		    CLASS_ID = (int) M_DEVICE_DESCRIPTOR.B_DEVICE_CLASS;
		    
		    USBStringDescriptor sd = new USBStringDescriptor();
		    // One descriptor object serves both string reads. A failed read leaves SERIAL_NUMBER
		    // or PRODUCT_NAME unchanged, which is null on a fresh instance.
		    if (mUsbIo.GetStringDescriptor(sd, M_DEVICE_DESCRIPTOR.SERIAL_NUMBER, 0) == 0)
		    {
		        SERIAL_NUMBER = sd.STR;
		    }
		    
		    if (mUsbIo.GetStringDescriptor(sd, M_DEVICE_DESCRIPTOR.PRODUCT, 0) == 0)
		    {
		        PRODUCT_NAME = sd.STR;
		    }
		    
		    // Auswahl einer Konfiguration...
		    // Initialisierung des Geräts für read and write access.
		    UsbioSetConfiguration setConfig = new UsbioSetConfiguration {
		        CONFIGURATION_INDEX = CONFIG_INDEX, 
		        NB_OF_INTERFACES = CONFIG_NB_OF_INTERFACES
		    };

		    // Only slot 0 is filled, matching NB_OF_INTERFACES = 1. The other 31 slots stay as
		    // constructed.
		    setConfig.INTERFACE_LIST[0].INTERFACE_INDEX = CONFIG_INTERFACE;
		    setConfig.INTERFACE_LIST[0].ALTERNATE_SETTING_INDEX = CONFIG_ALT_SETTING;
		    setConfig.INTERFACE_LIST[0].MAXIMUM_TRANSFER_SIZE = CONFIG_TRAN_SIZE;
		    // This result becomes Open's return value, with 0 meaning success as for the earlier
		    // calls.
		    result = mUsbIo.SetConfiguration(setConfig);
		    
		    return result;
		}
		
		/// <summary> Stoppt die Threads USB_WRITER und USB_READER. 
        /// Die registrierten Writer und Reader werden aus den Listen entfernt und
        /// die Threads gestoppt.
		/// Usb.io wird danach geschlossen.
		/// </summary>
		public virtual void  Close()
		{
			// Writers are stopped before readers, and mUsbIo is closed only after every registered
			// thread was told to shut down.
			lock (this)
			{
				while (USB_WRITER.Count > 0)
				{
					System.Object tempObject;
					tempObject = USB_WRITER[0];
					// Each entry is removed before ShutdownThread runs. If a shutdown throws, the
					// remaining entries stay in the list for a later Close.
					USB_WRITER.RemoveAt(0);
					UsbWriter usbWriter = (UsbWriter) tempObject;
					usbWriter.ShutdownThread();
				} 
				while (USB_READER.Count > 0)
				{
					System.Object tempObject2;
					tempObject2 = USB_READER[0];
					USB_READER.RemoveAt(0);
					UsbReader usbReader = (UsbReader) tempObject2;
					usbReader.ShutdownThread();
				}
				mUsbIo.Close();
			}
		}
		
		/// <summary> Die genutzten Reader registrieren. Das können multiple sein bei usb es sind
		/// beide hinterlegt, die häufig verwendet werden.
		/// </summary>
		/// <param name="reader">Die benutzte Reader-Instanz.</param>
		public virtual void  AddReader(UsbReader reader)
		{
			USB_READER.Add(reader);
		}

		/// <summary> Hier das genutzte Writer-Vehikel registrieren  </summary>
		/// <param name="writer">Der genutzte Writer-Threadbezeichner.</param>
		public virtual void  AddWriter(UsbWriter writer)
		{
			USB_WRITER.Add(writer);
		}
		
		/// <summary> Ermittelt, ob das USB-Gerät zu vid, pid und revision passt.
		/// 
		/// </summary>
		/// <param name="vid">ist die Vendor-Id
		/// </param>
		/// <param name="pid">ist die Product-Id
		/// </param>
		/// <param name="rev">ist die Revision
		/// 
		/// </param>
		/// <returns> true, das Gerät entspricht dem gewünschten Typ
		/// </returns>
		public virtual bool IsOfType(int vid, int pid, int rev)
		{
			bool result = true;
			// vid -1 does not mean any vendor; it means the vendor ID in UsbDefs (2224). pid and
			// rev of -1 mean any value, so IsOfType(-1, -1, -1) is true only when VENDOR_ID is
			// 2224.
			if (vid == - 1)
			{
				result = VENDOR_ID == UsbDefs.VELVIVEL_ID;
			}
			else
			{
				result = vid == VENDOR_ID;
			}
			
			if (pid != - 1)
			{
				if (pid != PRODUCT_ID)
				{
					result = false;
				}
			}
			
			if (rev != - 1)
			{
				if (rev != REVISION)
				{
					result = false;
				}
			}
			
			return result;
		}
		
		/// <summary>Ermittelt, ob das USB-Gerät zu vid, pid, revision und serialnumber passt.
		/// 
		/// </summary>
		/// <param name="vid">ist die Vendor-Id
		/// </param>
		/// <param name="pid">ist die Product-Id
		/// </param>
		/// <param name="rev">ist die Revision
		/// </param>
		/// <param name="serialnumber">ist die Seriennummer
		/// 
		/// </param>
		/// <returns> true, das Gerät ist richtig
		/// </returns>
        public virtual bool IsThisDevice(int vid, int pid, int rev, String serialnumber)
		{
			// Vendor, product, revision and serial must all match.
			if (IsOfType(vid, pid, rev) == true)
			{
				// The comparison is exact and case-sensitive. A null serialnumber gives false. If
				// the serial descriptor could not be read in Open, SERIAL_NUMBER is null and this
				// call throws NullReferenceException.
				return SERIAL_NUMBER.Equals(serialnumber);
			}
			else
			{
				return false;
			}
		}
	}
}
