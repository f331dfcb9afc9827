using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
using Velvivel.IC.Control.VADetector.Utilities;
using Velvivel.IC.Control.VADetector.mireria.util;
using StrUtil = Velvivel.IC.Control.VADetector.StrUtil;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;

namespace  Velvivel.IC.Control.VADetector.Components
{

	public abstract partial class RSServiceSystem : RSServiceAbs, RSServiceSystemIF
	{

		/// <summary>
		/// A single-slot semaphore; serialDataEvent releases it after each auto info.
		/// </summary>
		private readonly Semaphore semaphore = new Semaphore(1, 1);

        /// <summary>
        /// Keys are nullable ints, and the initial capacity is 1.
        /// </summary>
        protected Dictionary<int?, MServiceIF> serviceMap = new Dictionary<int?, MServiceIF>(1);

		protected RSProt rsProt;

		/// <summary>
		/// This creates a new Robotic Service System.
		/// </summary>
        protected RSServiceSystem()
		{
			// Only the parameterless constructor builds the mapping; the com-port constructor
			// skips it and leaves rsProt set.
			createMapping();
		}

        public RSServiceSystem(int comPort, int baudrate)
		{
			this.rsProt = new RSProt(comPort, baudrate);
		}

		/// <summary>
		/// Assigns the index value and the string value to an appropriate node (path).
		/// </summary>
		/// <param name="nodeId">node to which the string value should be assigned</param>
		/// <param name="index">index value that should be assigned to the node </param>
		/// <param name="value">string value that should be assigned to a specific node</param>
		public void setValue(int nodeId, int index, string value) {
			// The index is not used; the path comes from the node id alone.
			rsProt.setValue(getPath(nodeId), value);
		}

		/// <summary>
		/// Reads a value from rs (light version of set action). GetValue removes the '"' characters.
		/// </summary>
		/// <param name="nodeId">node (address) of the value</param>
		/// <param name="index">index of the node (address)</param>
		public string getValue(int nodeId, int index) {
			// Keeps the text between the first pair of quotes in the reply, for example "12.5" in
			// a quoted reply.
			return StrUtil.before(StrUtil.after(rsProt.getValue(getPath(nodeId)), "\""), "\"");
		}

		public int setAction(int nodeId, int action) {
			return rsProt.setAction(getPath(nodeId), getActionPath(action));
		}

        public int setAction(int nodeId, int index, int action){
			return setAction(nodeId, action);
		}

		private string getActionPath(int action) {
			return "";
		}

        public int getPID()
        {
			return 0;
		}

        public void resetService()
        {
		}

        public void destroy(MServiceIF service)
        {
            Debug.GetInstance().Log(1, "RSServiceSystem destroy()");
		}

        public int getSID()
        {
			return 0;
		}

        public RSProt getRSProt()
        {
			return rsProt;
		}

		public RSService create(int serviceID) {
			Debug.GetInstance().LogWarning(1, "Methodenaufruf wird nicht unterstützt.");
			// RS systems do not create services; the call always throws code 20.
			throw new ServiceException(20);
		}

        /// <summary>
        /// Check if data from rs is an auto info, if yes store it to auto info map
        /// </summary>
        /// <param name="data">this data is read from rs and is a auto info</param>
        public void serialDataEvent(string data)
        {
            var match = PATTERN_AUTO_INFO.Match(data);

            // Only matched data counts as auto info; the first capture group holds the payload.
            if (match.Value != null)
            {
                this.handleAutoInfo(match.Groups[1].ToString());
                // Released only after handleAutoInfo returns, so a waiter resumes after the events
                // have fired.
                this.semaphore.Release();
            }
        }

		public void changeAddress(int address) {

			// The old port is released only when the address changes; open is called in both
			// cases.
			if (rsProt.getAddress() != address)
				rsProt.release();
			
			rsProt.open(address);
		}

        public void stopMode()
        {
			rsProt.setAction("M", getActionPath(512));
		}

        public bool checkCommunication()
        {
            try
            {
                // "$D" is used as a probe; only a ServiceException counts as failed communication,
                // and other exceptions propagate.
                getRSProt().getValue("$D");
            }
            catch (ServiceException)
            {
                Debug.GetInstance().Log(1, "Kommunikationscheck nicht OK: COM"
                        + getRSProt().getAddress());

                return false;
            }

            return true;
        }

        public abstract void setAutoInfos(bool enabled);

		public string getStatusMsg() {
			return getStatus();
		}

        /// <summary>
        /// This method returns the path for a node
        /// </summary>
        /// <param name="nodeId">Representation of a state from {MEAS_TIMER | MEAS_VALUE | TIME_T0 | TIME_T1 | TIME_LEFT | STEP_NO | STEPS_LEFT |ADAPTIVE_MODE_STATE|PAD_STATE}</param>
        protected string getPath(int nodeId)
        {
            var path = nodeToPathMap(nodeId);

            // An unknown node is logged and turned into ServiceException 20 rather than returning
            // null.
            if (path != null)
                return path;
            else
            {
                Debug.GetInstance().LogWarning(1, "Parameter: " + nodeId + " nicht vorhanden");
                throw new ServiceException(20);
            }
        }

        protected string getInfoStatus() {
			string temp = getRSProt().getValue("$D");
			// Needs a reply of at least three characters; Substring throws on anything shorter.
			return temp.Substring(1, 2);
		}

        /// <summary>
        /// Processes the autoInfos, throws RSServiceItemEvents.
        /// </summary>
        /// <param name="data">data retrieved via the SerialDataEvent. Is evaluated in this method for status information.</param>
        protected void handleAutoInfo(string data)
        {
            // Auto info payloads are ';'-separated tokens; each is handled on its own and unknown
            // tokens are skipped.
            String[] dataSplit = data.Split(';');
            List<string> dataList = new List<string>(dataSplit);

            foreach (var datum in dataList)
            {
                // ".R" and ".E" are compared case-insensitively, while the E-number pattern is
                // case-sensitive.
                if (datum.ToUpper().Equals(".R"))
                {
                    fireRSServiceItemEvents(3145728,
                            StateAccess.getStateCode(16777216));
                }
                //ERROR
                else if (datum.ToUpper().Equals(".E"))
                {

                    if (datum != null)
                        fireRSServiceItemEvents(1048578,
                                ErrorAccess.createErrorCode(1, 0, 0,
                                        1));

                }
                else if (Regex.IsMatch(datum, "[E]{1}[0-9]{1,3}"))
                {
                    fireRSServiceItemEvents(1048578,
                            ErrorAccess.getErrorCode(datum));

                }
            }
        }


		private void createMapping()
		{
		}
	}
}
