/*
 * Abstract service base that keeps the RSServiceSystem it was built with, plus an optional service
 * id, and reaches the protocol object through that system. Subclasses supply setupMode.
 */
using Velvivel.IC.Control.VADetector.Components;
using Velvivel.IC.Control.VADetector.Utilities;
using Velvivel.IC.Control.VADetector.mireria.device.mdevices;

namespace  Velvivel.IC.Control.VADetector.Components
{

	public abstract class RSService : MServiceIF
	{

		private readonly RSServiceSystem serviceSystem;
		private readonly int serviceId;

		public abstract void setupMode();

        /// <summary>
        /// Constructor of RSEService.
        /// </summary>
        /// <param name="serviceSystem">System is used for communication with RSClient.</param>
		public RSService(RSServiceSystem serviceSystem)
		{
			// With this constructor serviceId keeps its default of 0, which getSID then reports.
			this.serviceSystem = serviceSystem;
		}

		public RSService(RSServiceSystem serviceSystem, int serviceID)
		{
			this.serviceSystem = serviceSystem;
			this.serviceId = serviceID;
		}

        public override int setAction(int nodeId, int index, int action)
        {
			// The index is dropped, and only the node and the action reach the two-argument
			// overload.
			return setAction(nodeId, action);
		}

        public override int getSID()
        {
			return serviceId;
		}

        public RSProt getRSProt()
        {
			return serviceSystem.getRSProt();
		}

        public override int getPID()
        {
			// No process id is kept here, so this is always -1.
			return -1;
		}

		protected RSServiceSystem getServiecSystem() {
			return serviceSystem;
		}

	}
}
