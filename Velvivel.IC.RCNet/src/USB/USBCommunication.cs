/*
 * Discovers attached instruments through the USBIO COM interface and a separate Alias probe. It
 * turns them either into plain device records or into auto-configuration entries that carry live
 * instrument data. Both scans create a fresh COM interface and enumerate its devices. For each
 * index they open the device, read its descriptor and string serial number, branch on the product
 * id, then close it and pause before the next index. A ManualResetEvent tracks whether a device is
 * open so that open and close calls pair up, and the per-family device objects are cached in
 * fields. Dispose releases the COM object, asks COM to free unused libraries and forces a garbage
 * collection.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Velvivel.IC.RCNet.Helper;
using USBIOCOMLib;

#endregion

namespace Velvivel.IC.RCNet.USB
{
	/// <summary>
	/// An instance holds one COM interface at a time in usbIOInterface; each scan replaces it, and
	/// the open, close and descriptor helpers act on whichever interface is current.
	/// </summary>
	public class USBCommunication : IDisposable
	{
		#region Fields

		/// <summary>
		/// Null until a scan runs and again after Dispose; OpenDevice, CloseDevice and the
		/// descriptor helpers use it without creating it, so a scan must run first.
		/// </summary>
		private USBIOInterfaceClass usbIOInterface;

		#endregion

		#region Methods

		/// <summary>
		/// Reads the raw device descriptor into a buffer sized to USBDeviceDescriptor and converts
		/// it to the struct. DumpDeviceDescriptor then fills serialNumber from the string
		/// descriptor the struct points at. The serial is trimmed to a per-product length, and the
		/// method returns true whenever the driver status is zero, even when the struct conversion
		/// failed; in that case descriptorStructure and serialNumber keep the caller's values. Any
		/// exception is wrapped in RCFatalException.
		/// </summary>
		private bool GetDeviceDescriptor(USBIOInterfaceClass usbInterface, ref string serialNumber, ref USBIOHelper.USBDeviceDescriptor descriptorStructure)
		{
			bool retVal = false;

			try
			{
				if (usbInterface != null)
				{
					int byteCount = Marshal.SizeOf(typeof(USBIOHelper.USBDeviceDescriptor));
					Array descriptor = new byte[byteCount];
					int status;

					usbInterface.GetDeviceDescriptor(ref descriptor, ref byteCount, out status);

					if (status == 0)
					{
						if (Misc.TryToStructure((byte[])descriptor, out descriptorStructure))
						{
							this.DumpDeviceDescriptor(descriptorStructure, ref serialNumber);
						}

                        // Kept only to detect and log a change made by the trimming below.
                        string originalSerialNumber = serialNumber;

                        // Trim the serial number to the length used by each device type
                        if (descriptorStructure.idProduct == 57 || descriptorStructure.idProduct == 19) // Virgo, Flamingo
						{
							if (serialNumber.Length >= 8)
							{
								serialNumber = serialNumber.Substring(0, 8);
							}
						}
						else if (descriptorStructure.idProduct == 40 && serialNumber.Length >= 4) // Lumen version 944
						{
							serialNumber = serialNumber.Substring(0, 4);
						}
						else if (descriptorStructure.idProduct == 60 && serialNumber.Length >= 8) // Lumen version 947
						{
							serialNumber = serialNumber.Substring(0, 8);
						}


                        // String inequality compares values, so a serial of exactly the limit
                        // length, for example 8 characters for Virgo, compares equal after
                        // Substring and logs no warning.
                        if (serialNumber != originalSerialNumber)
                        {
                            Debug.LogWarning(EventIdentifier.USBCommunication, "Serial Number was scrubbed: formerly '" + originalSerialNumber + "', now '" + serialNumber + "'");
                        }
						retVal = true;
					}
					else
					{
						string message = this.usbIOInterface.ErrorText(status);
						Debug.LogError(EventIdentifier.USBCommunication, message);
					}
				}
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
			return retVal;
		}

		/// <summary>
		/// Scans USBIO devices and maps each known product id to a USBDevice whose serial is the
		/// hex string serial converted to decimal text, then adds an Alias device found by the
		/// separate helper. Unknown product ids and devices that fail to open add nothing.
		/// Exceptions are logged and rethrown, so a single bad serial aborts the whole scan and no
		/// partial list is returned.
		/// </summary>
		internal List<USBDevice> GetUSBDevices()
		{
			Debug.Log(EventIdentifier.USBCommunication, string.Empty);

			List<USBDevice> retVal = new List<USBDevice>();

			try
			{
				// Each scan starts with a new COM interface that OpenDevice, CloseDevice and the
				// descriptor helpers then use.
				this.usbIOInterface = new USBIOInterfaceClass();

				int qty;
				// qty receives the number of enumerated devices; indexes 0 to qty-1 are passed to
				// OpenDevice.
				this.usbIOInterface.EnumerateDevices("{1041A00E-934D-47b2-8886-DAFF452BD30C}", out qty);

				for (int i = 0; i < qty; i++)
				{
					int status;
					// A non-zero status also results when the open flag is still set, because
					// OpenDevice then skips the driver call.
					this.OpenDevice(i, out status);

					if (status == 0)
					{
						string serialNumberString = string.Empty;
						USBIOHelper.USBDeviceDescriptor descriptorStructure = new USBIOHelper.USBDeviceDescriptor();
						// The returned bool is ignored; the branches below decide only on
						// idProduct and then parse serialNumberString.
						this.GetDeviceDescriptor(this.usbIOInterface, ref serialNumberString, ref descriptorStructure);

						if (descriptorStructure.idProduct == 0x13)
						{
							Debug.Log(EventIdentifier.USBCommunication, "Found Flamingo Device (858)");
							// Convert.ToInt32 with base 16 turns the hex serial into decimal text,
							// so "00001A2B" becomes "6699"; text that is not hex makes Convert
							// throw, which ends the scan via the outer catch.
							USBDevice usbDevice = new USBDevice
							{
								SerialNumber = Convert.ToInt32(serialNumberString, 16).ToString(),
								DeviceType = DeviceControl.DeviceTypeEnum.Flamingo
							};
							retVal.Add(usbDevice);
						}
						else if (descriptorStructure.idProduct == 0x28 || descriptorStructure.idProduct == 0x3C)
						{
                            // Both Lumen product ids map to the same device type; only the log
                            // text differs.
                            var logMessage = descriptorStructure.idProduct == 0x28 ? "Found Lumen Device (944) serial number " + Convert.ToInt32(serialNumberString, 16).ToString() : "Found Lumen Device (947) serial number " + Convert.ToInt32(serialNumberString, 16).ToString();
							Debug.Log(EventIdentifier.USBCommunication, logMessage);
							USBDevice usbDevice = new USBDevice
							{
								SerialNumber = Convert.ToInt32(serialNumberString, 16).ToString(),
								DeviceType = DeviceControl.DeviceTypeEnum.Lumen
							};
							retVal.Add(usbDevice);
						}
						else if (descriptorStructure.idProduct == 0x31)
						{
							Debug.Log(EventIdentifier.USBCommunication, "Found Alias Device (889)");
							USBDevice usbDevice = new USBDevice
							{
								SerialNumber = Convert.ToInt32(serialNumberString, 16).ToString(),              
								DeviceType = DeviceControl.DeviceTypeEnum.Alias
							};
							retVal.Add(usbDevice);
						}
						else if (descriptorStructure.idProduct == 57)
						{
                            Debug.Log(EventIdentifier.USBCommunication, "Found Virgo Device (930, 940 or 945)");
							USBDevice usbDevice = new USBDevice
							{
								SerialNumber = Convert.ToInt32(serialNumberString, 16).ToString(),
								DeviceType = DeviceControl.DeviceTypeEnum.Virgo
							};
							retVal.Add(usbDevice);
						}
						else if (descriptorStructure.idProduct == 0x0D)
						{
							Debug.Log(EventIdentifier.USBCommunication, "Found Eluent Production Device (941)");
							USBDevice usbDevice = new USBDevice
							{
								SerialNumber = Convert.ToInt32(serialNumberString, 16).ToString(),
								DeviceType = DeviceControl.DeviceTypeEnum.EluentPM
							};
							retVal.Add(usbDevice);
						}
					}
					else
					{
						Debug.Log(EventIdentifier.USBCommunication, "usbIOInterface.OpenDevice failed with status " + this.usbIOInterface.ErrorText(status));
					}

					// Called for every index, opened or not; CloseDevice does nothing unless the
					// open flag is set.
					this.CloseDevice();

					// A scan of n USBIO devices therefore takes at least n times 50 ms.
					Thread.Sleep(50);
				}

				//discover alias
				string discoveredAliasSerialNumber = Alias.UsbDeviceHelper.DiscoverAliasDevice();
				// Alias discovery runs outside USBIO enumeration, and its serial is used as
				// returned, without hex conversion; incrementing qty makes the "No devices found"
				// message depend on both sources.
				if (!string.IsNullOrEmpty(discoveredAliasSerialNumber))
				{
					Debug.Log(EventIdentifier.USBCommunication, "Found Alias Device (889)");
					USBDevice usbDevice = new USBDevice
					{
						SerialNumber = discoveredAliasSerialNumber,
						DeviceType = DeviceControl.DeviceTypeEnum.Alias
					};
					retVal.Add(usbDevice);

					qty++;
				}

				if (qty == 0)
				{
					Debug.Log(EventIdentifier.USBCommunication, "No devices found");
				}
			}
			catch (Exception exception)
			{
				Debug.LogError(EventIdentifier.USBCommunication, exception.Message);
				// Rethrowing with throw keeps the original stack trace after logging.
				throw;
			}
			return retVal;
		}

		/// <summary>
		/// Runs the same scan as GetUSBDevices, but for each recognised product it asks a
		/// per-family device object for the live instrument configuration. When that succeeds and
		/// the hex serial parses, it adds an AutoConfigSettings entry with the decimal serial as
		/// address and serial number, the family type, and Selected false. Virgo, EluentPM and
		/// Alias also need a known instrument for the firmware reply type; Flamingo and Lumen do
		/// not. Exceptions are logged and rethrown.
		/// </summary>
		public List<AutoConfigSettings> GetAutoConfigSettings()
		{
			Debug.Log(EventIdentifier.USBCommunication, string.Empty);

            var retVal = new List<AutoConfigSettings>();

			// Declared once outside the loop and overwritten by each device's descriptor read
			// through the ref parameter.
			string hexSerialNumber = string.Empty;

			try
			{
				this.usbIOInterface = new USBIOInterfaceClass();

				int qty;
				this.usbIOInterface.EnumerateDevices("{1041A00E-934D-47b2-8886-DAFF452BD30C}", out qty);

				for (int i = 0; i < qty; i++)
				{
					int status;
					this.OpenDevice(i, out status);

					if (status == 0)
					{
						var descriptorStructure = new USBIOHelper.USBDeviceDescriptor();
						this.GetDeviceDescriptor(
							this.usbIOInterface,
							ref hexSerialNumber,
							ref descriptorStructure);

						var usbConnectionInfo = new USBConnectionInfo();
						Instrument liveInstrumentConfiguration;

						if (descriptorStructure.idProduct == 0x13)
						{
							//Flamingo

							Debug.Log(EventIdentifier.USBCommunication, "Found Flamingo Device (858)");
							// The shared handle is closed before the Flamingo object works on this
							// index; the CloseDevice after the branch then finds the flag reset
							// and does nothing.
							CloseDevice();

							// A new Flamingo object is made for each Flamingo device and closed in
							// the finally block, even when reading its configuration throws.
							this.flamingoDevice = new Flamingo.FlamingoDevice();
							try
							{
								liveInstrumentConfiguration = this.flamingoDevice.GetLiveInstrumentConfiguration(
									i,
									hexSerialNumber);

								if (liveInstrumentConfiguration != null)
								{
									int serialNumber;
									// HexNumber parsing with the invariant culture turns "1A2B"
									// into 6699 and "FFFFFFFF" into -1; values beyond 32 bits fail
									// and are logged as invalid.
									if (Int32.TryParse(
										hexSerialNumber,
										System.Globalization.NumberStyles.HexNumber,
										System.Globalization.CultureInfo.InvariantCulture,
										out serialNumber))
									{
										usbConnectionInfo.Address = serialNumber.ToString();
										var autoConfigSettings = new AutoConfigSettings
									{
										LiveInstrumentConfiguration = liveInstrumentConfiguration,
										ConnectionInfo = usbConnectionInfo,
										SerialNumber = serialNumber.ToString(),
										DeviceFamily = AutoConfigSettings.DeviceFamilyType.SampleProcessor,
										Selected = false
									};
								retVal.Add(autoConfigSettings);
							}
                                    else
                                    {
                                        Debug.LogError(EventIdentifier.USBCommunication, $"Invalid serial number: {hexSerialNumber}");
                                    }
                                }
							}

                            finally
							{
								this.flamingoDevice.Close(true);
							}
						}
						else if (descriptorStructure.idProduct == 0x28 || descriptorStructure.idProduct == 0x3C) 
						{
							//Lumen

							var logMessage = descriptorStructure.idProduct == 0x28 ? "Found Lumen Device (944)" : "Found Lumen Device (947)";
							Debug.Log(EventIdentifier.USBCommunication, logMessage);
							// Created on first use with the COM interface current at that moment,
							// kept in the field and reused for later Lumen devices.
							if (this.lumenDevice == null)
							{
								this.lumenDevice = new Lumen.LumenDevice(this.usbIOInterface);
							}

							liveInstrumentConfiguration = this.lumenDevice.GetLiveInstrumentConfiguration(
								i,
								hexSerialNumber);

							if (liveInstrumentConfiguration != null)
							{
								int serialNumber;
								if (Int32.TryParse(
									hexSerialNumber,
									System.Globalization.NumberStyles.HexNumber,
									System.Globalization.CultureInfo.InvariantCulture,
									out serialNumber))
								{
									usbConnectionInfo.Address = serialNumber.ToString();
									var autoConfigSettings = new AutoConfigSettings
								{
									LiveInstrumentConfiguration = liveInstrumentConfiguration,
									ConnectionInfo = usbConnectionInfo,
									SerialNumber = serialNumber.ToString(),
									DeviceFamily = AutoConfigSettings.DeviceFamilyType.UVVISDetector,
									Selected = false
								};
							retVal.Add(autoConfigSettings);
						}
                                else
                                {
                                    Debug.LogError(EventIdentifier.USBCommunication, $"Invalid serial number: {hexSerialNumber}");
                                }
                            }
						}
						else if (descriptorStructure.idProduct == 57)
						{
                            Debug.Log(EventIdentifier.USBCommunication, "Found Virgo Device (930, 940 or 945)");
							if (null == this.virgoDevice)
							{
								this.virgoDevice = new Virgo.VirgoDevice(this.usbIOInterface);
							}

							liveInstrumentConfiguration = this.virgoDevice.GetLiveInstrumentConfiguration(
								i,
								hexSerialNumber);

							// Besides a non-null configuration, the firmware reply type must
							// resolve to a known instrument; otherwise the device is skipped
							// without any log entry.
							if (null != liveInstrumentConfiguration &&
								InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(liveInstrumentConfiguration.FirmwareReplyType) != null)
							{
								int serialNumber;
								if (Int32.TryParse(
									hexSerialNumber,
									System.Globalization.NumberStyles.HexNumber,
									System.Globalization.CultureInfo.InvariantCulture,
									out serialNumber))
								{
								usbConnectionInfo.Address = serialNumber.ToString();

								var autoConfigSettings = new AutoConfigSettings
									{
									LiveInstrumentConfiguration = liveInstrumentConfiguration,
									ConnectionInfo = usbConnectionInfo,
										SerialNumber = serialNumber.ToString(),
										DeviceFamily = AutoConfigSettings.DeviceFamilyType.IC,
									Selected = false
								};
								retVal.Add(autoConfigSettings);
							}
                                else
                                {
                                    Debug.LogError(EventIdentifier.USBCommunication, $"Invalid serial number: {hexSerialNumber}");
                                }
                            }
						}
						else if (descriptorStructure.idProduct == 0x0D)
						{
                            Debug.Log(EventIdentifier.USBCommunication, "Found Eluent Production Device (941)");
							if (null == this.eluentPMDevice)
							{
								// Cached in the same way as the Lumen and Virgo objects and built
								// with the current COM interface.
								this.eluentPMDevice = new EluentPM.EluentPMDevice(this.usbIOInterface);
							}

							liveInstrumentConfiguration = this.eluentPMDevice.GetLiveInstrumentConfiguration(
								i,
								hexSerialNumber);

							if (null != liveInstrumentConfiguration &&
								InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(liveInstrumentConfiguration.FirmwareReplyType) != null)
							{
								int serialNumber;
								if (Int32.TryParse(
									hexSerialNumber,
									System.Globalization.NumberStyles.HexNumber,
									System.Globalization.CultureInfo.InvariantCulture,
									out serialNumber))
								{
								usbConnectionInfo.Address = serialNumber.ToString();

								var autoConfigSettings = new AutoConfigSettings
									{
									LiveInstrumentConfiguration = liveInstrumentConfiguration,
									ConnectionInfo = usbConnectionInfo,
										SerialNumber = serialNumber.ToString(),
										DeviceFamily = AutoConfigSettings.DeviceFamilyType.IC,
									Selected = false
								};
								retVal.Add(autoConfigSettings);
							}
                                else
                                {
                                    Debug.LogError(EventIdentifier.USBCommunication, $"Invalid serial number: {hexSerialNumber}");
                                }
                            }
						}
					}
					else
					{	
						Debug.Log(EventIdentifier.USBCommunication, "usbIOInterface.OpenDevice failed with status " + this.usbIOInterface.ErrorText(status));
					}

					// After a Flamingo branch this is a no-op, because the handle was already
					// closed there.
					this.CloseDevice();

					Thread.Sleep(50);
				}

				//discover alias
				this.aliasDevice = new Alias.AliasDevice();
				var discoveredSerialNumber = Alias.UsbDeviceHelper.DiscoverAliasDevice();
				if (!string.IsNullOrEmpty(discoveredSerialNumber))
				{
					// The index argument is fixed at 0; the Alias device is identified by the
					// discovered serial rather than by a USBIO enumeration index.
					var liveInstrumentConfiguration = this.aliasDevice.GetLiveInstrumentConfiguration(0,
					                                                                                  discoveredSerialNumber);
						if (liveInstrumentConfiguration != null &&
							InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(
								liveInstrumentConfiguration.FirmwareReplyType) != null)
					{
						// Unlike the USBIO families, the Alias address and serial are the
						// discovered string itself, with no hex-to-decimal conversion.
						var usbConnectionInfo = new USBConnectionInfo {Address = discoveredSerialNumber};
						var autoConfigSettings = new AutoConfigSettings
						{
							LiveInstrumentConfiguration = liveInstrumentConfiguration,
							ConnectionInfo = usbConnectionInfo,
							SerialNumber = discoveredSerialNumber,
							DeviceFamily = AutoConfigSettings.DeviceFamilyType.SampleCenter,
							Selected = false
						};
						retVal.Add(autoConfigSettings);

						// qty grows only for an Alias with a valid configuration, unlike
						// GetUSBDevices, which counts any discovered serial.
						qty++;
					}

					this.aliasDevice?.Close(true);
				}

				// qty still counts every enumerated USBIO device, so the cached device objects are
				// closed even when none of them produced an entry; when qty is zero they are not
				// closed here.
				if (qty == 0)
				{
					Debug.Log(EventIdentifier.USBCommunication, "No devices found");
				}
				else
				{
					this.virgoDevice?.Close(true);
					this.lumenDevice?.Close(true);
					this.eluentPMDevice?.Close(true);
				}
			}
			catch (Exception exception)
			{
				Debug.LogError(EventIdentifier.USBCommunication, exception.Message);
				throw;
			}
			return retVal;
		}

		/// <summary>
		/// Opens the device at enumeration index i unless the open flag is already set. Only a zero
		/// status from the driver sets the flag.
		/// </summary>
		private void OpenDevice(int i, out int status)
		{
			Debug.Log(EventIdentifier.USBCommunication, string.Empty);
			try
			{
                // The preset non-zero status is what the caller sees when the flag is already set,
                // because the driver is then not called.
                status = unchecked((int)0xE000A010);
                // WaitOne(0) tests the event without blocking; signalled means a device is
                // currently open.
                if (false == this.isDeviceOpened.WaitOne(0))
                {
				this.usbIOInterface.OpenDevice(i, out status);
				if (0 == status)
				{
					this.isDeviceOpened.Set();
					Debug.Log(EventIdentifier.USBCommunication, "usbIOInterface.OpenDevice succeeded");
				}
			}
			}
			catch (Exception exception)
			{
				Debug.LogError(EventIdentifier.USBCommunication, exception.Message);
				throw;
			}
		}

		/// <summary>
		/// Closes the device only while the flag is set and then resets it, so repeated calls and
		/// calls after a failed open do nothing.
		/// </summary>
		private void CloseDevice()
		{
			try
			{
				if (true == this.isDeviceOpened.WaitOne(0))
				{
                this.usbIOInterface.CloseDevice();
					// The reset follows the driver call; if the driver throws, the flag stays set
					// and the exception propagates.
					this.isDeviceOpened.Reset();
					Debug.Log(EventIdentifier.USBCommunication, "usbIOInterface.CloseDevice succeeded");
				}
			}
			catch (Exception exception)
			{
				Debug.LogError(EventIdentifier.USBCommunication, exception.Message);
				throw;
			}
		}

		/// <summary>
		/// Releases the current COM interface: FinalReleaseComObject drops all runtime references
		/// and the field is cleared. The forced collection, which waits for pending finalizers,
		/// lets other unreferenced COM wrappers be finalized. CoFreeUnusedLibraries is called
		/// first, only on Windows NT platforms. The cached device objects and the open flag are
		/// left as they are.
		/// </summary>
		private void DisposeDevice()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

			if (null != this.usbIOInterface)
			{
				if (Marshal.IsComObject(this.usbIOInterface)) Marshal.FinalReleaseComObject(this.usbIOInterface);
				this.usbIOInterface = null;
			}

			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Logs the descriptor fields and, as a side effect, fetches the serial number string
		/// through GetStringDescriptor using iSerialNumber as the index. The x2 and x4 formats
		/// print lower-case hex padded to 2 or 4 digits, so idProduct 0x3C logs as 003c. The
		/// {0,2:00} format prints decimal padded to two digits, so 1 logs as 01.
		/// </summary>
		private void DumpDeviceDescriptor(USBIOHelper.USBDeviceDescriptor descriptorStructure, ref string serialNumber)
		{
			try
			{
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bDeviceClass: {0:x2}", descriptorStructure.bDeviceClass));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("idProduct: {0:x4}", descriptorStructure.idProduct));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("idVendor: {0:x4}", descriptorStructure.idVendor));
				// serialNumber is written here; if the string descriptor read fails it becomes an
				// empty string.
				serialNumber = this.GetStringDescriptor(descriptorStructure.iSerialNumber);
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bDescriptorType: {0:x2}", descriptorStructure.bDescriptorType));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bcdDevice: {0:x4}", descriptorStructure.bcdDevice));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bDeviceSubClass: {0:x2}", descriptorStructure.bDeviceSubClass));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bDeviceProtocol: {0:x2}", descriptorStructure.bDeviceProtocol));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bLength: {0,2:00}", descriptorStructure.bLength));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("iManufacturer: {0,2:00}", descriptorStructure.iManufacturer));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bMaxPacketSize0: {0,2:00}", descriptorStructure.bMaxPacketSize0));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bNumConfigurations: {0,2:00}", descriptorStructure.bNumConfigurations));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("iSerialNumber: {0,2:00}", descriptorStructure.iSerialNumber));
				Debug.Log(EventIdentifier.USBCommunication, string.Format("bcdUSB: {0:x4}", descriptorStructure.bcdUSB));
				Debug.Log(EventIdentifier.USBCommunication, "SerialNumber: " + serialNumber);
			}
			catch (Exception e)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(e);
			}
		}

		/// <summary>
		/// Reads the driver's option bitmask and passes it to GetUSBIOComDeviceOptionsFlags; any
		/// exception becomes RCFatalException.
		/// </summary>
		private void GetDeviceOptions()
		{
			try
			{
				int options = this.usbIOInterface.DeviceOptions;
				this.GetUSBIOComDeviceOptionsFlags(options);
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
		}

		/// <summary>
		/// The second out value is tested as a status: zero leads to a name lookup of the power
		/// state, and any other value to an error text lookup.
		/// </summary>
		private void GetDevicePowerState()
		{
			try
			{
				int devicePowerState;
				int deviceWakeupEnabled;
				this.usbIOInterface.GetDevicePowerState(out devicePowerState, out deviceWakeupEnabled);

				if (0 == deviceWakeupEnabled)
				{
					GetUsBioComDevicePowerState(devicePowerState);
				}
				else
				{
					this.usbIOInterface.ErrorText(deviceWakeupEnabled);
				}
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
		}

		/// <summary>
		/// Fetches the string descriptor at the given index into a buffer of USBStringDescriptor's
		/// size and returns its bString. Returns an empty string when the interface is null, the
		/// driver status is non-zero or the conversion fails.
		/// </summary>
		private string GetStringDescriptor(byte index)
		{
			string retVal = string.Empty;

			try
			{
				if (this.usbIOInterface != null)
				{
					// The max length we send needs to match the size of the structure
					int byteCount = Marshal.SizeOf(typeof(USBIOHelper.USBStringDescriptor));
					Array descriptor = new byte[byteCount];
					int status;

					this.usbIOInterface.GetStringDescriptor(ref descriptor, ref byteCount, index, 0, out status);

					if (status == 0)
					{
						USBIOHelper.USBStringDescriptor stringDesc;

						if (Misc.TryToStructure((byte[])descriptor, out stringDesc))
						{
							retVal = stringDesc.bString;
						}
					}
					else
					{
						this.usbIOInterface.ErrorText(status);
					}
				}
			}

			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
			return retVal;
		}

		/// <summary>
		/// Queries driver revision and build information; only a non-zero status is acted on, by
		/// looking up its error text.
		/// </summary>
		private void GetVersion()
		{
			try
			{
				if (this.usbIOInterface != null)
				{
					int usbIoComRevision;
					int usbIoComVendorRevision;
					int kernelCompileDate;
					int kernelCompileTime;
					int status;
					this.usbIOInterface.GetDriverInfo(
						out usbIoComRevision,
						out usbIoComVendorRevision,
						out kernelCompileDate,
						out kernelCompileTime,
						out status);

					if (status != 0)
					{
						this.usbIOInterface.ErrorText(status);
					}
				}
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
		}

		/// <summary>
		/// Matches the whole mask against each single flag and each sum of flags; because the flags
		/// are distinct bits, a sum equals their bitwise OR. For example, 3 is 1 + 2 and yields
		/// "USBIOCOM_RESET_DEVICE_ON_CLOSE &amp; USBIOCOM_UNCONFIGURE_ON_CLOSE". Single flags
		/// return the enum member name, such as "UsbiocomEnableRemoteWakeup", while combinations
		/// return the upper-case text. Zero, or any value with other bits set, returns an empty
		/// string.
		/// </summary>
		private string GetUSBIOComDeviceOptionsFlags(int options)
		{
			string retVal = string.Empty;

			try
			{
				if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
				{
					retVal = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose);
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose)
				{
					retVal = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose);
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
				{
					retVal = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup);
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose + (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
				{
					retVal =
						"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE";
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose + (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
				{
					retVal =
						"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose + (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
				{
					retVal =
						"USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
				}
				else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose + (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup + (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
				{
					retVal =
						"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
				}
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
			return retVal;
		}

		/// <summary>
		/// Enum.GetName returns null when state matches no member of USBIOCOM_DEVICE_POWER_STATE.
		/// </summary>
		private static string GetUsBioComDevicePowerState(int state)
		{
			try
			{
				return Enum.GetName(typeof(USBIOCOM_DEVICE_POWER_STATE), state);
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Any failure during disposal is wrapped in RCFatalException and propagated.
		/// </summary>
		public void Dispose()
		{
			try
			{
				this.DisposeDevice();
			}
			catch (Exception exception)
			{
				throw new Agilent.RapidControl.Types.RCFatalException(exception);
			}
		}

		#endregion

		#region Ctor
			
		/// <summary>
		/// Does nothing; the COM interface is created later by GetUSBDevices or
		/// GetAutoConfigSettings.
		/// </summary>
		public USBCommunication()
		{
		}

		#endregion

		#region Private Enum

		/// <summary>
		/// The values are single bits 1, 2 and 4, so every combination has a unique sum from 3 to
		/// 7.
		/// </summary>
		private enum UsbiocomDeviceOptionFlags
		{
			UsbiocomResetDeviceOnClose = 1,
			UsbiocomUnconfigureOnClose = 2,
			UsbiocomEnableRemoteWakeup = 4
		}

		#endregion

        /// <summary>
        /// Starts unsignalled, meaning no device is open; OpenDevice sets it on success and
        /// CloseDevice resets it.
        /// </summary>
        private readonly ManualResetEvent isDeviceOpened = new ManualResetEvent(false);

        #region Virtual Devices

		/// <summary>
		/// Per-family device objects. The Virgo, EluentPM and Lumen objects are built lazily with
		/// the current COM interface and reused, while the Flamingo and Alias objects are replaced
		/// each time they are used.
		/// </summary>
		private IDevice virgoDevice;

		private IDevice eluentPMDevice;

		private IDevice lumenDevice;

		private IDevice flamingoDevice;

		private IDevice aliasDevice;

		#endregion Virtual Devices
	}
}
