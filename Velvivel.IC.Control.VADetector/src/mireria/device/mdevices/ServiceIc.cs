/*
 * Binds service 8 and process 1, or the given ids, to an existing system service's BinProt, so
 * both share one protocol channel.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{

	public class ServiceIc:MService
	{
		public ServiceIc(MDevice md):base(md.DevNo, 8, 1)
		{
			M_BIN_PROT = md.SystemService.M_BIN_PROT;
		}

		public ServiceIc(ServiceSystem ss):base(ss.Address, 8, 1)
		{
			M_BIN_PROT = ss.M_BIN_PROT;
		}

		public ServiceIc(ServiceSystem ss, int sid, int pid):base(ss.Address, sid, pid)
		{
			M_BIN_PROT = ss.M_BIN_PROT;
		}
	}
}
