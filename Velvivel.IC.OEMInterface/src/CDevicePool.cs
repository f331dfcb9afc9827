using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    ///     Represents the data of pooled devices and handles the communication between them.
    /// </summary>
    internal sealed class CDevicePool
    {
        /// <summary>
        ///     The list of devices contained in the device pool
        /// </summary>
        private readonly List<CDevice> m_DeviceList = new List<CDevice>();

        /// <summary>
        ///     Add the given device to the device pool.
        /// </summary>
        /// <param name="device">The new device that should be added.</param>
        public void AddDeviceToPool(CDevice device)
        {
            // No duplicate check is made, so calling this twice with the same device puts it in
            // the pool twice.
            m_DeviceList.Add(device);
        }

        /// <summary>
        ///     Check for an available conductivity module of a Titration System.
        /// </summary>
        /// <returns>
        ///     true if a conductivity module of a Titration System is connectd, false otherwise.
        /// </returns>
        public bool CheckAndAddCondModule()
        {
            // check whether the Titration System is connected
            if (CDevice.IsResponsive(PID.PID_856_Conductivity_Module) == false)
            {
                return false;
            }

            // CreateProcessException comes from a device constructor that could not read back its
            // serial number. It is turned into a false result so that scanning continues.
            try
            {
                // The string passed here is the device type, not a serial number; the constructor
                // reads the serial number itself.
                var device = new CDeviceCondModule(this, "856");
                AddDeviceToPool(device);
                return true;
            }
            catch (CreateProcessException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Check for an available Dosing Interface.
        /// </summary>
        /// <returns>
        ///     true if a Dosing Interface is connectd, false otherwise.
        /// </returns>
        public bool CheckAndAddDosingInterface()
        {
            // check whether the Dosing Interface is connected
            if (CDevice.IsResponsive(PID.PID_846_Dosing_Interface) == false)
            {
                return false;
            }

            // The same pattern as the conductivity module: a failed serial-number read gives false
            // instead of an exception.
            try
            {
                var device = new CDeviceDosingInterface(this, "846");
                AddDeviceToPool(device);
                return true;
            }
            catch (CreateProcessException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Check for an available pH module of a Titration System.
        /// </summary>
        /// <returns>
        ///     true if a pH Module of a Titration System is connected, false otherwise.
        /// </returns>
        public bool CheckAndAddPhModule()
        {
            // check whether the Titration System is connected
            if (CDevice.IsResponsive(PID.PID_867_pH_Module) == false)
            {
                return false;
            }

            // The same pattern as the other modules: a constructor failure gives false and nothing
            // is added to the pool.
            try
            {
                var device = new CDevicePhModule(this, "867");
                AddDeviceToPool(device);
                return true;
            }
            catch (CreateProcessException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Check for an available sample changer.
        /// </summary>
        /// <param name="iProductID">The product ID of the sample changer to check.</param>
        /// <returns>true if a sample changer is available, false otherwise.</returns>
        public bool CheckAndAddSampleChanger(PID iProductID)
        {
            // check whether the device is connected
            if (CDevice.IsResponsive(iProductID) == false)
            {
                return false;
            }

            // Stays null if the product ID matches none of the cases below.
            CDevice device = null;

            try
            {
                // The 858 changer gets its own subclass, which adds the extra pump and inject
                // functions. The 814 and 815 share the base class.
                switch (iProductID)
                {
                        // Setup of the Titration System "814":  Sample Changer "814" is RootDevice, CondModule "856" is SubDevice
                    case PID.PID_814_Sample_Changer:
                        device = new CDeviceSampleChanger(this, "814", (int) iProductID);
                        break;
                        // Single Sample Changer "815"
                    case PID.PID_815_Sample_Changer:
                        device = new CDeviceSampleChanger(this, "815", (int) iProductID);
                        break;
                        // Setup of the Titration System "858": Sample Changer "858" is the RootDevice, Sample Processor is an RemoteBox
                        // devices are independent elements inside a Titration System
                    case PID.PID_858_Sample_Changer:
                        device = new CDeviceSampleChanger858(this, "858", (int) iProductID);
                        break;
                }

                // Only reached when construction did not throw, so a device whose serial number
                // could not be read never enters the pool.
                AddDeviceToPool(device);
                return true;
            }
            catch (CreateProcessException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Delete all devices and free the used memory.
        /// </summary>
        public void deleteDevicePool()
        {
            // Sub devices are disposed before the root devices, because they share the root's USB object.
            foreach (var device in m_DeviceList)
                if (!device.isRootDevice())
                    device.dispose();
            foreach (var device in m_DeviceList)
                if (device.isRootDevice())
                    device.dispose();

            // TrimExcess after Clear releases the backing array of the list, not just its entries.
            m_DeviceList.Clear();
            m_DeviceList.TrimExcess();
        }

        /// <summary>
        ///     disconnect the device with the given index
        /// </summary>
        /// <param name="iDevice">the index of the device which should be disconnected</param>
        /// <returns>define the operation state</returns>
        public ReturnState DisconnectDevice(int iDevice)
        {
            // any device available
            if (m_DeviceList.Count <= iDevice || iDevice < 0)
                return ReturnState.NotValidDeviceAddress;

            // The index was range-checked above, so this does not return null here.
            var devToDisconnect = GetDevice(iDevice);

            // not possible to delete individual sub device
            if (devToDisconnect.isRootDevice())
            {
                // close connections
                var devices = devToDisconnect.getSubDeviceList();
                // Sub devices are taken from the end of the list so that RemoveAt never shifts the
                // remaining entries. Each one is disposed before it is looked up in the pool.
                while (devices.Count > 0)
                {
                    var device = devices[devices.Count - 1];
                    device.dispose();

                    // If a sub device is missing from the pool, the loop stops at once with
                    // CommError. The sub devices still in the list and the root device are then
                    // left undisposed.
                    if (m_DeviceList.Count > 0 && m_DeviceList.Contains(device))
                    {
                        devices.RemoveAt(devices.Count - 1);
                        m_DeviceList.Remove(device);
                    }
                    else
                    {
                        return ReturnState.CommError;
                    }
                }
                // The root is disposed only after all of its sub devices, because they share its
                // USB object.
                devToDisconnect.dispose();
            }
            else
            {
                // A sub device can only leave the pool together with its root.
                return ReturnState.NvAction;
            }

            // remove device
            if (m_DeviceList.Count <= 0 || false == m_DeviceList.Contains(devToDisconnect))
                return ReturnState.CommError;

            m_DeviceList.Remove(devToDisconnect);

            return ReturnState.Ok;
        }

        /// <summary>
        ///     Release all resources used by the CDevicePool object.
        /// </summary>
        public void Dispose()
        {
            deleteDevicePool();
        }

        /// <summary>
        ///     Retrieves the device with the given index from the device pool
        /// </summary>
        /// <param name="iDevice">the index of the device in the pool</param>
        /// <returns>the device with the given index</returns>
        public CDevice GetDevice(int iDevice)
        {
            // An out-of-range index gives null instead of throwing, so callers must check the
            // result.
            if (iDevice >= 0 && iDevice < GetSizeOfDevicePool())
            {
                return m_DeviceList[iDevice];
            }
            return null;
        }

        /// <summary>
        ///     Get the number of pooled devices in the device pool.
        /// </summary>
        /// <returns>The number of devices in the device pool.</returns>
        public int GetSizeOfDevicePool()
        {
            return m_DeviceList.Count;
        }

        /// <summary>
        ///     initialize all devices known by the process USB driver
        /// </summary>
        /// <returns>true, if the one of devices could be read out, false otherwise</returns>
        public bool InitDevicePool()
        {
            // reinit all elements
            deleteDevicePool();

            // check for 814
            for (var i = 1; (i <= CUsb.GetAmountOfConnectedDevices((int) PID.PID_814_Sample_Changer)); i++)
            {
                // The loop count only sets how many attempts are made. Each attempt reads one
                // device of this product ID, and a failed attempt is skipped silently.
                CheckAndAddSampleChanger(PID.PID_814_Sample_Changer);
            }

            // check for 815
            for (var i = 1; (i <= CUsb.GetAmountOfConnectedDevices((int) PID.PID_815_Sample_Changer)); i++)
            {
                CheckAndAddSampleChanger(PID.PID_815_Sample_Changer);
            }

            // check for 858
            for (var i = 1; (i <= CUsb.GetAmountOfConnectedDevices((int) PID.PID_858_Sample_Changer)); i++)
            {
                CheckAndAddSampleChanger(PID.PID_858_Sample_Changer);
            }

            // initialize the devices
            foreach (var device in m_DeviceList)
            {
                var dev = device;
                // Zero marks "not yet ready". The wait loop below records the time only while the
                // value is still 0.
                dev.SetInitTime(0);
                // The first device whose Init fails stops the whole pool initialisation. Devices
                // after it are never initialised.
                if (dev.Init() == false)
                {
                    return false;
                }
            }

            // With 100 ms per pass and up to 1002 passes, this wait is capped at roughly 100 s, on
            // top of the fixed 3 s sleep.
            const uint uiMaxRetries = 1000 + 1;
            uint uiRetries = 0;

            // Stopwatch for measuring the time until all devices are initialized
            var stopwatch = Stopwatch.StartNew();

            // This is taken immediately after StartNew, so it is about 0. Recorded init times are
            // therefore measured from this point and include the 3 s sleep.
            var elapsedTime = stopwatch.ElapsedMilliseconds;
            // wait for 3 secs
            Thread.Sleep(3000);

            // wait for every device to be initialized
            bool bAllDevicesInited;
            // The loop ends when every device reports ready in the same pass, or when the retry
            // budget runs out. Running out is not treated as an error here; the root check below
            // catches devices that are still not ready.
            do
            {
                // Initialisation
                bAllDevicesInited = true;
                foreach (var device in m_DeviceList)
                {
                    var currentDevice = device;

                    if (currentDevice.IsReady())
                    {
                        var iTime = currentDevice.GetInitTime();
                        if (iTime == 0)
                        {
                            // The time is recorded only the first time a device is seen ready, so
                            // later passes do not overwrite it.
                            currentDevice.SetInitTime((int) (stopwatch.ElapsedMilliseconds - elapsedTime));
                        }
                    }
                    else
                    {
                        bAllDevicesInited = false;
                    } // else
                } // foreach

                // Wait for state change
                Thread.Sleep(100);
            } while ((bAllDevicesInited == false) && (uiRetries++ < uiMaxRetries));

            // send scan on root device
            var iDevicePoolSize = m_DeviceList.Count;
            // The pool size is read once, before Scan runs, so the loop visits only the devices
            // present at that moment. Scan may add sub devices to the pool, and those are not
            // visited.
            for (var i = 0; i < iDevicePoolSize; i++)
            {
                var device = m_DeviceList[i];
                if (device.isRootDevice())
                {
                    // Each root device gets an extra 20 × 400 ms = 8 s to become ready before the
                    // pool gives up.
                    var retry = 20;
                    var isReady = device.IsReady();
                    while (false == isReady && retry > 0)
                    {
                        // wait for 400 ms and check for device ready again
                        Thread.Sleep(400);
                        isReady = device.IsReady();
                        --retry;
                    }

                    if (isReady)
                    {
                        // One failed scan makes the whole initialisation return false, even if
                        // other roots succeeded.
                        if (!device.Scan())
                            return false;
                    }
                    else
                        return false;
                }
            }

            return true;
        }
    }
}
