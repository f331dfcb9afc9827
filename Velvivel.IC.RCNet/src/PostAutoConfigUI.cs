/*
 * Shows auto-configuration entries in two list boxes, one for discovered instruments and one for
 * selected ones, and passes them between the host and the user as XML strings. The host calls
 * SetDeviceInformation to deserialize each string into an AutoConfigSettings and place it in a
 * list according to its Selected flag. The user then moves entries with the buttons or by
 * double-clicking, and each move flips Selected. The host calls GetDeviceInformation to serialize
 * the selected list back, grouped by a fixed sequence of five ids. Button enabled states follow
 * list counts and current selections, and failures in both host calls are rethrown as
 * RCFatalException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.RapidControl.UI.AutoConfigInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// This User Control is the User Interface for the Post Auto Config Discovery of Instruments.
    /// </summary>
    public partial class PostAutoConfigUI : UserControl, IRCUIPostAutoConfig
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PostAutoConfigUI class.
        /// </summary>
        public PostAutoConfigUI()
        {
            Debug.Log(1, String.Empty);
            // Visual styles are turned on before InitializeComponent creates the controls, so that
            // the controls are drawn with them.
            Application.EnableVisualStyles();
            this.InitializeComponent();
        }

        #endregion

        #region IRCUIPostAutoConfig Members

        /// <summary>
        /// Retrieve Pre-Configurator Results.
        /// </summary>
        /// <param name="deviceID">Device ID is the ID representing an Auto Config Plugin ID.</param>
        /// <param name="autoConfigSettings">Auto Config Settings holds the Configuration of selected instruments.</param>
        public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings)
        {
            Debug.Log(1, String.Empty);
            try
            {
                // Next free slot in both output arrays. It is shared by all five passes below, so
                // each pass appends after the entries written by the passes before it.
                int index = 0;
                // Both arrays are sized to the whole selected list. Only entries whose
                // AutoConfigId matches one of the five ids below are written into them.
                deviceID = new string[this.listBoxSelectedInstruments.Items.Count];
                autoConfigSettings = new string[this.listBoxSelectedInstruments.Items.Count];
                
                // One pass per id, in a fixed order. The output is grouped by id, and list order
                // is kept within each group. For example, a selected list X (second id), Y (first
                // id), Z (second id) yields Y at index 0, X at 1 and Z at 2.
                foreach (AutoConfigSettings item in this.listBoxSelectedInstruments.Items)
                {
                    if (item.AutoConfigId == "{0456BB76-84CE-4C24-A33A-A8CE99F9595F}")
                    {
                        deviceID[index] = item.AutoConfigId;
                        // GetXml catches its own serialization errors. It shows a message, writes
                        // an empty string into the slot and returns false, and the result is not
                        // checked here, so the slot is filled either way.
                        SerializableHelper.GetXml<AutoConfigSettings>(item, out autoConfigSettings[index]);
                        Debug.Log(3, String.Format("deviceID[{0}]={1}", index, deviceID[index]));
                        Debug.Log(3, String.Format("autoConfigSettings[{0}]={1}", index, autoConfigSettings[index]));
                        ++index;
                    }
                }
                foreach (AutoConfigSettings item in this.listBoxSelectedInstruments.Items)
                {
                    if (item.AutoConfigId == "{27C61BC6-86DC-4800-A796-E0DD5B603F7B}")
                    {
                        deviceID[index] = item.AutoConfigId;
                        SerializableHelper.GetXml<AutoConfigSettings>(item, out autoConfigSettings[index]);
                        Debug.Log(3, String.Format("deviceID[{0}]={1}", index, deviceID[index]));
                        Debug.Log(3, String.Format("autoConfigSettings[{0}]={1}", index, autoConfigSettings[index]));
                        ++index;
                    }
                }
                foreach (AutoConfigSettings item in this.listBoxSelectedInstruments.Items)
                {
                    if (item.AutoConfigId == "{2DABD1D5-BFE6-4227-81A9-27802547EE3E}")
                    {
                        deviceID[index] = item.AutoConfigId;
                        SerializableHelper.GetXml<AutoConfigSettings>(item, out autoConfigSettings[index]);
                        Debug.Log(3, String.Format("deviceID[{0}]={1}", index, deviceID[index]));
                        Debug.Log(3, String.Format("autoConfigSettings[{0}]={1}", index, autoConfigSettings[index]));
                        ++index;
                    }
                }
                foreach (AutoConfigSettings item in this.listBoxSelectedInstruments.Items)
                {
                    if (item.AutoConfigId == "{1FB9AF1F-1689-4C13-9C86-86CD486E59AB}")
                    {
                        deviceID[index] = item.AutoConfigId;
                        SerializableHelper.GetXml<AutoConfigSettings>(item, out autoConfigSettings[index]);
                        Debug.Log(3, String.Format("deviceID[{0}]={1}", index, deviceID[index]));
                        Debug.Log(3, String.Format("autoConfigSettings[{0}]={1}", index, autoConfigSettings[index]));
                        ++index;
                    }
                }
                foreach (AutoConfigSettings item in this.listBoxSelectedInstruments.Items)
                {
                    if (item.AutoConfigId == "{7FF04027-0A02-428A-90F9-945FCCC460E5}")
                    {
                        deviceID[index] = item.AutoConfigId;
                        SerializableHelper.GetXml<AutoConfigSettings>(item, out autoConfigSettings[index]);
                        Debug.Log(3, String.Format("deviceID[{0}]={1}", index, deviceID[index]));
                        Debug.Log(3, String.Format("autoConfigSettings[{0}]={1}", index, autoConfigSettings[index]));
                        ++index;
                    }
                }

                // setup empty array if none present.
                if (deviceID.Length == 0)
                {
                    // With nothing selected, one-element arrays holding String.Empty are returned
                    // instead of zero-length arrays, and the log line below then reports lengths
                    // of 1.
                    deviceID = new string[] {String.Empty};
                    autoConfigSettings = new string[] {String.Empty};
                }

                Debug.Log(1, String.Format("deviceID.Length={0}, autoConfigSettings.Length={1}", deviceID.Length, autoConfigSettings.Length));
            }
            catch (Exception exc)
            {
                // Every failure in the passes, such as an item that is not an AutoConfigSettings
                // breaking the foreach cast, reaches the host wrapped as RCFatalException.
                throw new RCFatalException(exc);
            }
        }

        /// <summary>
        /// Set Pre-Configurator Results.
        /// </summary>
        /// <param name="deviceID">Device ID is the ID representing an Auto Config Plugin ID.</param>
        /// <param name="autoConfigSettings">Auto Config Settings holds the Configuration of selected instruments.</param>
        public void SetDeviceInformation(string[] deviceID, string[] autoConfigSettings)
        {
            // deviceID and autoConfigSettings are dereferenced here, before the try block, so a
            // null argument is not wrapped in RCFatalException.
            Debug.Log(1, String.Format("deviceID.Length={0}, autoConfigSettings.Length={1}", deviceID.Length, autoConfigSettings.Length));
            try
            {
                // Both lists are emptied first, which also drops the text entry the designer
                // places in the discovered list, so each call rebuilds the lists only from its
                // arguments.
                this.listBoxDiscoveredInstruments.Items.Clear();
                this.listBoxSelectedInstruments.Items.Clear();
                // Only deviceID.Length drives the loop, and its values are not read.
                // autoConfigSettings must have at least as many entries, or the index fails and is
                // rethrown as RCFatalException.
                for (int i = 0; i < deviceID.Length; i++)
                {
                    AutoConfigSettings aCS;
                    // When deserialization fails, SetXml shows a message and leaves aCS null. The
                    // Selected read then throws, and that error is also rethrown as
                    // RCFatalException.
                    SerializableHelper.SetXml<AutoConfigSettings>(out aCS, autoConfigSettings[i]);
                    if (aCS.Selected)
                    {
                        this.listBoxSelectedInstruments.Items.Add(aCS);
                    }
                    else
                    {
                        this.listBoxDiscoveredInstruments.Items.Add(aCS);
                    }
                }
                // The button states are recomputed from the new list counts. Select and Deselect
                // stay as they were until a list selection changes.
                this.buttonClear.Enabled = (listBoxSelectedInstruments.Items.Count > 0);
                this.buttonSelectAll.Enabled = (listBoxDiscoveredInstruments.Items.Count > 0);
            }
            catch (Exception exc)
            {
                throw new RCFatalException(exc);
            }
        }

        /// <summary>
        /// Show an Auto Config Plugin Help.
        /// </summary>
        public void ShowHelp()
        {
            MessageBox.Show("Show help for this interface here.");
            Debug.Log(1, String.Empty);
        }

        #endregion

        #region Event Methods

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            Debug.Log(1, String.Empty);
            this.SelectItem();
        }

        private void buttonDeselect_Click(object sender, EventArgs e)
        {
            Debug.Log(1, String.Empty);
            this.DeselectItem();
        }

        private void listBoxDiscoveredInstruments_SelectedIndexChanged(object sender, EventArgs e)
        {
            Debug.Log(1, String.Empty);
            // Select is enabled only while an entry in the discovered list is highlighted.
            // Deselect is handled the same way in the handler below.
            this.buttonSelect.Enabled = (this.listBoxDiscoveredInstruments.SelectedItems.Count > 0);
        }

        private void listBoxSelectedInstruments_SelectedIndexChanged(object sender, EventArgs e)
        {
            Debug.Log(1, String.Empty);
            this.buttonDeselect.Enabled = (this.listBoxSelectedInstruments.SelectedItems.Count > 0);
        }

        private void listBoxDiscoveredInstruments_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Debug.Log(1, String.Empty);
            this.SelectItem();
        }

        private void SelectItem()
        {
            Debug.Log(1, String.Empty);
            // SelectedItem is null when nothing is highlighted, such as a double-click on empty
            // space, and the method then does nothing.
            AutoConfigSettings autoConfigSettings = (AutoConfigSettings) this.listBoxDiscoveredInstruments.SelectedItem;
            if (autoConfigSettings != null)
            {
                // The same object moves between the lists, so setting Selected afterwards changes
                // the instance that GetDeviceInformation later serializes.
                this.listBoxSelectedInstruments.Items.Add(autoConfigSettings);
                this.listBoxDiscoveredInstruments.Items.Remove(autoConfigSettings);

                autoConfigSettings.Selected = true;
                // Select All is disabled once the discovered list is empty, and Clear is enabled
                // once the selected list has an entry.
                this.buttonClear.Enabled = (listBoxSelectedInstruments.Items.Count > 0);
                this.buttonSelectAll.Enabled = (listBoxDiscoveredInstruments.Items.Count > 0);
            }
        }

        private void DeselectItem()
        {
            Debug.Log(1, String.Empty);
            AutoConfigSettings autoConfigSettings = (AutoConfigSettings) this.listBoxSelectedInstruments.SelectedItem;
            if (autoConfigSettings != null)
            {
                // Mirrors SelectItem. The entry goes back to the discovered list with Selected set
                // to false, and both count-based buttons are refreshed.
                this.listBoxDiscoveredInstruments.Items.Add(autoConfigSettings);
                this.listBoxSelectedInstruments.Items.Remove(autoConfigSettings);

                autoConfigSettings.Selected = false;
                this.buttonClear.Enabled = (listBoxSelectedInstruments.Items.Count > 0);
                this.buttonSelectAll.Enabled = (listBoxDiscoveredInstruments.Items.Count > 0);
            }
        }

        private void listBoxSelectedInstruments_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Debug.Log(1, String.Empty);
            this.DeselectItem();
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            // Always takes the entry at index 0, because each Remove shifts the remaining entries
            // down. The loop ends when the discovered list is empty.
            while (this.listBoxDiscoveredInstruments.Items.Count > 0)
            {
                AutoConfigSettings autoConfigSettings = this.listBoxDiscoveredInstruments.Items[0] as AutoConfigSettings;
                if (autoConfigSettings != null)
                {
                    this.listBoxSelectedInstruments.Items.Add(autoConfigSettings);
                    this.listBoxDiscoveredInstruments.Items.Remove(autoConfigSettings);

                    autoConfigSettings.Selected = true;
                }
            }
            this.buttonClear.Enabled = (listBoxSelectedInstruments.Items.Count > 0);
            this.buttonSelectAll.Enabled = (listBoxDiscoveredInstruments.Items.Count > 0);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Drains the selected list from the front into the discovered list, as Select All does
            // in the other direction, and then refreshes both count-based buttons.
            while (this.listBoxSelectedInstruments.Items.Count > 0)
            {
                AutoConfigSettings autoConfigSettings = this.listBoxSelectedInstruments.Items[0] as AutoConfigSettings;
                if (autoConfigSettings != null)
                {
                    this.listBoxSelectedInstruments.Items.Remove(autoConfigSettings);
                    this.listBoxDiscoveredInstruments.Items.Add(autoConfigSettings);

                    autoConfigSettings.Selected = true;
                }
            }
            this.buttonClear.Enabled = (listBoxSelectedInstruments.Items.Count > 0);
            this.buttonSelectAll.Enabled = (listBoxDiscoveredInstruments.Items.Count > 0);
        }
        #endregion
    }
}
