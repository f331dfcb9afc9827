/*
 * Base model of an instrument reached over USB: each device keeps a list of allowed functions, a
 * map from SERVICE to CService, and a list of child devices it found. Callers get a CCommand from
 * getCommand, which hands out a factory command only for allowed functions, and run it with a
 * runCommand overload, which looks up the CService named by the command's getServiceID and calls
 * startCommand on it. Scan probes, by default, four dosino, four stirrer, four remote box and two
 * measuring input slots. It creates a child device for each recognised type and registers it both
 * in the shared CDevicePool and in this device's child list. Readiness is polled through a status
 * command, and PowerOnReset can wait for it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    class CDevice
    {
        /// <summary>
        /// 
        /// </summary>
        public readonly bool m_isRootDevice;
        /// <summary>
        /// 
        /// </summary>
        public int m_iInitializationTime;
        /// <summary>
        /// 
        /// </summary>
        public string m_strSerialNumber;
        /// <summary>
        /// 
        /// </summary>
        public string m_strType;
        /// <summary>
        /// 
        /// </summary>
        protected CDevicePool m_DevicePool;
        /// <summary>
        /// 
        /// </summary>
        public List<CDevice> m_SubdevicePointerList = new List<CDevice>();
        /// <summary>
        /// 
        /// </summary>
        protected List<FUNCTIONS> m_AvailableFunctions = new List<FUNCTIONS>();
        /// <summary>
        /// 
        /// </summary>
        protected SortedDictionary<SERVICE, CService> m_Services = new SortedDictionary<SERVICE, CService>();


        /// <summary>
        /// 
        /// </summary>
        /// <param name="devicePool"></param>
        /// <param name="isRootDevice"></param>
        /// <param name="strType"></param>
        public CDevice(CDevicePool devicePool, bool isRootDevice, string strType)
        {
            this.m_DevicePool = devicePool;
            this.m_isRootDevice = isRootDevice;
            this.m_strType = strType;
            // The serial number stays "not defined" until SetDeviceSerialNumber stores one; the
            // subclasses here read it from the hardware in their constructors.
            this.m_strSerialNumber = "not defined";
            this.m_iInitializationTime = 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_productionID"></param>
        /// <returns></returns>
        public static bool IsResponsive(PID _productionID)
        {
            // Checks by USB product id only, so it needs no device object and can be called before
            // any device is created.
            return CUsb.IsAvailableForUse((int)_productionID);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="subDevice"></param>
        public virtual void addSubDevicePointer(CDevice subDevice)
        {
            // The list is never cleared here, so each successful Check call, including a repeated
            // scan of the same slot, appends another entry.
            if (null != this.m_SubdevicePointerList)
            {
                this.m_SubdevicePointerList.Add(subDevice);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void Beep()
        {
            // A fresh command is run each time, and its result is ignored.
            CCommand command = new CCommandBeep();
            this.runCommand(command);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iDosinoNo"></param>
        /// <param name="iDosinoType"></param>
        /// <returns></returns>
        public bool CheckDosino(int iDosinoNo, int iDosinoType)
        {
            // Only type 800 yields a child dosino; any other reported value counts as success with
            // nothing added, so an unknown type does not stop the scan.
            if (iDosinoType != 800) return true;

            try
            {
                // The child shares this device's USB handle from getUsb, which is null in the base
                // class, so only a subclass that overrides it passes a real handle. The child's
                // constructor talks to the hardware and throws CreateProcessException when a step
                // fails. That is caught below before the device reaches the pool or the child
                // list.
                CDevice device = new CDeviceDosino(this.getUsb(), this.m_DevicePool, iDosinoNo, "800");
                this.m_DevicePool.AddDeviceToPool(device);
                this.addSubDevicePointer(device);
            }
            catch (CreateProcessException)
            {
                // False here makes ScanSubdevices abort the whole scan.
                return false;
            }

            return true;
        }

        public bool CheckMeasInput(int iMeasInput, int iMeasInputType)
        {
	        // Types 11 and 13 are recognised; the switch turns the number into the type string
	        // that CDeviceMeasInput uses to pick its function set.
	        if (iMeasInputType != 11 &&
		        iMeasInputType != 13) return true;

	        try
	        {
		        string strDeviceType = string.Empty;
		        switch (iMeasInputType)
		        {
		        case 11:
			        strDeviceType = "11";
			        break;
				        
		        case 13:
			        strDeviceType = "13";
			        break;
		        }

                CDevice device = new CDeviceMeasInput(this.getUsb(), this.m_DevicePool, iMeasInput, strDeviceType);
                this.m_DevicePool.AddDeviceToPool(device);
                this.addSubDevicePointer(device);
	        }
	        catch (CreateProcessException)
	        {
		        return false;
	        }

	        return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iRemoteBoxNo"></param>
        /// <param name="iRemoteBoxType"></param>
        /// <returns></returns>
        public bool CheckRemoteBox(int iRemoteBoxNo, int iRemoteBoxType)
        {
            // This device's own serial number is handed to the remote box, so it should already be
            // set when the scan runs.
            if (iRemoteBoxType != 770) return true;

            try
            {
                CDevice device = new CDeviceRemoteBox(this.getUsb(), this.m_DevicePool, iRemoteBoxNo, "770", this.GetDeviceSerialNumber());
                this.m_DevicePool.AddDeviceToPool(device);
                this.addSubDevicePointer(device);
            }
            catch (CreateProcessException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iStirrerNo"></param>
        /// <param name="iStirrerType"></param>
        /// <returns></returns>
        public bool CheckStirrer(int iStirrerNo, int iStirrerType)
        {
            // Five stirrer types are recognised; the switch maps each to its decimal string, e.g.
            // 803 becomes "803".
            if (iStirrerType != 722 &&
                iStirrerType != 801 &&
                iStirrerType != 802 &&
                iStirrerType != 803 &&
                iStirrerType != 804) return true;

            try
            {
                string strDeviceType = string.Empty;
                switch (iStirrerType)
                {
                    case 722:
                        strDeviceType = "722";
                        break;

                    case 801:
                        strDeviceType = "801";
                        break;

                    case 802:
                        strDeviceType = "802";
                        break;

                    case 803:
                        strDeviceType = "803";
                        break;

                    case 804:
                        strDeviceType = "804";
                        break;
                }

                CDevice device = new CDeviceStirrer(this.getUsb(), this.m_DevicePool, iStirrerNo, strDeviceType);
                this.m_DevicePool.AddDeviceToPool(device);
                this.addSubDevicePointer(device);
            }
            catch (CreateProcessException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void dispose()
        {
            // Only drops the service map; the subclasses override this to delete their processes
            // or close their USB before calling it.
            this.m_Services.Clear();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_function"></param>
        /// <returns></returns>
        public virtual CCommand getCommand(FUNCTIONS _function)
        {
            // A disallowed function yields a bare CCommand rather than null, so callers always get
            // an object back.
            if (!this.IsCommandPossible(_function))
            {
                return new CCommand();
            }
            return CCommandFactory.getCommand(_function);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string GetDeviceSerialNumber()
        {
            return this.m_strSerialNumber;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string GetDeviceType()
        {
            return this.m_strType;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int GetInitTime()
        {
            return this.m_iInitializationTime;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int GetMaxNoOfDosinos()
        {
            // These slot counts bound the loops in ScanSubdevices; being virtual, a subclass can
            // probe a different number of slots.
            return 4;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int GetMaxNoOfStirrers()
        {
            return 4;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int GetMaxNoOfRemoteBoxes()
        {
            return 4;
        }

	    /// <summary>
	    /// 
	    /// </summary>
	    /// <returns></returns>
	    public virtual int GetMaxNofMeasInputs()
	    {
		    // Measuring inputs are probed as slots 0 and 1 by default.
		    return 2;
	    }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_service"></param>
        /// <returns></returns>
        public virtual CService getService(SERVICE _service)
        {
            CService pService = null;

            // Returns null when the service is not registered; the runCommand overloads pass that
            // null straight on to startCommand.
            if (this.m_Services.Count > 0 && this.m_Services.ContainsKey(_service))
            {
                pService = this.m_Services[_service];
            }

            return pService;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual SERVICE GetSpecificServiceName()
        {
            // A base device has no device-specific service; CDeviceDosino reports BURET_SERVICE
            // and CDeviceMeasInput its current measuring mode.
            return SERVICE.NONE;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool GetStatus(out CStatus status)
        {
            CCommand command = new CCommandStatus();

            string strStatus = string.Empty;
            // The status arrives as a string reply, which CUtility.StateFromInt turns into a
            // CStatus.
            if (!this.runCommand(command, ref strStatus))
            {
                status = null;
                return false;
            }

            CStatus Status;
            CUtility.StateFromInt(strStatus, out Status);
            status = Status;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual List<CDevice> getSubDeviceList()
        {
            return this.m_SubdevicePointerList;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual CUsb getUsb()
        {
            // Subclasses that own or share a USB handle override this, and the Check methods hand
            // its result to each new child device.
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool Init()
        {
            // Resets without waiting, because iWaitTime defaults to 0.
            return PowerOnReset();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_function"></param>
        /// <returns></returns>
        public bool IsCommandPossible(FUNCTIONS _function)
        {
            // An empty function list rejects every function, so a plain CDevice with nothing added
            // allows no command.
            return (this.m_AvailableFunctions.Count != 0) && this.m_AvailableFunctions.Any(pos => pos == _function);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsReady()
        {
            CStatus status;
            if (!this.GetStatus(out status)) return false;

            // Ready needs global 1, sequence 1 and code 0 at once; a failed status query counts as
            // not ready.
            return (status.global == 1 && status.sequence == 1 && status.code == 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool isRootDevice()
        {
            return this.m_isRootDevice;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iWaitTime"></param>
        /// <returns></returns>
        public bool PowerOnReset(uint iWaitTime = 0)
        {
            CCommand command = new CCommandPowerOnReset();

            if (!this.runCommand(command)) return false;

            // With no wait time the reset is only sent and not confirmed, so a caller that needs
            // the device ready must poll IsReady itself.
            if (iWaitTime == 0)
            {
                return true;
            }

            // A nonzero wait polls for roughly iWaitTime ms and beeps once after the device
            // reports ready; a timeout returns false without a beep.
            int time = this.WaitForReady((int)iWaitTime);
            if (time == -1) return false;

            this.Beep();

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_service"></param>
        public virtual void removeService(SERVICE _service)
        {
            // Removing a service that is not registered does nothing.
            if (this.m_Services.ContainsKey(_service))
            {
                this.m_Services.Remove(_service);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public virtual bool runCommand(CCommand command)
        {
            if (null == command) return false;

            // A command whose service is NONE is refused before any lookup.
            SERVICE serviceName = command.getServiceID();
            if (serviceName == SERVICE.NONE) return false;

            CService pService = this.getService(serviceName);
            return command.startCommand(pService);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pCommand"></param>
        /// <param name="_i"></param>
        /// <returns></returns>
        public virtual bool runCommand(CCommand pCommand, ref int _i)
        {
            if (null == pCommand) return false;

            SERVICE serviceName = pCommand.getServiceID();
            if (serviceName == SERVICE.NONE) return false;

            CService pService = this.getService(serviceName);
            return pCommand.startCommand(pService, ref _i);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pCommand"></param>
        /// <param name="_f"></param>
        /// <returns></returns>
        public virtual bool runCommand(CCommand pCommand, ref float _f)
        {
            if (null == pCommand) return false;

            SERVICE serviceName = pCommand.getServiceID();
            if (serviceName == SERVICE.NONE) return false;

            CService pService = this.getService(serviceName);
            return pCommand.startCommand(pService, ref _f);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pCommand"></param>
        /// <param name="_str"></param>
        /// <returns></returns>
        public virtual bool runCommand(CCommand pCommand, ref string _str)
        {
            if (null == pCommand) return false;

            SERVICE serviceName = pCommand.getServiceID();
            if (serviceName == SERVICE.NONE) return false;

            CService pService = this.getService(serviceName);
            return pCommand.startCommand(pService, ref _str);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="strReturn"></param>
        /// <returns></returns>
        public virtual bool runCommand(CCommand command, string strReturn)
        {
            // Unlike the other overloads, command must not be null here, and strReturn is passed
            // by value, so nothing written to it comes back to the caller.
            SERVICE serviceName = command.getServiceID();
            if (serviceName == SERVICE.NONE) return false;

            CService pService = this.getService(serviceName);
            return command.startCommand(pService, strReturn);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Scan()
        {
            // The device is scanned as it is first; only if that fails is it reset and scanned
            // once more, and a failed reset skips the rescan.
            if (this.ScanSubdevices()) return true;

            return this.PowerOnReset() && this.ScanSubdevices();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool ScanSubdevices()
        {
            string str = string.Empty;
            int type;

            for (int i = 0; i < this.GetMaxNoOfDosinos(); i++)
            {
                CCommand command = new CCommandScanDosino();
                // Parameter 0 carries the slot index, from 0 up to GetMaxNoOfDosinos() - 1.
                command.setIntParameter(0, i);

                // A failed query or a non-numeric reply only skips that slot; the scan returns
                // false only when a Check call fails to create a child.
                if (!this.runCommand(command, ref str)) continue;

                if (!int.TryParse(str, out type)) continue;

                if (!this.CheckDosino(i, type)) return false;
            }

            // Stirrers, remote boxes and measuring inputs follow the same probe, parse and Check
            // steps, each with its own slot count.
            for (int i = 0; i < this.GetMaxNoOfStirrers(); i++)
            {
                CCommand command = new CCommandScanStirrer();
                command.setIntParameter(0, i);

                if (!this.runCommand(command, ref str)) continue;

                if (!int.TryParse(str, out type)) continue;

                if (!this.CheckStirrer(i, type)) return false;
            }

            for (int i = 0; i < this.GetMaxNoOfRemoteBoxes(); i++)
            {
                CCommand command = new CCommandScanRemoteBox();
                command.setIntParameter(0, i);

                if (!this.runCommand(command, ref str)) continue;

                if (!int.TryParse(str, out type)) continue;

                if (!this.CheckRemoteBox(i, type)) return false;
            }

	        for (int i = 0; i < this.GetMaxNofMeasInputs(); ++i)
	        {
		        CCommand command = new CCommandScanMeasInput();
		        command.setIntParameter(0, i);

		        if (!this.runCommand(command, ref str)) continue;

		        if (!int.TryParse(str, out type)) continue;

		        if (!this.CheckMeasInput(i, type)) return false;
	        }

	        // True means every recognised child was created; slots that did not answer are not
	        // treated as errors.
	        return true;
        }

        public virtual void SetDeviceSerialNumber(string strDeviceSerialNumber)
        {
            m_strSerialNumber = strDeviceSerialNumber;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iTime"></param>
        public virtual void SetInitTime(int iTime)
        {
            this.m_iInitializationTime = iTime;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iTime"></param>
        /// <param name="iInitialWait"></param>
        /// <returns></returns>
        public int WaitForReady(int iTime, int iInitialWait = 0)
        {
            int iLoop = 0;
            // Polls in 100 ms steps. For iTime 1000, iLoopMax is 11, and the do-while checks
            // IsReady 12 times (iLoop 0 to 11). The real limit is therefore a little over iTime,
            // plus the time each status query takes.
            int iLoopMax = (iTime / 100) + 1;
            Stopwatch sw = Stopwatch.StartNew();
            // start is read before the initial sleep, so a returned time includes iInitialWait.
            long start = sw.ElapsedMilliseconds;

            Thread.Sleep(iInitialWait);

            do
            {
                // Returns the elapsed milliseconds on success; -1 after the last attempt signals a
                // timeout.
                if (this.IsReady()) return (int)(sw.ElapsedMilliseconds - start);
                Thread.Sleep(100);
            } while (iLoop++ < iLoopMax);

            return -1;
        }
    }
}
