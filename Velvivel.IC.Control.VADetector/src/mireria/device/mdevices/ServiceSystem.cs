/*
 * Acts as the root service, with service and process ids 0, and creates the BinProt that other
 * services then share. It tracks allocated process ids in an int mask, where pid k uses bit k-1 (1
 * << pid - 1 shifts by pid-1). The parameterless form leaves M_BIN_PROT null.
 */
using Velvivel.IC.Control.VADetector.mireria.io.usb;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	using Velvivel.IC.Control.VADetector.mireria.common.device.mdevices;

	public class ServiceSystem:MService
	{
		public virtual BinProt BinBrot
		{
			get
			{
				return M_BIN_PROT;
			}
		}

		public static readonly int INFO_ASSEMBLY_REMBOX_POLLED_INPUTS = 8011;
		public static readonly int SETUP_WETPARTS_DATA_VALUE = 177;
		private int pids;

		/// <summary>
		/// Takes the lowest free pid: with pids 0b101, bit 1 is free, so 2 is returned and pids
		/// becomes 0b111.
		/// </summary>
		public virtual int GetPid()
		{
			int mask = 1;
			int i = 1;
			lock (this)
			{
				while ((pids & mask) != 0)
				{
					mask <<= 1;
					i++;
				}
				pids |= mask;
			}
			return i;
		}
		
		public virtual void GetPid(int pid)
		{
			lock (this)
			{
				pids |= 1 << pid - 1;
			}
		}
		
		public virtual void PutPid(int pid)
		{
			lock (this)
			{
				pids &= ~ (1 << pid - 1);
			}
		}
		
		public virtual void PutPid()
		{
			lock (this)
			{
				pids = 0;
			}
		}

		public ServiceSystem(int usbAddress):base(usbAddress, 0, 0)
		{
			M_BIN_PROT = new BinProt(usbAddress);
			pids = 0;
		}

		public ServiceSystem(IUsbDeviceIf udi):base(udi.InstanceNumber, 0, 0)
		{
			M_BIN_PROT = new BinProt(udi, udi.InstanceNumber);
			pids = 0;
		}

		public ServiceSystem():base(- 1, 0, 0)
		{
		}
	}
}
