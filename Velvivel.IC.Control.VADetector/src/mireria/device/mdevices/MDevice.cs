/*
 * Represents one instrument reached over USB. It talks to the instrument through a ServiceSystem
 * that is created on first use for its address. Setup and Reset read the program and instrument
 * numbers from the device and derive DevNo from the program number. DevNo then decides
 * model-specific answers such as the ADC count and the allowed buret modes. Close clears the
 * address and the service, so a closed device is not Ready, can be deleted, and gets a null
 * SystemService until another service is assigned.
 */
using Velvivel.IC.Control.VADetector.mireria.device;
using Velvivel.IC.Control.VADetector.mireria.io.usb;
using Velvivel.IC.Control.VADetector.mireria.sys;
using System.Text;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
    using System;
    using System.Collections;
	
	public class MDevice:Device
	{
		private const int VERSION_CONTROL = 1;

		public const int DOSING_IF_ID = 846;
		public const int TITROSAMPLER_ID = 855;
		public const int CONDUCTOMETER_ID = 856;
		public const int PH_MEASMODULE_ID = 867;

		public const int SUBDEV_ADC = 1;
		public const int SUBDEV_BURET = 2;
		public const int SUBDEV_REMOTE = 3;
		public const int SUBDEV_STIRRER = 4;
		public const int SUBDEV_PWDRIVES = 5;
		public const int SUBDEV_RACK = 6;
		public const int SUBDEV_SWINGHEADS = 7;
		public const int SUBDEV_SENSOR = 8;
		public const int SUBDEV_TITOUCH = 9;

		public const int EXTRA_REAGENZ_MONITOR = 1;
		public const int EXTRA_RACKTABLE = 2;
		
		private int mInstrNo;
		private int mProgNo;
		private int mDevNo;

		[NonSerialized]
		private string mDevType;

		private ServiceSystem mServiceSystem;
        private BitArray mCmdSet;
		private readonly int mUseIntelligentFlags;

		/// <summary>
		/// True for the listed device numbers; those devices report four ADCs through MaxAdcs
		/// instead of two.
		/// </summary>
		internal virtual bool MeasIIDevice
		{
			get
			{
				bool b;
				switch (DevNo)
				{
					case 852:

					case 857:

					case 867:

					case 879:

					case 888:

					case 890:

					case 901:

					case 902:

					case 904:

					case 905:

					case 906: 

					case 907: 
					
					case 915:

					case 916: 
						b = true;
						break;

					default: 
						b = false;
						break;
				}
				return b;
			}
		}

		public virtual int MaxAdcs
		{
			get
			{
				if (MeasIIDevice)
				{
					return 4;
				}
				return 2;
			}
		}

		/// <summary>
		/// Always 0 in this class, so HasSubDev probes no buret, remote or stirrer indexes.
		/// </summary>
		internal virtual int Msbs
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// While the set is null (the default), TestCmd accepts every command id.
		/// </summary>
		public virtual BitArray CmdSet
		{
			set
			{
				mCmdSet = value;
			}
		}

		public override bool Ready
		{
			get
			{
				return USBAdress >= 0;
			}
		}

		/// <summary>
		/// DevNo stays 0 until ReadIds or the setter stores a number, so a device never read counts
		/// as virtual.
		/// </summary>
		public virtual bool Virtual
		{
			get
			{
				return DevNo == 0;
			}
		}

		public override bool Deletable
		{
			get
			{
				return !Ready;
			}
		}

		public virtual int InstrNo
		{
			get
			{
				return mInstrNo;
			}
			// SystemService must be non-null here (address non-negative or a service assigned), or
			// the item write throws.
			set
			{
				mInstrNo = value;
				SystemService.SetValue(15, value);
				SystemService.SetAction(1555, 256);
			}
		}

		public virtual string InstrNoAsString
		{
			get
			{
				return string.Empty + InstrNo.ToString();
			}
		}

		public virtual int ProgNo
		{
			get
			{
				return mProgNo;
			}
		}

		public virtual string ProgNoAsString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(ProgNo / 10000000);
				sb.Append('.');
				sb.Append(DevNo);
				sb.Append(".00");
				sb.Append(ProgNo % 100);
				return sb.ToString();
			}
		}

		public virtual int DevNo
		{
			get
			{
				return mDevNo;
			}
			set
			{
				mDevNo = value;
			}
		}

		/// <summary>
		/// A service is created only when USBAdress is non-negative; otherwise null comes back.
		/// Each read copies the current Id onto the protocol.
		/// </summary>
		public virtual ServiceSystem SystemService
		{
			get
			{
				if (mServiceSystem == null && USBAdress >= 0)
				{
					mServiceSystem = new ServiceSystem(USBAdress);
				}
				if (mServiceSystem != null)
				{
					mServiceSystem.ID = Id;
				}
				return mServiceSystem;
			}
			set
			{
				mServiceSystem = value;
			}
		}

		/// <summary>
		/// Reads the field directly, so no service is created here and the call throws if none
		/// exists yet.
		/// </summary>
		public virtual BinProt BinProt
		{
			get
			{
				return mServiceSystem.M_BIN_PROT;
			}
		}

		public virtual string MDevType
		{
			get
			{
				return mDevType;
			}
			set
			{
				mDevType = value;
			}
		}

		private static int ToFlag(int adcIdx)
		{
			return 1 << adcIdx;
		}

		private bool UseIntelligent(int adcIdx)
		{
			return (mUseIntelligentFlags & ToFlag(adcIdx)) != 0;
		}

		public MDevice(int usbAddress)
			: this(usbAddress, 4)
		{
		}

		public MDevice(int usbAddress, int maxMsbs):base(usbAddress)
		{
			mUseIntelligentFlags = 0;
		}

		public MDevice(IUsbDeviceIf udi, int msbs):this(udi.InstanceNumber, msbs)
		{
			mServiceSystem = new ServiceSystem(udi);
		}

		public virtual bool TestCmd(int cmdId)
		{
			return mCmdSet == null || mCmdSet.Get(cmdId);
		}

		public virtual void SetupMeasProps()
		{
		}

		/// <summary>
		/// DevNo is the middle three digits of the program number: 38560105 / 10000 = 3856, and
		/// 3856 % 1000 = 856.
		/// </summary>
		private void ReadIds(MService ss)
		{
			mProgNo = ss.GetInt(12);
			mInstrNo = ss.GetInt(15);
			mDevNo = mProgNo / 10000 % 1000;
		}

		public override void Setup()
		{
			ServiceSystem ss = SystemService;
			try
			{
				// On ServiceException the type becomes null and the ids keep their earlier values;
				// SetupMeasProps runs either way.
				MDevType = ss.GetString(157, -1);
				ReadIds(ss);
			}
			catch (ServiceException)
			{
				MDevType = null;
			}
			SetupMeasProps();
		}

		/// <summary>
		/// An older program fails, and an exact match or pNo 0 passes. A newer program passes only
		/// if build item 16 ends in 01: 201 gives true, 210 false, and a failed read false.
		/// </summary>
		public virtual bool TestProgNo(int pNo)
		{
			if (ProgNo < pNo)
			{
				return false;
			}
			if (ProgNo == pNo || pNo == 0)
			{
				return true;
			}
			try
			{
				int build = SystemService.GetInt(16);
				return build % 100 == 1;
			}
			catch (ServiceException)
			{
				return false;
			}
		}

		public override void Reset()
		{
			bool noReset = Debug.Test(0x40);
			int errCount = 3;
			// Post-decrement allows three attempts (3, 2, 1); after the third failure the method
			// returns without error.
			while (errCount-- > 0)
			{
				try
				{
					ServiceSystem s = SystemService;
					s.ReadTimeout = 3000;
					if (!Debug.Test(0x400000))
					{
						s.SetAction(10, 256);
					}
					ReadIds(s);
					if (!noReset)
					{
						s.SetAction(17, 256);
					}
					s.ReadTimeout = noReset ? 500000 : 5000;
					break;
				}
				catch (Exception)
				{
					Debug.Println("MDevice#reset errs: " + errCount);
					Utils.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// Example: with bit 1 set, ADC 1 maps to 3; with the flags at 0 every number is returned
		/// unchanged.
		/// </summary>
		public virtual int MapToAdc(int adcNo)
		{
			if (UseIntelligent(adcNo))
			{
				adcNo += 2;
			}
			return adcNo;
		}

		public virtual bool SubDevExists(int subDev, int index)
		{
			return false;
		}

		public virtual bool IsSubDevAvailable(int subDev, int index)
		{
			return true;
		}

		/// <summary>
		/// Probes indexes 0 to count-1: subDev 1 uses MaxAdcs, 2 to 4 use Msbs, and any other value
		/// probes nothing.
		/// </summary>
		public virtual int[] HasSubDev(int subDev)
		{
			ArrayList list = new ArrayList();
			int count = 0;
			switch (subDev)
			{
				case 1:
					count = MaxAdcs;
					break;

				case 3:

				case 4:

				case 2:
					count = Msbs;
					break;
			}
			
			for (int idx = 0; idx < count; idx++)
			{
				if (SubDevExists(subDev, idx))
				{
					list.Add(idx);
				}
			}
			
			// The indexes gathered above are returned to the caller.
			int[] y = (int[])list.ToArray(typeof(int));
			
			return y;
		}

		public virtual bool IsBuretDosino(int velvivelNum)
		{
			return true;
		}

		public virtual string GetDeviceText(int devNr, bool isReady)
		{
            return "MDevice";
		}

		public override string ToString()
		{
			if (USBAdress >= 0)
			{
				return GetDeviceText(DevNo, true);
			}
			// A disconnected device counts as ready only when it is not virtual, that is when
			// DevNo is non-zero.
			return GetDeviceText(DevNo, !Virtual);
		}

		/// <summary>
		/// Devices 888 and 890 allow only index 0, the others 0 to 3; negative indexes also pass.
		/// </summary>
		public virtual bool IsAllowedModeBuret(int dosIndex)
		{
			int max;
			switch (DevNo)
			{
				case 888:

				case 890: 
					max = 0;
					break;

				default: 
					max = 3;
					break;
			}
			return dosIndex <= max;
		}

		/// <summary>
		/// Copies the address, the service (through md's getter, which may create it) and DevNo,
		/// but not ProgNo, InstrNo or the type; both devices then share one service object.
		/// </summary>
		public virtual MDevice Assign(MDevice md)
		{
			USBAdress = md.USBAdress;
			mServiceSystem = md.SystemService;
			DevNo = md.DevNo;
			return this;
		}

		public override void Close()
		{
			USBAdress = - 1;
			// Skipped if no service was ever created, since the getter then returns null.
			ServiceSystem ss = SystemService;
			if (ss != null)
			{
				ss.BP = null;
			}
			mServiceSystem = null;
		}
	}
}
