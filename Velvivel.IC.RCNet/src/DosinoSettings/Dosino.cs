/*
 * Shows the settings of a Dosino method object and binds them two-way to the combo boxes and text
 * boxes built in InitializeComponent. Setting MethodDosino or calling Initialize stores the object
 * and runs InitData, which rebuilds every binding. Each binding reports to OnBindingComplete,
 * which shows or clears errors in one shared ErrorProvider and, after a successful change, updates
 * the valve controls. The dosing-rate boxes use Format and Parse handlers so that the object's
 * MaxRate appears as "Maximum". ValidatePorts checks that the four tubing ports differ, and
 * ShowInvalidEntries marks all four port boxes when they do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    /// <summary>
    /// Control to show all dosino settings
    /// </summary>
    public partial class Dosino : UserControl
    {
        /// <summary>
        /// The bound method object; InitData, Update and ValidatePorts all read it, so it must be
        /// set before any of them runs.
        /// </summary>
        private Method.Instruments.MSBDevices.Dosino mEthodDosino;
        /// <summary>
        /// Used by every binding and by ShowInvalidEntries, so one instance holds the errors for
        /// all child controls.
        /// </summary>
        private readonly ErrorProvider mErrorProvider;

        public Method.Instruments.MSBDevices.Dosino MethodDosino
        {
            get { return mEthodDosino; }
            // Assigning null only stores null and leaves the existing bindings in place; a
            // non-null value rebuilds every binding through InitData.
            set
            {
                mEthodDosino = value;
                if (MethodDosino != null)
                {
                    InitData();
                }
            }
        }

        public Dosino()
        {
            InitializeComponent();

            // Created after InitializeComponent, with this control as its container.
            mErrorProvider = new ErrorProvider(this);
        }

        /// <summary>
        /// Works like the MethodDosino setter, except that a null argument is ignored and the
        /// previous object stays bound.
        /// </summary>
        public void Initialize(Method.Instruments.MSBDevices.Dosino dosinoMethod)
        {
            if (dosinoMethod != null)
            {
                mEthodDosino = dosinoMethod;
                InitData();
            }
        }

        /// <summary>
        /// Copies values from the given object into the already bound one through UpdateFromDosino,
        /// so the existing bindings keep pointing at the same object.
        /// </summary>
        public void Update(Method.Instruments.MSBDevices.Dosino dosinoMethod)
        {
            mEthodDosino.UpdateFromDosino(dosinoMethod);
        }

        /// <summary>
        /// Binds an editable combo box's Text to a float rate property. Its drop-down list comes
        /// from comboListData, shown by Key and valued by Value. Clearing DataBindings first lets
        /// InitData run again without adding duplicate bindings.
        /// </summary>
        private void SetSelectionBindingEx(ComboBox control, string controlProperty, Method.Instruments.MSBDevices.Dosino dataSource, string dataSourceProperty, object comboListData)
        {
            control.DataSource = new BindingSource(comboListData, null);
            control.DisplayMember = "Key";
            control.ValueMember = "Value";

            control.DataBindings.Clear();
            // The fourth argument turns formatting on, which is needed for the Format and Parse
            // handlers below to run.
            Binding binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
            { ControlUpdateMode = ControlUpdateMode.OnPropertyChanged };
            binding.BindingComplete += OnBindingComplete;
            binding.Format += DosingRateToDisplay;
            binding.Parse += DisplayToDosingRate;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Runs when a rate goes from the object to the control. Example: with MaxRate 10, a value
        /// of 10.0004 differs by less than 0.001 and shows "Maximum", while 5 shows 5.00 with two
        /// decimals. Values for non-string targets, or for a source that is not a Dosino, pass
        /// through unchanged.
        /// </summary>
        private static void DosingRateToDisplay(object sender, ConvertEventArgs e)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "desired type: {0} value: {1}", e.DesiredType.ToString(), e.Value.ToString());
            if (e.DesiredType == typeof(String))
            {
                Method.Instruments.MSBDevices.Dosino dosino = (sender as Binding)?.DataSource as Method.Instruments.MSBDevices.Dosino;
                if (dosino != null)
                {
                    e.Value = (Math.Abs((float)e.Value - dosino.MaxRate) < 0.001) ? "Maximum" : $"{(float)e.Value:F2}";
                }
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Runs when control text goes back to the object. Only the exact text "Maximum" is swapped
        /// for the object's MaxRate; any other text is left to the binding's normal conversion to
        /// float.
        /// </summary>
        private static void DisplayToDosingRate(object sender, ConvertEventArgs e)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "desired type: {0} value: {1}", e.DesiredType.ToString(), e.Value.ToString());
            if (e.DesiredType == typeof(float) && e.Value.ToString() == "Maximum")
            {
                Method.Instruments.MSBDevices.Dosino dosino = (sender as Binding)?.DataSource as Method.Instruments.MSBDevices.Dosino;
                if (dosino != null)
                {
                    e.Value = dosino.MaxRate;
                }
            }
            Debug.Log(1, "end");
        }

        private void InitData()
        {
            // The volume is formatted in the current culture. Both labels are hidden in the
            // designer.
            string cylinderVolume = mEthodDosino.Volume.ToString(CultureInfo.CurrentCulture);
            lblSerialNumber.Text = mEthodDosino.SerialNumber;
            lblCylinderVolume.Text = cylinderVolume;

            // TubingDosingPort1
            TubingParameters tubingParameters = mEthodDosino.TubingDosingPort1;
            // Each of the four tubing rows binds its port combo box to Port and its length text
            // box to Length with one decimal (F1), so 12.34 shows as 12.3.
            SetSelectionBinding<TubingPort>(comboBoxTubingPort1,
                "SelectedValue",
                tubingParameters,
                "Port");
            SetNumberBinding(textBoxTubingLength1, "Text", tubingParameters, "Length", "F1");

            // TubingDosingPort2
            tubingParameters = mEthodDosino.TubingDosingPort2;
            SetSelectionBinding<TubingPort>(comboBoxTubingPort2,
                "SelectedValue",
                tubingParameters,
                "Port");
            SetNumberBinding(textBoxTubingLength2, "Text", tubingParameters, "Length", "F1");

            // TubingFillPort
            tubingParameters = mEthodDosino.TubingFillPort;
            SetSelectionBinding<TubingPort>(comboBoxTubingPort3,
                "SelectedValue",
                tubingParameters,
                "Port");
            SetNumberBinding(textBoxTubingLength3, "Text", tubingParameters, "Length", "F1");

            // TubingSpecialPort
            tubingParameters = mEthodDosino.TubingSpecialPort;
            SetSelectionBinding<TubingPort>(comboBoxTubingPort4,
                "SelectedValue",
                tubingParameters,
                "Port");
            SetNumberBinding(textBoxTubingLength4, "Text", tubingParameters, "Length", "F1");

            // PrepDosingPort
            SetSelectionBinding<PrepDosingPort>(cboDosingPortForPrep,
                "SelectedValue",
                mEthodDosino,
                "PrepDosingPort");

            //PrepDosingRate
            Dictionary<string, float> maximumValue = new Dictionary<string, float> { { "Maximum", mEthodDosino.MaxRate } };
            // All four rate boxes share one list whose only entry, "Maximum", maps to MaxRate as
            // read at this moment, so InitData must run again to refresh it.
            SetSelectionBindingEx(comboBoxDosingRatePort1,
                "Text",
                mEthodDosino,
                "PrepDosingRateDosingPort1",
                maximumValue);
            SetSelectionBindingEx(comboBoxDosingRatePort2,
                "Text",
                mEthodDosino,
                "PrepDosingRateDosingPort2",
                maximumValue);
            SetSelectionBindingEx(comboBoxDosingRateFill,
                "Text",
                mEthodDosino,
                "PrepDosingRateFillPort",
                maximumValue);
            SetSelectionBindingEx(comboBoxDosingRateSpecial,
                "Text",
                mEthodDosino,
                "PrepDosingRateSpecialPort",
                maximumValue);

            // Valve
            SetSelectionBinding<CockMove>(cboValveDirection,
                "SelectedValue",
                mEthodDosino,
                "ValveRotatingDirection");
            // The not-over box uses the same TubingPort list as the tubing rows; SetValveControls
            // decides whether it is enabled.
            SetSelectionBinding<TubingPort>(cboValveNotOver,
                "SelectedValue",
                mEthodDosino,
                "ValveNotOverPort");
        }

        /// <summary>
        /// Event Handler to validate a bind
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event arguments</param>
        private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, "start");
            // Events without a control are only logged at start and end.
            if (e.Binding.Control != null)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogFormat(1, "BindingCompleteContext: {0}, BindingCompleteState: {1}, ErrorText : {2}, Exception: {3}, Binding.Control.Name: {4}", e.BindingCompleteContext, e.BindingCompleteState, e.ErrorText, e.Exception, e.Binding.Control.Name);
                switch (e.BindingCompleteState)
                {
                    case BindingCompleteState.Success:
                        // Clear removes the errors from every control, not only this binding's, so
                        // any successful update also removes the marks set by ShowInvalidEntries.
                        mErrorProvider.Clear();
                        SetGuiState(e);
                        break;
                    case BindingCompleteState.DataError:
                        // Shows the error text beside the control whose value could not be
                        // converted.
                        mErrorProvider.SetError(e.Binding.Control, e.ErrorText);
                        e.Cancel = true;
                        break;
                    case BindingCompleteState.Exception:
                        mErrorProvider.SetError(e.Binding.Control, e.Exception.Message);
                        // Cancels the user's edit and leaves the data in the previous state.
                        e.Cancel = true;
                        break;
                    default:
                        break;
                }
            }
            Velvivel.IC.RCNet.Helper.Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets a Selection binding of a given enum type
        /// </summary>
        /// <typeparam name="T">the enum type</typeparam>
        /// <param name="control">the displayed control (ComboBox)</param>
        /// <param name="controlProperty">the control Property</param>
        /// <param name="dataSource">The dataSource</param>
        /// <param name="dataSourceProperty">the dataSource property</param>
        private void SetSelectionBinding<T>(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
        {
            // The list comes from EnumCollection<T>.DataSource, shown by Name and valued by Value,
            // so SelectedValue carries the enum value to the property.
            control.DataSource = new BindingSource(EnumCollection<T>.DataSource, null);
            control.DisplayMember = "Name";
            control.ValueMember = "Value";

            control.DataBindings.Clear();
            Binding binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
            { ControlUpdateMode = ControlUpdateMode.OnPropertyChanged };
            binding.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Sets a Number binding
        /// </summary>
        /// <param name="control">the displayed control</param>
        /// <param name="controlProperty">the control Property</param>
        /// <param name="dataSource">The dataSource</param>
        /// <param name="dataSourceProperty">the dataSource property</param>
        /// <param name="format">format of the displayed number</param>
        private void SetNumberBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format)
        {
            control.DataBindings.Clear();
            // FormatString only takes effect because FormattingEnabled is set to true as well.
            Binding binding = new Binding(controlProperty, dataSource, dataSourceProperty)
            {
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
                DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                FormatString = format,
                FormattingEnabled = true
            };
            binding.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Only combo boxes get through the cast; for any other control cbo is null and nothing
        /// changes.
        /// </summary>
        private void SetGuiState(BindingCompleteEventArgs e)
        {
            Debug.Log(1, "start");
            ComboBox cbo = e.Binding?.Control as ComboBox;
            this.SetValveControls(cbo);
            Debug.Log(1, "end");
        }

        private void SetValveControls(ComboBox cbo)
        {
            if (cbo != null && cbo == cboValveDirection)
            {
                // The not-over box is enabled only for ONNONEIGHBOURPOS and disabled for every
                // other direction. The cast assumes SelectedValue holds a CockMove.
                cboValveNotOver.Enabled = (CockMove)cbo.SelectedValue == CockMove.ONNONEIGHBOURPOS;
            }
        }

        /// <summary>
        /// Validate if a port is only assigned once
        /// </summary>
        /// <returns>true if all ports are only assigned once</returns>
        internal bool ValidatePorts()
        {
            Debug.Log(1, "start");
            // Ports are taken in the order dosing 1, dosing 2, fill, special; ValveNotOverPort is
            // not part of the check.
            List<TubingPort> ports = new List<TubingPort>
            {
                mEthodDosino.TubingDosingPort1.Port,
                mEthodDosino.TubingDosingPort2.Port,
                mEthodDosino.TubingFillPort.Port,
                mEthodDosino.TubingSpecialPort.Port
            };
            // Duplicates shrink the distinct count. Example: ports A, B, A, C give 3 distinct out
            // of 4 entries, so the result is false.
            bool result = ports.Distinct().Count().Equals(ports.Count);
            Debug.LogFormat(1, "result: {0}", result);
            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Public check; its result is the same as ValidatePorts.
        /// </summary>
        public bool IsValid()
        {
            return ValidatePorts();
        }

        /// <summary>
        /// Marks all four port boxes, whichever of them actually collide. The next successful
        /// binding clears these marks through Clear in OnBindingComplete.
        /// </summary>
        internal void ShowInvalidEntries()
        {
            mErrorProvider.SetError(comboBoxTubingPort1, "A port can only be assigned once");
            mErrorProvider.SetError(comboBoxTubingPort2, "A port can only be assigned once");
            mErrorProvider.SetError(comboBoxTubingPort3, "A port can only be assigned once");
            mErrorProvider.SetError(comboBoxTubingPort4, "A port can only be assigned once");
        }
    }
}
