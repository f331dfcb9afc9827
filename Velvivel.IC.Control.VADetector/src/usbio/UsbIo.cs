/*
 * Wraps a USBIO COM interface object, created on the first open, behind an API that returns
 * integer status codes. 0 is success, a nonzero code from the driver is passed through, and errors
 * found here come back as negated constants. Most public methods check their arguments, turn
 * request or result objects into byte arrays, call a private overload that takes M_HANDLE, and
 * parse the bytes back into the objects. M_HANDLE is only an open flag: a successful Open sets it
 * to 1 and Close sets it back to 0. Descriptor reads hand a System.Array to the COM call by ref
 * and copy the result back into the caller's array.
 */
using System;
using System.Collections.Generic;
using USBIOCOMLib;
using System.Runtime.InteropServices;
using Velvivel.IC.Control.VADetector.usbio.structs;

namespace Velvivel.IC.Control.VADetector.usbio
{
	public class UsbIo
	{
		private const int USB_DEVICE_DESCRIPTOR_TYPE = 1;
		private const int USB_CONFIGURATION_DESCRIPTOR_TYPE = 2;
		private const int USB_STRING_DESCRIPTOR_TYPE = 3;
		private const int USB_INTERFACE_DESCRIPTOR_TYPE = 4;
		private const int USB_ENDPOINT_DESCRIPTOR_TYPE = 5;
		private const int USB_HID_DESCRIPTOR_TYPE = 6;

		/// <summary>
		/// These errors are found here and returned negated, so callers see negative values, for
		/// example -536866556 when the requested device index is not present.
		/// </summary>
		private const int USBIO_ERR_DEVICE_NOT_FOUND = 536866556;
		private const int USBIO_ERR_INVALID_PARAMETER = 536866792;

		public static long CreateDeviceList(String interfaceGuid)
		{
			return 1;
		}

		/// <summary>
		/// Created on the first Open and kept for the life of this object, so Close and later Opens
		/// reuse it. The wrappers that call into it test for null, so before any Open they return
		/// status 0, an empty string or false without touching the driver.
		/// </summary>
		USBIOInterfaceClass mUSBIOInterfaceClass;

		/// <summary>
		/// Enumerates devices for interfaceGuid, opens the one at deviceNumber and adds an
		/// interface to it. The status of the last call made becomes the result, and AddInterface
		/// runs only when OpenDevice reported 0.
		/// </summary>
		private int Open(Handle handle, int deviceNumber, long deviceList, String interfaceGuid)
		{
			// This stays the result when enumeration finds no device at that index, because the
			// COM calls that would overwrite it are then skipped.
			int sc = -USBIO_ERR_DEVICE_NOT_FOUND;
			if(mUSBIOInterfaceClass == null)
				mUSBIOInterfaceClass = new USBIOInterfaceClass();

			if(mUSBIOInterfaceClass != null)
			{
				int numberOfDevices = 0;
				mUSBIOInterfaceClass.EnumerateDevices(interfaceGuid, out numberOfDevices);

				// deviceNumber is a zero-based index: with 2 devices found, 0 and 1 pass and 2
				// fails with the not-found code.
				if(numberOfDevices > deviceNumber)
				{
					mUSBIOInterfaceClass.OpenDevice(deviceNumber, out sc);
					if(sc == 0)
					{
						mUSBIOInterfaceClass.AddInterface(deviceNumber, 0, 4096, out sc);
					}
				}
			}
			return sc;
		}

		protected Handle M_HANDLE;
		
		/// <summary>
		/// Closes the device but keeps the COM object, which the next Open reuses.
		/// </summary>
		private void Close(Handle handle)
		{
			if(mUSBIOInterfaceClass != null)
				mUSBIOInterfaceClass.CloseDevice();
		}

		private int AcquireDevice(Handle handle)
		{
			return 0;
		}

		private int ReleaseDevice(Handle handle)
		{
			return 0;
		}


		private String GetDevicePathName(Handle handle)
		{  
			return "";
		}

		private String GetParentID(Handle handle)
		{  
			return "";
		}

		public static void DestroyDeviceList(long deviceList)
		{
			deviceList = 0;
		}
		#region usb_descriptor
		private int GetDescriptor(Handle handle,
										byte[] data,
										int[] bytecount,
										/* USB_RECIPIENT_DEVICE, USB_RECIPIENT_INTERFACE, USB_RECIPIENT_ENDPOINT */
										int recipient,
										byte descriptorType,
										byte descriptorIndex,
										short languageId)
		{
			return 0;
		}

		private int SetDescriptor(Handle handle,
										byte[] data,
										int[] bytecount,
										int recipient,
										byte descriptorType,
										byte descriptorIndex,
										short languageId)
		{
			return 0;
		}

		/// <summary>
		/// bytecount[0] is passed by ref, so the length the driver reports replaces the requested
		/// length in the caller's one-element array.
		/// </summary>
		private int GetstringDescriptor(Handle handle,
											byte[] data,
											int[] bytecount,
											byte index,
											int languageId)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				// The COM call may hand back a different array through the ref parameter; CopyTo
				// then writes it over data and throws ArgumentException if it is longer than data.
				Array array = data;
				mUSBIOInterfaceClass.GetStringDescriptor(ref array, ref bytecount[0], index, languageId, out sc);
				// Copy "out;" back to data.
				array.CopyTo(data, 0);
			}
			return sc;
		}

		private int GetConfigurationDescriptor(Handle handle,
												  byte[] data,
												  int[] bytecount,
												  byte index)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				Array array = data;
				mUSBIOInterfaceClass.GetConfigurationDescriptor(ref array, ref bytecount[0], index, out sc);
				// Copy "out;" back to data.
				array.CopyTo(data, 0);
			}
			return sc;
		}

		/// <summary>
		/// Requests the device descriptor (type 1, index 0) with data.Length as the size; the count
		/// the driver reports back is not passed to the caller.
		/// </summary>
		private int GetDeviceDescriptor(Handle handle,
										byte[] data)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				Array array = data;
				int bytes = array.Length;
				mUSBIOInterfaceClass.GetDescriptor(ref array, ref bytes, 0, USB_DEVICE_DESCRIPTOR_TYPE, 0, 0, out sc);
				// Copy "out;" back to data.
				array.CopyTo(data, 0);
			}
			return sc;
		}
		#endregion
		private int GetDeviceParameters(Handle handle,
										byte[] data)
		{
			return 0;
		}

		private int SetDeviceParameters(Handle handle,
										byte[] data)
		{
			return 0;
		}

		private int GetDriverInfo(Handle handle, byte[] data)
		{
			return 0;
		}
		#region usb_configuration
		private int SetConfiguration(Handle handle, int configurationIndex)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				mUSBIOInterfaceClass.SetConfiguration(configurationIndex, out sc);
			}
			return sc;
		}

		/// <summary>
		/// Stores the configuration value read from the COM object in data[0], so data needs at
		/// least one element or the write throws IndexOutOfRangeException after the driver call.
		/// </summary>
		internal int GetConfiguration(Handle handle, byte[] data)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				byte config;
				// The value read is stored into the first element of configurationValue.
				mUSBIOInterfaceClass.GetConfiguration(out config, out sc);
				data[0] = config;
			}
			return sc;
		}

		private int GetConfigurationInfo(Handle handle, byte[] data)
		{
			int sc = 0;
			int bytes = data.Length;
			if(mUSBIOInterfaceClass != null)
			{
				Array array = data;
				mUSBIOInterfaceClass.GetConfigurationDescriptor(ref array, ref bytes, USB_CONFIGURATION_DESCRIPTOR_TYPE, out sc);
				// Copy "out;" back to data.
				array.CopyTo(data, 0);
			}
			return sc;
		}

		/// <summary>
		/// Asks for descriptor type 2 at index 0, so data receives the configuration descriptor
		/// and, as far as data.Length allows, the descriptors that follow it; GetConfigurationInfo
		/// parses the result.
		/// </summary>
		private int GetConfigurationInfo2(Handle handle, byte[] data)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				Array array = data;
				int bytes = array.Length;
				mUSBIOInterfaceClass.GetDescriptor(ref array, ref bytes, 0, USB_CONFIGURATION_DESCRIPTOR_TYPE, 0, 0, out sc);
				// Copy "out;" back to data.
				array.CopyTo(data, 0);
			}
			return sc;
		}

		/// <summary>
		/// Makes the same request as GetConfigurationInfo2 but into bufDesc.Buffer(). Only the
		/// reported byte count is copied back, so bytes beyond it keep their old contents.
		/// </summary>
		private int GetConfigurationInfo3(Handle handle,
										  UsbioDataBuffer bufDesc)
		{
			int sc = 0;
			if(mUSBIOInterfaceClass != null)
			{
				Array array; array = bufDesc.Buffer();
				int bytes = array.Length;
				mUSBIOInterfaceClass.GetDescriptor(ref array, ref bytes, 0, USB_CONFIGURATION_DESCRIPTOR_TYPE, 0, 0, out sc);
				// Copy "out;" back to data.
				Array.Copy(array, bufDesc.Buffer(), bytes);
			}
			return sc;
		}

		private int UnconfigureDevice(Handle handle)
		{
			return 0;
		}
		#endregion
		private int GetDeviceInfo(Handle handle,
								byte[] data)
		{
			return 0;
		}

		private int GetInterface(Handle handle,
								byte[] alternateSetting,
								short interfaceName)
		{
			return 0;
		}

		private int SetInterface(Handle handle, byte[] data)
		{
			return 0;
		}

		private int ClearFeature(Handle handle,
								int recipient,
								short featureSelector,
								short index)
		{ 
			return 0;
		}

		private int SetFeature(Handle handle,
								int recipient,
								short featureSelector,
								short index)
		{
			return 0;
		}

		private int CyclePort(Handle handle)
		{
			return 0;
		}

		private int ResetDevice(Handle handle)
		{
			return 0;
		}

		private int GetCurrentFrameNumber(Handle handle, int[] frameNumber)
		{
			return 0;
		}

		private int GetStatus(Handle handle,
										short[] status,
										int recipient,
										short index)
		{
			return 0;
		}

		internal int GetDevicePowerState(Handle handle,
											  int[] devicePowerState)
		{
			return 0;
		}

		private int SetDevicePowerState(Handle handle,
											int devicePowerState)
		{
			return 0;
		}

		private int ClassOrVendorInRequest(Handle handle,
															byte[] data,
															int[] count,
															byte[] request)
		{
			return 0;
		}

		private int ClassOrVendorOutRequest(Handle handle,
															byte[] data,
															int[] count,
															byte[] request)
		{
			return 0;
		}

		private int GetBandwidthInfo(Handle handle,
											byte[] data)
		{
			return 0;
		}

		/// <summary>
		/// Before any Open there is no COM object, so this returns an empty string instead of a
		/// message.
		/// </summary>
		public String ErrorText(int errorCode)
		{
			String str = String.Empty;
			if(mUSBIOInterfaceClass != null)
				str = mUSBIOInterfaceClass.ErrorText(errorCode);
			return str;
		}

		/// <summary>
		/// Each flag reader turns the COM object's integer property into a bool, treating any
		/// nonzero value as true and a missing object as false.
		/// </summary>
		private bool IsCheckedBuild(Handle handle)
		{
			int isChecketBuild = 0;
			if(mUSBIOInterfaceClass != null)
				isChecketBuild = mUSBIOInterfaceClass.IsCheckedBuild;
			return isChecketBuild != 0;
		}

		private bool IsDemoVersion(Handle handle)
		{
			int isDemoVersion = 0;
			if(mUSBIOInterfaceClass != null)
				isDemoVersion = mUSBIOInterfaceClass.IsDemoVersion;
			return isDemoVersion != 0;
		}

		private bool IsLightVersion(Handle handle)
		{
			int isLightVersion = 0;
			if(mUSBIOInterfaceClass != null)
				isLightVersion = mUSBIOInterfaceClass.IsLightVersion;
			return isLightVersion != 0;
		}

		private bool IsOperatingAtHighSpeed(Handle handle)
		{
			int isOperatingAtHighSpeed = 0;
			if(mUSBIOInterfaceClass != null)
				isOperatingAtHighSpeed = mUSBIOInterfaceClass.IsOperatingAtHighSpeed;
			return isOperatingAtHighSpeed != 0;
		}

		private bool IsOpen(Handle handle)
		{
			int isOpen = 0;
			if(mUSBIOInterfaceClass != null)
				isOpen = mUSBIOInterfaceClass.OpenCount;
			// This is true only when the COM object reports a nonzero open count, and false when
			// no COM object exists yet.
			return isOpen != 0;
		}

		public bool IsOpen()
		{
			return IsOpen(M_HANDLE);
		}

		public bool IsOperatingAtHighSpeed()
		{
			return IsOperatingAtHighSpeed(M_HANDLE);
		}

		public bool IsCheckedBuild()
		{
			return IsCheckedBuild(M_HANDLE);
		}

		public bool IsDemoVersion()
		{
			return IsDemoVersion(M_HANDLE);
		}

		public bool IsLightVersion()
		{
			return IsLightVersion(M_HANDLE);
		}

		/// <summary>
		/// Closes any device this object already has open before opening another, so one instance
		/// holds at most one device. M_HANDLE becomes 1 only on status 0, so after a failed Open
		/// the object counts as closed even if it was open before.
		/// </summary>
		public int Open(int deviceNumber, long deviceList, string interfaceGuid)
		{
			if(M_HANDLE.GetHandle() != 0)
				Close();

			int sc = Open(M_HANDLE, deviceNumber, deviceList, interfaceGuid);
			if(sc == 0)
				M_HANDLE.SetHandle(1);
			return sc;
		}

		/// <summary>
		/// M_HANDLE starts at 0, which Open and Close read as not open.
		/// </summary>
		public UsbIo()
		{
			M_HANDLE = new Handle();
			M_HANDLE.SetHandle(0);
		}

		/// <summary>
		/// The flag guard makes a second Close, or a Close after a failed Open, do nothing.
		/// </summary>
		public void Close()
		{
			if(M_HANDLE.GetHandle() != 0)
			{
				Close(M_HANDLE);
				M_HANDLE.SetHandle(0);
			}
		}

		public int AcquireDevice()
		{
			return AcquireDevice(M_HANDLE);
		}

		public int ReleaseDevice()
		{
			return ReleaseDevice(M_HANDLE);
		}


		public String GetDevicePathName()
		{
			return GetDevicePathName(M_HANDLE);
		}

		public String GetParentID()
		{
			return GetParentID(M_HANDLE);
		}

		/// <summary>
		/// There is no null check here, so a null bandwidthInfo throws NullReferenceException. The
		/// request round-trips through a byte array that the same object builds and then parses.
		/// </summary>
		public int GetBandwidthInfo(UsbioBandwidthInfo bandwidthInfo)
		{
			byte[] data = bandwidthInfo.BuildByteArray();
			int sc = GetBandwidthInfo(M_HANDLE, data);
			bandwidthInfo.ParseByteArray(data);
			return sc;
		}

		public int GetDeviceInfo(UsbioDeviceInfo deviceInfo)
		{
			if(deviceInfo == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			byte[] data = deviceInfo.BuildByteArray();
			int sc = GetDeviceInfo(M_HANDLE, data);
			deviceInfo.ParseByteArray(data);
			return sc;
		}

		/// <summary>
		/// The request object is serialized and the buffer's transfer size goes in as bytes[0].
		/// Afterwards the transferred count and the request object are both updated from what the
		/// private call left in bytes and data, so any field changed there reaches the caller.
		/// </summary>
		public int ClassOrVendorInRequest(UsbioDataBuffer bufDesc, UsbioClassOrVendorRequest request)
		{
			if(bufDesc == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(bufDesc.Buffer() == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(request == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data;
			data = request.BuildByteArray();
			// A one-element array serves as an in/out count: it carries the requested size in and
			// the transferred size out.
			int[] bytes = new int[1];
			bytes[0] = bufDesc.GetNumberOfBytesToTransfer();
			int msc = ClassOrVendorInRequest(M_HANDLE, bufDesc.Buffer(), bytes, data);
			bufDesc.SetBytesTransferred(bytes[0]);
			request.ParseByteArray(data);
			return msc;
		}

		/// <summary>
		/// Mirrors ClassOrVendorInRequest step for step, calling the Out overload instead.
		/// </summary>
		public int ClassOrVendorOutRequest(UsbioDataBuffer bufDesc, UsbioClassOrVendorRequest request)
		{
			if(bufDesc == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(bufDesc.Buffer() == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(request == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = request.BuildByteArray();
			int[] bytes = new int[1];
			bytes[0] = bufDesc.GetNumberOfBytesToTransfer();
			int msc = ClassOrVendorOutRequest(M_HANDLE, bufDesc.Buffer(), bytes, data);
			bufDesc.SetBytesTransferred(bytes[0]);
			request.ParseByteArray(data);
			return msc;
		}

		public int CyclePort()
		{
			return CyclePort(M_HANDLE);
		}

		public int ResetDevice()
		{
			return ResetDevice(M_HANDLE);
		}

		public int GetCurrentFrameNumber(int[] frameNumber)
		{
			if(frameNumber == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			return GetCurrentFrameNumber(M_HANDLE, frameNumber);
		}

		public int GetStatus(short[] statusValue, int recipient, short index)
		{
			if(statusValue == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			return GetStatus(M_HANDLE, statusValue, recipient, index);
		}

		public int GetInterface(byte[] alternateSetting, short interfaceName)
		{
			if(alternateSetting == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			return GetInterface(M_HANDLE, alternateSetting, interfaceName);
		}

		public int SetInterface(UsbioInterfaceSetting interfaceSetting)
		{
			if(interfaceSetting == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			byte[] data = interfaceSetting.BuildByteArray();
			int sc = SetInterface(M_HANDLE, data);
			interfaceSetting.ParseByteArray(data);
			return sc;
		}

		public int GetDevicePowerState(int[] devicePowerState)
		{
			if(devicePowerState == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			return GetDevicePowerState(M_HANDLE, devicePowerState);
		}

		public int SetDevicePowerState(int devicePowerState)
		{
			return SetDevicePowerState(M_HANDLE, devicePowerState);
		}

		public int ClearFeature(int recipient, short featureSelector, short index)
		{
			return ClearFeature(M_HANDLE, recipient, featureSelector, index);
		}

		public int SetFeature(int recipient, short featureSelector, short index)
		{
			return SetFeature(M_HANDLE, recipient, featureSelector, index);
		}

		/// <summary>
		/// Requests at most GetNumberOfBytesToTransfer() bytes into the caller's buffer and records
		/// the count left in bytes[0] as the bytes transferred.
		/// </summary>
		public int GetDescriptor(UsbioDataBuffer bufDesc, int recipient, byte descriptorType, byte descriptorIndex, short languageId)
		{
			if(bufDesc == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(bufDesc.Buffer() == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			int[] bytes = new int[1];
			bytes[0] = bufDesc.GetNumberOfBytesToTransfer();

			int msc = GetDescriptor(M_HANDLE, bufDesc.Buffer(), bytes, recipient, descriptorType, descriptorIndex, languageId);
			bufDesc.SetBytesTransferred(bytes[0]);
			return msc;
		}

		/// <summary>
		/// Uses language ID 0.
		/// </summary>
		public int GetDescriptor(UsbioDataBuffer bufDesc, int recipient, byte descriptorType, byte descriptorIndex)
		{
			return GetDescriptor(bufDesc, recipient, descriptorType, descriptorIndex, 0);
		}

		public int SetDescriptor(UsbioDataBuffer bufDesc, int recipient, byte descriptorType, byte descriptorIndex, short languageId)
		{
			if(bufDesc == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(bufDesc.Buffer() == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			int[] bytes = new int[1];
			bytes[0] = bufDesc.GetNumberOfBytesToTransfer();

			int msc = SetDescriptor(M_HANDLE, bufDesc.Buffer(), bytes, recipient, descriptorType, descriptorIndex, languageId);
			bufDesc.SetBytesTransferred(bytes[0]);
			return msc;
		}

		/// <summary>
		/// Reads into a scratch buffer of MAX_DESCRIPTOR_BUFFER_SIZE bytes and passes the driver's
		/// reported length to ParseByteArray, so only that many bytes are parsed. The parse runs
		/// even when sc is nonzero.
		/// </summary>
		public int GetStringDescriptor(USBStringDescriptor desc, byte index, int languageId)
		{
			if(desc == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = new byte[USBStringDescriptor.MAX_DESCRIPTOR_BUFFER_SIZE];
			int[] bytes = new int[] { USBStringDescriptor.MAX_DESCRIPTOR_BUFFER_SIZE };
			int sc = GetstringDescriptor(M_HANDLE, data, bytes, index, languageId);

			desc.ParseByteArray(data, bytes[0]);
			return sc;
		}

		/// <summary>
		/// After a successful read, walks the returned bytes as a chain of descriptors, each
		/// starting with its own length byte, and parses each one as a USBConfigurationDescriptor.
		/// </summary>
		public int GetConfigurationDescriptor(UsbioDataBuffer bufDesc, byte index)
		{
			if(bufDesc == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			if(bufDesc.Buffer() == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			// Copy num of bytes to request.
			int[] bytes = new int[1];
			bytes[0] = bufDesc.GetNumberOfBytesToTransfer();

			int msc;
			msc = GetConfigurationDescriptor(M_HANDLE, bufDesc.Buffer(), bytes, index);

			bufDesc.SetBytesTransferred(bytes[0]);
			if(msc == 0)
			{
				byte[] buffer = bufDesc.Buffer();
				// Caps the walk at the buffer size in case the reported count is larger than the
				// buffer.
				int rem = Math.Min(bufDesc.GetBytesTransferred(), buffer.Length);
				int offset = 0;
				while(offset < rem)
				{
					int length = buffer[offset];
					// A zero length would never advance the offset and a length past the end would
					// overrun, so either one ends the walk. For example, 25 bytes holding 9-, 9-
					// and 7-byte descriptors give offsets 0, 9 and 18, and 25 stops the walk.
					if(length == 0 || length > rem - offset)
						break;

					byte[] nextdata = new byte[length];
					Array.Copy(buffer, offset, nextdata, 0, length);

					USBConfigurationDescriptor desc = new USBConfigurationDescriptor();
					desc.ParseByteArray(nextdata);
					offset += length;
				}
			}
			return msc;
		}

		public int GetConfiguration(byte[] configurationValue)
		{
			if(configurationValue == null)
				return -USBIO_ERR_INVALID_PARAMETER;
			return GetConfiguration(M_HANDLE, configurationValue);
		}

		public int GetConfigurationInfo(ref IOStructs.USBIOConfigurationInfo configurationInfo)
		{
			// The marshalled size of the struct sets how many bytes are requested from the driver.
			byte[] data = StructToBytes(configurationInfo);
			int msc = GetConfigurationInfo2(M_HANDLE, data);
			// The driver answers with the configuration descriptor, not with a pipe table: each
			// endpoint descriptor in it (type 5: address, attributes, packet size) gives one pipe.
			configurationInfo = new IOStructs.USBIOConfigurationInfo { PIPE_INFO = new IOStructs.USBIOPipeConfigurationInfo[IOStructs.USBIO_MAX_PIPES] };
			// The walk stops on a failed read, on a zero length byte, when fewer than seven bytes
			// remain from offset (an endpoint needs offset through offset+5), or when the pipe
			// table is full. Offset advances by each descriptor's length byte.
			for(int offset = 0; msc == 0 && offset + 6 < data.Length && data[offset] != 0 && configurationInfo.NB_OF_PIPES < IOStructs.USBIO_MAX_PIPES; offset += data[offset])
			{
				if(data[offset + 1] == 5)
				{
					// The endpoint address byte is reinterpreted as signed, so an IN endpoint such
					// as 0x81 is stored as -127.
					configurationInfo.PIPE_INFO[configurationInfo.NB_OF_PIPES].ENDPOINT_ADDRESS = unchecked((sbyte)data[offset + 2]);
					// Only the low two bits of the attributes byte select the transfer type,
					// giving values 0 to 3.
					configurationInfo.PIPE_INFO[configurationInfo.NB_OF_PIPES].PIPE_TYPE = (IOStructs.USBIOPipeType)(data[offset + 3] & 3);
					// The packet size is a little-endian 16-bit value: bytes 0x00, 0x02 give 512
					// and 0x40, 0x00 give 64.
					configurationInfo.PIPE_INFO[configurationInfo.NB_OF_PIPES].MAXIMUM_PACKET_SIZE = (short)(data[offset + 4] | (data[offset + 5] << 8));
					configurationInfo.NB_OF_PIPES++;
				}
			}
			return msc;
		}

		private static T BytesToStruct<T>(byte[] bytes) where T : struct
		{
			int length = Marshal.SizeOf(typeof(T));
			IntPtr ptr = IntPtr.Zero;
			try
			{
				ptr = Marshal.AllocHGlobal(length);
				Marshal.Copy(bytes, 0, ptr, length);
				return (T)Marshal.PtrToStructure(ptr, typeof(T));
			}
			finally
			{
				if(ptr != IntPtr.Zero)
					Marshal.FreeHGlobal(ptr);
			}
		}

		/// <summary>
		/// Marshals the struct into a temporary unmanaged block of Marshal.SizeOf(T) bytes and
		/// copies it out. The finally block frees the unmanaged block even when marshalling throws.
		/// </summary>
		private static byte[] StructToBytes<T>(T structObject) where T : struct
		{
			int structSize = Marshal.SizeOf(typeof(T));
			byte[] result = new byte[structSize];
			IntPtr buffer = IntPtr.Zero;
			try
			{
				buffer = Marshal.AllocHGlobal(structSize);
				// The buffer is freshly allocated, so false keeps the marshaller from freeing
				// prior contents first.
				Marshal.StructureToPtr(structObject, buffer, false);
				Marshal.Copy(buffer, result, 0, structSize);
				return result;
			}
			finally
			{
				if(buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// The buffer is sized by desc.GetSize() and parsed whatever the status, so when no read
		/// happens, as before any Open, desc is parsed from a zero-filled buffer.
		/// </summary>
		public int GetDeviceDescriptor(USBDeviceDescriptor desc)
		{
			if(desc == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = new byte[desc.GetSize()];
			int sc = GetDeviceDescriptor(M_HANDLE, data);
			desc.ParseByteArray(data);
			return sc;
		}

		public int GetDeviceParameters(UsbioDeviceParameters devParam)
		{
			if(devParam == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = new byte[UsbioDeviceParameters.SIZE];
			int sc = GetDeviceParameters(M_HANDLE, data);
			devParam.ParseByteArray(data);
			return sc;
		}

		public int SetDeviceParameters(UsbioDeviceParameters devParam)
		{
			if(devParam == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = devParam.BuildByteArray();
			return SetDeviceParameters(M_HANDLE, data);
		}

		public int GetDriverInfo(UsbioDriverInfo driverInfo)
		{
			if(driverInfo == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			byte[] data = new byte[UsbioDriverInfo.SIZE];
			int sc = GetDriverInfo(M_HANDLE, data);
			driverInfo.ParseByteArray(data);
			return sc;
		}

		/// <summary>
		/// CONFIGURATION_INDEX is cast to int and passed to the COM call unchanged.
		/// </summary>
		public int SetConfiguration(UsbioSetConfiguration conf)
		{
			if(conf == null)
				return -USBIO_ERR_INVALID_PARAMETER;

			return SetConfiguration(M_HANDLE, (int)conf.CONFIGURATION_INDEX);
		}

		public int UnconfigureDevice()
		{
			return UnconfigureDevice(M_HANDLE);
		}

	}

}
