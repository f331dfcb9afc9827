using System.Collections.Generic;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// base class of all other commands, it contains basic functionality and behavior
    /// </summary>
    class CCommand
    {
        /// <summary>
        /// Used only by the base getServiceID. Commands that override getServiceID return a fixed
        /// service and ignore setServiceID.
        /// </summary>
        protected SERVICE m_Service;
        /// <summary>
        /// Each type has its own index space, so float index 0 and int index 0 are separate
        /// entries.
        /// </summary>
        SortedDictionary<int, float> m_floatParameters = new SortedDictionary<int, float>();
        SortedDictionary<int, int> m_intParameters = new SortedDictionary<int, int>();
        SortedDictionary<int, string> m_strintParameters = new SortedDictionary<int, string>();
        
        //structure used in the union state
        internal class SState
        {
            /// <summary>
            /// The defaults 16, 8, 4 and 4 add up to 32, the width of u32.
            /// </summary>
            public int code = 8 * 2;
            public int index = 8;
            public int group = 4;
            public int klass = 4;
        }
        
        //structure used in the union state
        internal class union
        {
            public union()
            {
                s = new SState();
                u32 = 0;
            }
            public SState s { get; set; }  // Structure inside union
            public int u32 { get; set; }   // 32-bit value                
        }
        
        /// <summary>
        /// virtual method for the retrieving service id of derived commands
        /// </summary>
        /// <returns>SERVICE id</returns>
        public virtual SERVICE getServiceID()
        {
            return m_Service;
        }
        
        /// <summary>
        /// method for retrieving the service name of the given id
        /// </summary>
        /// <param name="service">service id</param>
        /// <returns>service name</returns>
        public static string getProcessNameInTree(SERVICE service)
        {
            // Any service not listed, including SYSTEM and NONE, maps to "sys". The returned names
            // are case-sensitive tree names, e.g. "MEASpH".
            switch (service)
            {
                case SERVICE.CHANGER_SERVICE:
                    return "changer";
                case SERVICE.BURET_SERVICE:
                    return "buret";
                case SERVICE.MEAS_PH_SERVICE:
                    return "MEASpH";
                case SERVICE.MEAS_U_SERVICE:
                    return "MEASU";
                case SERVICE.MEAS_IPOL_SERVICE:
                    return "MEASIpol";
                case SERVICE.MEAS_UPOL_SERVICE:
                    return "MEASUpol";
                case SERVICE.MEAS_T_SERVICE:
                    return "MEAST";
                case SERVICE.MEAS_COND_SERVICE:
                    return "MEASCond";
            }
            return "sys";
        }
        
        /// <summary>
        /// virtual method for the setting the given service id for derived classes
        /// </summary>
        /// <param name="_service"></param>
        public virtual void setServiceID(SERVICE _service)
		{
			m_Service = _service;
		}

        /// <summary>
        /// virtual method for the setting float parameters within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <param name="parameter">parameter value</param>
        public virtual void setFloatParameter(int index, float parameter)
		{
            // Setting the same index again overwrites the earlier value.
            m_floatParameters[index]  = parameter;
		}

        /// <summary>
        /// virtual method for retrieving float parameter values within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <returns>parameter value</returns>
        public virtual float getFloatParameter(int index)
        {
            // Throws KeyNotFoundException for an index that was never set, so every index a
            // command reads must be set before startCommand.
            return m_floatParameters[index];
        }

        /// <summary>
        /// /// virtual method for setting integer parameter values within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <param name="parameter">parameter value</param>
        public virtual void setIntParameter(int index, int parameter)
        {
            m_intParameters[index] = parameter;
        }
        /// <summary>
        /// virtual method for retrieving integer parameter values within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <returns>parameter value</returns>
        public virtual int getIntParameter(int index)
        {
            // Throws KeyNotFoundException for an index that was never set.
            return m_intParameters[index];
        }

        /// <summary>
        /// virtual method for setting string parameter values within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <param name="parameter">parameter value</param>
        public virtual void setStringParameter(int index, string parameter)
        {
            m_strintParameters[index] = parameter;
        }

        /// <summary>
        /// virtual method for retrieving string parameter values within derived classes
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <returns>parameter value</returns>
        public virtual string getStringParameter(int index)
        {
            // Throws KeyNotFoundException for an index that was never set.
            return m_strintParameters[index];
        }
        
        /// <summary>
        /// virtual method for starting a command 
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService)
        {
            // The base overloads all return false. A command supports only the overloads it
            // overrides, and calling any other one reports failure without contacting the device.
            return false;
        }

        /// <summary>
        /// virtual method for starting a command with set a value for the derived command object
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <param name="_s">reference to the value that is set within the derived command object</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService, string _s)
        {
            return false;
        }

        /// <summary>
        /// virtual method for starting a command with retrieving a integer value of the derived command object
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <param name="_i">reference to the value that is set to the value of the derived command object</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService, ref int _i)
        {
            return false;
        }

        /// <summary>
        /// virtual method for starting a command with retrieving a float value type of the derived command object
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <param name="_f">reference to the value that is set to the value of the derived command object</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService, ref float _f)
        {
            return false;
        }

        /// <summary>
        /// virtual method for starting a command with retrieving an enum value of the derived command object
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <param name="_enum">reference to the value that is set to the value of the derived command object</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService, ref DeviceState _enum)
        {
            return false;
        }

        /// <summary>
        /// virtual method for starting a command with retrieving a string value type of the derived command object
        /// </summary>
        /// <param name="pService">service that is used for starting the derived command</param>
        /// <param name="_s">reference to the value that is set to the value of the derived command object</param>
        /// <returns>start command success</returns>
        public virtual bool startCommand(CService pService, ref string _s)
        {
            return false;
        }

        /// <summary>
        /// virtual method for formatting error message strings since this functions is asynchronous this might not been possible
        /// </summary>
        /// <param name="iErrorCode">integer error code that is used to format the final error message string</param>
        /// <param name="_strErrorCode">reference to the error message string that is to be formatted</param>
        public virtual void formatErrorMessage(int iErrorCode, ref string _strErrorCode)
        {
            // Only positive codes are translated. Zero or a negative code leaves the caller's
            // string unchanged.
            if (iErrorCode > 0)
            {
                _strErrorCode = ErrorAccess.ToString(iErrorCode);
            }
        }
    }
}
