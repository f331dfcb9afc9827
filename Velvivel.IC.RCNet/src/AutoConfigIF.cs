using System;
using System.IO.Ports;
using System.ComponentModel;
using Agilent.RapidControl.Types;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.USB;

namespace Velvivel.IC.RCNet {
    /// <summary>
    /// This interface allows RapidControl to query for devices for this driver, and reports the results to the
    /// driver via the SetAutoConfigInfo(). This allows RapidControl to autoconfigure the driver and devices
    /// based on user input.
    /// </summary>
    public class AutoConfigIF : IRCSilentAutoConfig {
        #region Private fields

        /// <summary>
        /// Filled from RapidControl's XML in SetAutoConfigInfo, or created empty by
        /// SetConnectionInfo when that runs first.
        /// </summary>
        private AutoConfigSettings myAutoConfigSettings;
        /// <summary>
        /// Created only in SetAutoConfigInfo. GetDeviceInformation uses it, so that call must come
        /// after a successful SetAutoConfigInfo.
        /// </summary>
        private USBCommunication usbCommunication;

        #endregion

        #region Silent configuration

        /// <summary>
        /// This method is called to initialize XML autoconfigure information. + In Silent mode, this would be
        /// all the information we need to run
        /// </summary>
        /// <param name="xmlAutoConfigInfo">
        /// XML data that defines autoconfiguration setting. Maps to
        /// AutoConfiguration.xml on the RapidControl side.
        /// </param>
        public void SetAutoConfigInfo(string xmlAutoConfigInfo) {
            Debug.Log(Debug.LogLevel.Debug, xmlAutoConfigInfo);

            // A parse failure is fatal to RapidControl, and the USB helper is then left uncreated.
            if (!SerializableHelper.SetXml<AutoConfigSettings>(out myAutoConfigSettings, xmlAutoConfigInfo)) {
                throw new RCFatalException(
                    "auto configuration settings are invalid. could not set the configuration settings");
            }

            // Each call replaces the previous helper, so discovery uses the one made by the latest
            // successful call.
            usbCommunication = new USBCommunication();
        }

        #endregion

        #region Implementation of IRCSilentAutoConfig

        public event DriverRequestEventHandler driverRequest = delegate {
                                                                   //NOTE DO NOT DELETE THE DELEGATE ON THE SAME LINE AS THE INSTANTIATION. 
                                                                   //THIS IS A PLACE HOLDER SO WE DON'T HAVE TO CHECK FOR NULL BEFORE CALLING THIS EVENT
                                                               };

        /// <summary>
        /// returns a list of all the available device Ids. and their XML configuration settings. The configuration
        /// settings can be modified to change the names of the devices, and deviceIds used within Rapidcontrol.
        /// </summary>
        /// <param name="deviceID">The collection of device ids</param>
        /// <param name="autoConfigSettings">The collection of autoconfiguration settings that would allow the
        /// driver to associate the deviceIDs to their xml autoconfig settings list. The index of the deviceIds is
        /// the same as the index to the autoConfigsettings. </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:DoNotTypeNamesOfParameters"),
         Localizable(false)]
        public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings) {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            try {
                List<AutoConfigSettings> autoConfigSettingsList = usbCommunication.GetAutoConfigSettings();

                // With no devices found, both outputs become empty arrays rather than null.
                if (autoConfigSettingsList.Count > 0) {
                    Debug.Log(
                        Debug.LogLevel.Debug, 
                        string.Format("autoConfigSettingsList.Count={0}", autoConfigSettingsList.Count));
                    // Both arrays share the list's length and indexing, so entry i in one belongs
                    // to entry i in the other.
                    deviceID = new string[autoConfigSettingsList.Count];
                    autoConfigSettings = new string[autoConfigSettingsList.Count];

                    for (int i = 0; i < autoConfigSettingsList.Count; ++i) {
                        // A null entry is skipped. Both slots at that index stay null, and later
                        // indices stay aligned.
                        if (autoConfigSettingsList[i] == null) {
                            Debug.LogError(
                                Debug.LogLevel.Debug, string.Format("autoConfigSettingsList[{0}] == null", i));
                            continue;
                        }

                        // A device without an ID aborts the whole scan, and no partial result is
                        // returned.
                        if (string.IsNullOrEmpty(autoConfigSettingsList[i].AutoConfigId)) {
                            Debug.LogError(
                                Debug.LogLevel.Debug, string.Format("autoConfigSettingsList[{0}].AutoConfigId == null", i));
                            throw new Exception("Detecting Velvivel Device failed.");
                        }

                        Debug.Log(
                            Debug.LogLevel.Info, 
                            string.Format(
                                "autoConfigSettingsList[{0}].AutoConfigId={1}", i, autoConfigSettingsList[i].AutoConfigId));
                        deviceID[i] = autoConfigSettingsList[i].AutoConfigId;
                        string cfgSettings;
                        // The whole settings object, ID included, is serialized to XML as that
                        // device's settings string.
                        SerializableHelper.GetXml(autoConfigSettingsList[i], out cfgSettings);
                        Debug.Log(Debug.LogLevel.Info, "cfgSettings=" + cfgSettings);

                        autoConfigSettings[i] = cfgSettings; //Writes the autoconfigsettings to the array of strings
                        //which was passed in by RapidControl

                        Debug.Log(Debug.LogLevel.Info, string.Format("deviceID[{0}]={1}", i, deviceID[i]));
                        Debug.Log(
                            Debug.LogLevel.Info, string.Format("autoConfigSettingsList[{0}]={1}", i, 
                                autoConfigSettingsList[i]));
                    }
                }
                else {
                    deviceID = new string[0];
                    autoConfigSettings = new string[0];
                }

                Debug.Log(
                    Debug.LogLevel.Debug, string.Format(
                        "deviceID.Length={0}, autoConfigSettings.Length={1}", deviceID.Length, autoConfigSettings.Length));
            }
            catch (Exception ex) {
                Debug.LogError(Debug.LogLevel.Debug, ex.Message);
                // Rethrowing with throw keeps the original stack trace for the caller after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Sets the connection information from RapidControl.
        /// </summary>
        /// <param name="connectionInfo">The connection information that the autoconfigUI or
        /// silent configuration mechanism obtained from RapidControl.</param>
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo) {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);

            // Lets this run before SetAutoConfigInfo. When it runs after, these fields overwrite
            // the ones loaded from XML.
            if (myAutoConfigSettings == null) {
                myAutoConfigSettings = new AutoConfigSettings();
            }

            // Field values are copied, so the stored settings keep no reference to connectionInfo
            // itself.
            myAutoConfigSettings.ConnectionInfo.Address = connectionInfo.Address;
            myAutoConfigSettings.ConnectionInfo.Details = connectionInfo.Details;
            myAutoConfigSettings.ConnectionInfo.SharedPort = connectionInfo.SharedPort;
            myAutoConfigSettings.ConnectionInfo.Type = connectionInfo.Type;
        }

        #endregion
    }
}
