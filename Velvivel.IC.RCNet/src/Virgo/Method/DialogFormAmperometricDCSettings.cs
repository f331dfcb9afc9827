using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.Method.Instruments.Modules;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Dialog form for setting up amperomtric DC mode.
    /// </summary>
    public partial class DialogFormAmperometricDCSettings : DialogFormBase
    {
        #region Private Fields

        /// <summary>
        /// The amperometric detector data object.
        /// </summary>
        private readonly AmperometricDetectorDataObject myAmperometricDetector;

        /// <summary>
        /// The DC settings copy before open the dialog form.
        /// </summary>
        private readonly DCSettings myOldDCSettings;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogFormAmperometricDCSettings"/> class.
        /// </summary>
        /// <param name="dataSource">Datasource to bind to.</param>
        public DialogFormAmperometricDCSettings(INotifyPropertyChanged dataSource)
        {
            myAmperometricDetector = dataSource as AmperometricDetectorDataObject;
            if (myAmperometricDetector != null)
            {
                // The snapshot is taken before the bindings are attached, because they write edits
                // straight into DCSettings. Cloning keeps the snapshot unaffected by those edits.
                myOldDCSettings = Misc.Clone<DCSettings>(myAmperometricDetector.DCSettings);
            }

            // The controls must exist before InitializeUserControl binds them.
            InitializeComponent();

            InitializeUserControl(dataSource);
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// User control initialization.
        /// </summary>
        /// <param name="dataSource">Datasource to bind.</param>
        private void InitializeUserControl(INotifyPropertyChanged dataSource)
        {
            Dictionary<string, int> buf = DCSettings.GetRangeSelection();
            SetSelectionBindingEx(comboBoxRange, "SelectedValue",
                                 myAmperometricDetector.DCSettings, "Range",
                                 buf);
            // F3 shows the potential in volts with three decimals, e.g. 0.5 as 0.500.
            SetNumberBinding(textBoxDCPotential, "Text", myAmperometricDetector.DCSettings, "Potential", "F3");
            SetBooleanBinding(checkBoxDamping, "Checked", myAmperometricDetector.DCSettings, "Damping");
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Bound edits are already in DCSettings, so Cancel (or Escape, since this is the
            // CancelButton) replaces it with a fresh copy of the snapshot. The snapshot itself
            // stays untouched. OK leaves the edits in place.
            myAmperometricDetector.DCSettings = Misc.Clone<DCSettings>(myOldDCSettings);
        }

        #endregion Private Methods
    }
}
