using System;

namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
	
	// @CHANGE11
	// Funktionalität von Poller und MessageClass ersetzt
	public class UsbDefs
	{
		/// <summary> Die offizielle vendor ID von Velvivel.</summary>
		public const int VELVIVEL_ID = 2224;
		
		/// <summary> Die USB-spezifische Klassen-Nummer für Hub-Geräte.</summary>
		public const int CLASS_HUB = 9;
		
		/// <summary> Die USB-spezifische Klassen-Nummer für Printer-Geräte.</summary>
		public const int CLASS_PRINTER = 7;
		
		/// <summary> Die USB-spezifische Klassen-Nummer für MassStorage-Geräte.</summary>
		public const int CLASS_MASS_STORAGE = 8;
		
		/// <summary> Die USB-spezifische Klassen-Nummer für Keyboard-Geräte.</summary>
		public const int CLASS_KEYBOARD = 3;
		
		/// <summary> Die USB-spezifische Klassen-Nummer für Wireless-Geräte.</summary>
		public const int CLASS_WIRELESS = 224;
		
		/// <summary>Die USB-spezifische Klassen-Nummer für vendor-spezifische Geräte.</summary>
		public const int CLASS_VENDOR_SPECIFIC = 255;
		
		/// <summary>Globale DEVICE_LIST_HANDLE</summary>
		public static int DEVICE_LIST_HANDLE;
		
		/// <summary>Interfaceguid muss stimmen sonst wird die Registry nicht angesprochen</summary>
		//INTERFACE GUID MUSS STIMMEN
        internal const String GUID = "{1041A00E-934D-47b2-8886-DAFF452BD30C}";
	}
}
