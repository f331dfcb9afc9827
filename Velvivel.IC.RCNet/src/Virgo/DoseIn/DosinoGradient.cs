/*
 * Edits a dose-in gradient time table for a dosing device in a modal dialog. It shows a grid of
 * time, ratio and curve rows, a chart of the ratio over time, and fields for flow, computed total
 * volume, tandem dosing and a comment. On load, the time table data is created or taken over
 * depending on the edit mode and bound to the text boxes. Its rows are copied into a sortable list
 * that feeds the grid. Resets, deletions and item changes in that list rebuild the chart points
 * and the total volume, and a changed Time re-sorts the grid. Closing with OK is refused while any
 * step is invalid; after an OK close, the rows are written back into the time table and the
 * comment is stored.
 */
namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using JetBrains.Annotations;
    using Velvivel.IC.Method;
    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Virgo.Gradient;
    using Velvivel.IC.RCNet.Virgo.Method;
    using DoseInCurve = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.Curve;
    using HelpProvider = Velvivel.IC.RCNet.HelpProvider;

    /// <summary>
    /// After an OK close, DosinoGradientTimeTableData and Comment hold the edited values. In New
    /// mode the data object is one created on load, not the one passed to the constructor.
    /// </summary>
    public class DosinoGradient : DialogFormBase
    {
        /// <summary>
        /// Shows binding errors for every bound control except the total volume box; a success on
        /// any of those controls clears all of its marks.
        /// </summary>
        private readonly ErrorProvider errorProvider;
        /// <summary>
        /// Kept apart so the read-only total volume box clears its own error without wiping the
        /// marks on the other fields.
        /// </summary>
        private readonly ErrorProvider totalVolumeErrorProvider;
        /// <summary>
        /// Chart data source, refilled in place by UpdateChartBoundFlowList, so the chart keeps one
        /// bound list for the dialog's lifetime.
        /// </summary>
        private readonly BindingList<Ratio> ratioList = new BindingList<Ratio>();
        /// <summary>
        /// Grid data source built from the time table rows. It holds the same GradientStep objects,
        /// so a cell edit changes the table's step at once, while added, deleted or reordered rows
        /// reach the table only on an OK close.
        /// </summary>
        private SortableBindingList<GradientStep> sortableBindingList;

        private IContainer components;
        private GroupBox groupBoxComment;
        private TextBox textBoxComment;
        private Button buttonOK;
        private Button buttonCancel;
        private DataGridView dataGridViewDosinoGradientTimeTable;
        private Chart chartMixingRatio;
        private TableLayoutPanel tableLayoutPanelChart;
        private GroupBox groupBoxTotalVolume;
        private Label labelFlowUnit;
        private Label labelFlow;
        private Label labelTotalVolumeUnit;
        private Label labelTotalVolume;
        private TextBox textBoxTotalVolume;
        private TextBox textBoxFlow;
        private GroupBox groupBoxTandemDosing;
        private TextBox textBoxTandemFillingRate;
        private Label labelTandemFillingRateUnit;
        private Label labelTandemFillingRate;
        private Label labelTandemDosingDevice;
        private ComboBox comboBoxTandemDosingDevice;
        private CheckBox checkBoxTandemActive;

        /// <summary>
        /// SerialNumber comes from the gradient dosino of the passed data and selects the device
        /// group in GetDosinos. The culture's decimal separator is captured here for
        /// TextBoxOnKeyPress. Data binding waits for the Load event.
        /// </summary>
        public DosinoGradient(
            List<Dosino> dosinoList,
            DosinoGradientTimeTableData dosinoGradientTimeTableData,
            string comment,
            double maxTime,
            EditMode editMode)
        {
            this.MaxTime = maxTime;
            this.EditMode = editMode;
            this.SerialNumber = dosinoGradientTimeTableData?.GradientDosino?.SerialNumber;
            this.DosinoGradientTimeTableData = dosinoGradientTimeTableData;
            this.Comment = comment;
            var nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            this.DecimalSeparator = nfi.NumberDecimalSeparator;
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
            this.DosinoList = dosinoList;
            this.Load += this.FormLoadHandler;
            this.FormClosed += this.FormClosedHandler;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            // Cancel skips validation, so the dialog can be closed while a field holds text that
            // does not parse.
            this.buttonCancel.CausesValidation = false;

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.FormBorderStyle = FormBorderStyle.Sizable;

            this.errorProvider = new ErrorProvider(this);
            this.totalVolumeErrorProvider = new ErrorProvider(this);
        }

        public string Comment { get; set; }

        public DosinoGradientTimeTableData DosinoGradientTimeTableData { get; set; }

        public EditMode EditMode { get; set; }

        public string InstrumentName { get; set; }

        public Instruments InstrumentsConfiguration { get; set; }

        public string SerialNumber { get; set; }

        public double MaxTime { get; set; }

        public Velvivel.IC.Method.InstrumentConfiguration.SystemConfiguration SystemConfiguration { get; set; }

        /// <summary>
        /// The step list the total volume is computed from. It is set to the time table in Edit
        /// mode and afterwards to whichever list last raised ListChanged. In New mode it stays null
        /// until then, which makes DosinoData_PropertyChanged skip flow changes.
        /// </summary>
        private BindingList<GradientStep> BindingList { get; set; }

        private string DecimalSeparator { get; }

        private List<Dosino> DosinoList { get; }

        /// <summary>
        /// Fills the combo box from the dictionary, showing each key and using its value as
        /// SelectedValue, then binds controlProperty two-way to dataSourceProperty. Old bindings
        /// are cleared first, because WinForms rejects two bindings to the same control property.
        /// </summary>
        protected void SetSelectionBindingDosino(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, string> comboListData)
        {
            control.DataSource = new BindingSource(comboListData, null);
            control.DisplayMember = "Key";
            control.ValueMember = "Value";
            control.DataBindings.Clear();
            var binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged) { ControlUpdateMode = ControlUpdateMode.OnPropertyChanged };
            binding.BindingComplete += this.OnBindingComplete;
            control.DataBindings.Add(binding);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the ratio timeStep minutes after startStep. Only a Linear end step is computed,
        /// as RatioConvex with kValue 1, which is a straight line; every other curve value yields
        /// 0.
        /// </summary>
        private static double CalculateRatioCurve(double timeStep, GradientStep startStep, GradientStep endStep)
        {
            if (endStep.Curve == DoseInCurve.Linear)
            {
                return RatioConvex(timeStep, 1f, startStep, endStep);
            }

            return 0;
        }

        /// <summary>
        /// Blends an exponential ease-out and a straight line between the two step ratios by
        /// kValue, from 0 (fully exponential) to 1 (fully linear). Example with kValue 1: start 20
        /// % at 2 min, end 60 % at 6 min, timeStep 1. That gives t = 3 and fraction (3-2)/(6-2) =
        /// 0.25, so 20 + 40 * 0.25 = 30 %. Equal start and end times would divide by zero, but
        /// UpdateChartBoundFlowList only reaches here when the times differ.
        /// </summary>
        private static double RatioConvex(double timeStep, float kValue, GradientStep startStep, GradientStep endStep)
        {
            var minimumRatio = startStep.Ratio;
            var maximumRatio = endStep.Ratio;
            var t0 = startStep.Time;
            var t = t0 + timeStep;
            var t1 = endStep.Time;
            var startTerm = minimumRatio;
            // The exponential term is an ease-out scaled by 2^10/(2^10-1), so it reaches the
            // full span exactly at the end time: (1 - 2^-10) * 1024/1023 = 1. kValue blends it
            // with the linear term. At kValue 1 this term is zero.
            var exponentialTerm = (1 - kValue) * (maximumRatio - minimumRatio) * (1 - Math.Pow(2, -10 * ((t - t0) / (t1 - t0)))) * ((Math.Pow(2, 10)) / (Math.Pow(2, 10) - 1));
            var linearTerm = (kValue) * (maximumRatio - minimumRatio) * ((t - t0) / (t1 - t0));
            return startTerm + exponentialTerm + linearTerm;
        }

        /// <summary>
        /// The tandem settings can be edited only while tandem dosing is ticked; FormLoadHandler
        /// applies the same rule once on load.
        /// </summary>
        private void CheckBoxTandemActive_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBoxTandemDosing.Enabled = this.checkBoxTandemActive.Checked;
        }

        /// <summary>
        /// F1 opens help. The parent type name of the sender only decides whether help is shown at
        /// all. The topic is always the time table grid's, whichever text box or grid had focus.
        /// </summary>
        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F1)
            {
                return;
            }

            var name = string.Empty;
            var senderControl = sender as TextBox;
            if (senderControl != null)
            {
                name = this.GetControlName(senderControl);
            }
            else
            {
                var dataGridView = sender as DataGridView;
                if (dataGridView != null)
                {
                    name = this.GetControlName(dataGridView);
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            name = "Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable";
            HelpProvider.ShowHelp(name);
        }

        /// <summary>
        /// Row 0 is the fixed start step: its Time cell shows "Start" and its Curve cell is blank,
        /// both read-only, while its Ratio stays editable. Column indexes follow the order set in
        /// InitializeDataGridViewGradient (0 Time, 1 Ratio, 2 Curve). Any other formatted cell is
        /// made editable again, so a step that a sort moves out of row 0 becomes editable again.
        /// </summary>
        private void DataGridViewDosinoGradientTimeTable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex != 0)
            {
                this.dataGridViewDosinoGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
                return;
            }

            switch (e.ColumnIndex)
            {
                case 0:
                    e.Value = "Start";
                    this.dataGridViewDosinoGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    break;
                case 2:
                    e.Value = string.Empty;
                    this.dataGridViewDosinoGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// The grid reuses its editing text box across cells, so the handlers are removed before
        /// being added; without that, each edit would stack another F1 and separator handler. The
        /// Curve column's editor is not a TextBox and is left alone.
        /// </summary>
        private void DataGridViewDosinoGradientTimeTable_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (e.Control is TextBox tb)
                {
                    tb.KeyDown -= this.Control_KeyDown;
                    tb.KeyPress -= this.TextBoxOnKeyPress;
                    tb.KeyDown += this.Control_KeyDown;
                    tb.KeyPress += this.TextBoxOnKeyPress;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(StatusInformationLevel.System, "{0}", ex);
            }
        }

        /// <summary>
        /// RowCount includes the new-row placeholder, because adding rows stays enabled. With the
        /// start step, one more step and the placeholder (3 rows) a delete is allowed. With one
        /// step and the placeholder (2 rows) it is refused, so user deletions leave at least one
        /// step.
        /// </summary>
        private void DataGridViewDosinoGradientTimeTable_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = this.dataGridViewDosinoGradientTimeTable.RowCount <= 2;
        }

        /// <summary>
        /// Because a handler is attached, the grid logs a failed cell value here instead of showing
        /// its default error dialog.
        /// </summary>
        private void DataGridViewDosinoGradientTimeTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Debug.LogErrorFormat(StatusInformationLevel.System, "{0}", e);
        }

        /// <summary>
        /// Only a Flow change affects the volume, since GetTotalVolume scales every step ratio by
        /// the flow.
        /// </summary>
        private void DosinoData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.BindingList == null)
            {
                return;
            }

            if (e.PropertyName == "Flow")
            {
                this.UpdateTotalVolume(this.BindingList);
            }
        }

        /// <summary>
        /// Validation runs only for an OK close. If any grid step reports IsValid false, the close
        /// is cancelled and the dialog stays open. This runs before FormClosedHandler, so the
        /// write-back there sees only steps that passed.
        /// </summary>
        private void DosinoGradient_FormClosing(object sender, FormClosingEventArgs e)
        {
            var isValid = true;
            if (this.DialogResult == DialogResult.OK)
            {
                var gradientSteps = (BindingList<GradientStep>)this.dataGridViewDosinoGradientTimeTable.DataSource;
                if (gradientSteps != null)
                {
                    if (gradientSteps.Any(gradientStep => !gradientStep.IsValid()))
                    {
                        isValid = false;
                    }
                }
            }

            e.Cancel = !isValid;
            Debug.LogFormat(StatusInformationLevel.System, "isValid: " + isValid);
        }

        /// <summary>
        /// Only General dosinos are offered as tandem devices, listed as "Dosino n" with n = index
        /// + 1 and the serial number as value. Two dosinos with the same index make Dictionary.Add
        /// throw; this is logged and leaves the tandem controls unbound.
        /// </summary>
        private void FillDosingDevices()
        {
            try
            {
                var items = new Dictionary<string, string>();
                if (this.DosinoList == null)
                {
                    return;
                }

                foreach (var dosino in this.DosinoList)
                {
                    if (dosino.PartOf == PartOfEnum.General)
                    {
                        items.Add($"Dosino {dosino.Index + 1}", dosino.SerialNumber);
                    }
                }

                if (items.Count > 0)
                {
                    this.SetSelectionBindingDosino(this.comboBoxTandemDosingDevice, "SelectedValue", this.DosinoGradientTimeTableData, "TandemDosingDevice", items);
                }

                // With no candidates the combo box has no data source and the tandem check box and
                // group are disabled.
                if (this.comboBoxTandemDosingDevice.Items.Count <= 0)
                {
                    this.checkBoxTandemActive.Enabled = false;
                    this.groupBoxTandemDosing.Enabled = false;
                }
                else
                {
                    this.checkBoxTandemActive.Enabled = true;
                    // Falls back to the first device when the bound TandemDosingDevice value
                    // matched no entry.
                    if (this.comboBoxTandemDosingDevice.SelectedItem == null)
                    {
                        this.comboBoxTandemDosingDevice.SelectedIndex = 0;
                    }

                    this.SetBooleanBinding(this.checkBoxTandemActive, "Checked", this.DosinoGradientTimeTableData, "TandemActive");
                    this.SetNumberBinding(this.textBoxTandemFillingRate, "Text", this.DosinoGradientTimeTableData, "TandemFillingRate", "F3");
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(StatusInformationLevel.System, "{0}", ex);
            }
        }

        /// <summary>
        /// Only an OK close writes back. SortTimeTable is tried first, then the time table is
        /// emptied and refilled from the grid's list, so added, deleted or reordered rows reach the
        /// data object. The total volume and the comment are updated last.
        /// </summary>
        private void FormClosedHandler(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            this.SortTimeTable();

            this.DosinoGradientTimeTableData.TimeTable.Clear();

            foreach (var gradient in this.sortableBindingList)
            {
                this.DosinoGradientTimeTableData.TimeTable.Add(gradient);
            }

            this.UpdateTotalVolume(this.BindingList);

            this.Comment = this.textBoxComment.Text;
        }

        /// <summary>
        /// New always builds fresh table data with one start step (0 min, 0 %, Linear) and discards
        /// any data passed in. Edit does the same only when no data was passed; otherwise it sets
        /// MaxTime on every existing step. Only Edit fills the comment box and sets BindingList.
        /// Bindings come before FillDosingDevices, and the grid and chart are built from the
        /// finished table. Handlers are removed before being added, so a second Load never
        /// subscribes twice.
        /// </summary>
        private void FormLoadHandler(object sender, EventArgs e)
        {
            this.groupBoxTandemDosing.Enabled = this.checkBoxTandemActive.Checked;
            var dosinos = this.GetDosinos();

            var dosinoInformation = string.Empty;
            if (this.DosinoGradientTimeTableData?.GradientDosino != null)
            {
                dosinoInformation = $"Dosino {this.DosinoGradientTimeTableData.GradientDosino.Index + 1}";
            }

            // The title names the gradient dosino of the data passed in, read before New mode
            // replaces that data; an empty bracket means none was set.
            this.Text = $"Dose-in gradient [{dosinoInformation}] is executed in Time program with command 'Dose-in Gradient'";

            switch (this.EditMode)
            {
                case EditMode.New:
                    this.DosinoGradientTimeTableData = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.DosinoGradientTimeTableData.CreateNew(dosinos, this.SerialNumber, this.MaxTime);
                    var gradientStep = new GradientStep
                    {
                        MaxTime = this.MaxTime,
                        Time = 0f,
                        Ratio = 0f,
                        Curve = DoseInCurve.Linear
                    };
                    this.DosinoGradientTimeTableData.TimeTable.Add(gradientStep); // Must be before databinding
                    break;
                case EditMode.Edit:
                    if (this.DosinoGradientTimeTableData == null)
                    {
                        this.DosinoGradientTimeTableData = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.DosinoGradientTimeTableData.CreateNew(dosinos, this.SerialNumber, this.MaxTime);
                        gradientStep = new GradientStep
                        {
                            MaxTime = this.MaxTime, Time = 0f, Ratio = 0f, Curve = DoseInCurve.Linear
                        };
                        this.DosinoGradientTimeTableData.TimeTable.Add(gradientStep); // Must be before databinding
                    }
                    else
                    {
                        foreach (var gradient in this.DosinoGradientTimeTableData.TimeTable)
                        {
                            gradient.MaxTime = this.MaxTime;
                        }
                    }

                    this.textBoxComment.Text = this.Comment;
                    this.BindingList = this.DosinoGradientTimeTableData.TimeTable;
                    break;
            }

            this.SetNumberBinding(this.textBoxFlow, "Text", this.DosinoGradientTimeTableData, "Flow", "F3");
            this.SetNumberBinding(this.textBoxTotalVolume, "Text", this.DosinoGradientTimeTableData, "TotalVolume", "F3");

            this.FillDosingDevices();
            this.InitializeDataGridViewGradient();
            this.InitializeCharts();

            this.DosinoGradientTimeTableData.TimeTable.ListChanged -= this.TimeTable_ListChanged;
            this.DosinoGradientTimeTableData.TimeTable.ListChanged += this.TimeTable_ListChanged;
            this.DosinoGradientTimeTableData.PropertyChanged -= this.DosinoData_PropertyChanged;
            this.DosinoGradientTimeTableData.PropertyChanged += this.DosinoData_PropertyChanged;
        }

        /// <summary>
        /// Finds the dosino whose serial number equals SerialNumber and returns every General
        /// dosino on the same instrument, the found one included when it is General. No match
        /// returns an empty list, which is what CreateNew then receives.
        /// </summary>
        private List<Dosino> GetDosinos()
        {
            var dosinoList = new List<Dosino>();
            var selectedDosino = this.DosinoList.Select(dosino => dosino).FirstOrDefault(dosino => dosino.SerialNumber == this.SerialNumber);
            if (selectedDosino == null)
            {
                return dosinoList;
            }

            foreach (var dosino in this.DosinoList)
            {
                if (dosino.InstrumentID == selectedDosino.InstrumentID
                    && dosino.PartOf == PartOfEnum.General)
                {
                    dosinoList.Add(dosino);
                }
            }

            return dosinoList;
        }

        /// <summary>
        /// Builds the chart points after startStep up to endStep. The start point itself is not
        /// added, because the previous row already put it in the list.
        /// </summary>
        private IEnumerable<Ratio> GetRatioCurvePoints(int currentStep, int curveResolution, GradientStep startStep, GradientStep endStep)
        {
            // curveResolution is the row count passed by UpdateChartBoundFlowList, so a segment
            // gets as many samples as the table has rows. Example with three rows and a Linear
            // segment from 2 min, 10 % to 6 min, 50 %: samples at 3.33, 4.67 and 6 min give 23.3,
            // 36.7 and 50 %.
            var list = new BindingList<Ratio>();
            // A Step curve holds the start ratio until the end time, then jumps to the end ratio
            // 0.001 min later. For the last row (currentStep equal to the row count minus one)
            // only the held point is added, so the plotted line ends at the start ratio.
            if (endStep.Curve == DoseInCurve.Step)
            {
                list.Add(new Ratio { Time = endStep.Time, Value = startStep.Ratio });

                if (currentStep != curveResolution - 1)
                {
                    list.Add(new Ratio { Time = endStep.Time + 0.001f, Value = endStep.Ratio });
                }
            }
            else
            {
                var duration = endStep.Time - startStep.Time;
                for (var sample = 1; sample <= curveResolution; sample++)
                {
                    var timeStep = sample / (double)curveResolution * duration;
                    list.Add(new Ratio { Time = startStep.Time + (float)timeStep, Value = (float)CalculateRatioCurve(timeStep, startStep, endStep) });
                }
            }

            return list;
        }

        /// <summary>
        /// Sums the volume segment by segment. Each step ratio in percent times Flow gives a rate.
        /// A Step segment uses the earlier rate and any other curve the mean of both rates, and
        /// that rate is multiplied by the segment length in minutes; the *60 and /60 cancel.
        /// Example with flow 2 mL/min, steps at 0 min 0 % and 10 min 50 % Linear: rates 0 and 1,
        /// mean 0.5, times 10 = 5 mL. As a Step, the same segment gives 0 mL. Rows are taken in
        /// list order.
        /// </summary>
        private float GetTotalVolume(BindingList<GradientStep> gradientSteps)
        {
            if (gradientSteps == null || gradientSteps.Count == 0)
            {
                return 0.0f;
            }

            var volume = 0.0f;
            var flow = this.DosinoGradientTimeTableData.Flow;

            for (var i = 1; i < gradientSteps.Count; i++)
            {
                var step0 = gradientSteps[i - 1];
                var time0 = step0.Time * 60.0f;
                var ratio0 = step0.Ratio / 100.0f * flow;

                var step1 = gradientSteps[i];
                var time1 = step1.Time * 60.0f;
                var ratio1 = step1.Ratio / 100.0f * flow;

                float ratio;
                if (gradientSteps[i].Curve == DoseInCurve.Step)
                {
                    ratio = ratio0;
                }
                else
                {
                    ratio = Math.Abs(ratio0 + ratio1) / 2.0f;
                }

                var time = (time1 - time0) * (1.0f / 60.0f);
                var currentVolume = ratio * time;
                volume += currentVolume;
            }

            return volume;
        }

        /// <summary>
        /// Returns the full type name of the control's parent, or an empty string when it has none;
        /// Control_KeyDown uses it only as a non-empty check.
        /// </summary>
        private string GetControlName(object sender)
        {
            var name = string.Empty;
            var parent = ((Control)sender).Parent;
            if (parent != null)
            {
                name = parent.GetType().FullName;
            }

            return name;
        }

        /// <summary>
        /// Fills ratioList and the total volume first. It then replaces the designer's sample chart
        /// area, including its fixed 0-200 X range, and its sample series with one line series.
        /// That series reads Time and Value from each Ratio by name, with the X axis starting at 0.
        /// Errors are logged and leave the chart as far as it got.
        /// </summary>
        private void InitializeCharts()
        {
            try
            {
                this.UpdateChartBoundLists(this.DosinoGradientTimeTableData.TimeTable);

                // Recreate chart layout
                this.chartMixingRatio.ChartAreas.Clear();
                this.chartMixingRatio.Series.Clear();

                var chartArea = this.chartMixingRatio.ChartAreas.Add("ChartArea1");
                chartArea.AxisX.IsMarginVisible = false;
                chartArea.AxisX.IsStartedFromZero = true;
                chartArea.AxisX.Minimum = 0;

                // Create a series for the Line
                var validFlowSerie = this.chartMixingRatio.Series.Add("Ratio [%]");
                validFlowSerie.ChartType = SeriesChartType.Line;
                validFlowSerie.XAxisType = AxisType.Primary;
                validFlowSerie.YAxisType = AxisType.Primary;
                validFlowSerie.YValuesPerPoint = 1;
                validFlowSerie.XValueMember = "Time";
                validFlowSerie.XValueType = ChartValueType.Single;
                validFlowSerie.YValueMembers = "Value";
                validFlowSerie.YValueType = ChartValueType.Single;
                validFlowSerie.ChartArea = "ChartArea1";
                validFlowSerie.BorderWidth = 2;
                validFlowSerie.Color = Color.Blue;

                this.chartMixingRatio.DataSource = this.ratioList;
                this.chartMixingRatio.DataBind();
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(StatusInformationLevel.System, "{0}", ex);
            }
        }

        /// <summary>
        /// Columns are built here with AutoGenerateColumns off, so their order fixes the indexes
        /// that CellFormatting and SortTimeTable rely on. The grid is bound to a new sortable list
        /// of the table's steps rather than to the table itself. That list gets the same
        /// ListChanged handler, so grid edits rebuild the chart.
        /// </summary>
        private void InitializeDataGridViewGradient()
        {
            this.sortableBindingList = null;
            this.dataGridViewDosinoGradientTimeTable.AutoGenerateColumns = false;

            var textColumnTime = new DataGridViewTextBoxColumn
            {
                DataPropertyName = "Time",
                HeaderText = "Time [min]",
                DefaultCellStyle = { Format = "n1" }
            };
            this.dataGridViewDosinoGradientTimeTable.Columns.Add(textColumnTime);

            var textColumnRatio = new DataGridViewTextBoxColumn
            {
                DataPropertyName = "Ratio",
                HeaderText = "Ratio [%]",
                DefaultCellStyle = { Format = "n1" }
            };
            this.dataGridViewDosinoGradientTimeTable.Columns.Add(textColumnRatio);

            var comboBoxColumnEluent = new DataGridViewComboBoxColumn
            {
                DataPropertyName = "Curve",
                HeaderText = "Curve",
                DisplayMember = "Name",
                ValueMember = "Value",
                DataSource = new BindingSource(Velvivel.IC.Method.ReadOnlyCollection.EnumCollection<DoseInCurve>.DataSource, null)
            };
            this.dataGridViewDosinoGradientTimeTable.Columns.Add(comboBoxColumnEluent);

            var sorted = new List<GradientStep>();
            foreach (var step in this.DosinoGradientTimeTableData.TimeTable)
            {
                sorted.Add(step);
            }

            this.sortableBindingList = new SortableBindingList<GradientStep>(sorted);

            this.sortableBindingList.ListChanged -= this.TimeTable_ListChanged;
            this.sortableBindingList.ListChanged += this.TimeTable_ListChanged;
            this.sortableBindingList.PropertyChanged -= this.DosinoData_PropertyChanged;
            this.sortableBindingList.PropertyChanged += this.DosinoData_PropertyChanged;

            this.dataGridViewDosinoGradientTimeTable.DataSource = this.sortableBindingList;
        }

        /// <summary>
        /// Turns binding results into error marks and logs each result. A parse or format failure
        /// shows the error text next to the control through the provider for that control and
        /// cancels the binding. A later success clears the matching provider. Exceptions always go
        /// to the general provider, even for the total volume box.
        /// </summary>
        private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.Binding.Control != null)
            {
                Debug.LogFormat(StatusInformationLevel.System, "BindingCompleteContext: {0}, BindingCompleteState: {1}, ErrorText : {2}, Exception: {3}, Binding.Control.Name: {4}", e.BindingCompleteContext, e.BindingCompleteState, e.ErrorText, e.Exception, e.Binding.Control.Name);
                switch (e.BindingCompleteState)
                {
                    case BindingCompleteState.Success:
                        if (e.Binding.Control.Name == "textBoxTotalVolume")
                        {
                            this.totalVolumeErrorProvider.Clear();
                        }
                        else
                        {
                            this.errorProvider.Clear();
                        }

                        break;
                    case BindingCompleteState.DataError:
                        if (e.Binding.Control.Name == "textBoxTotalVolume")
                        {
                            this.totalVolumeErrorProvider.SetError(e.Binding.Control, e.ErrorText);
                        }
                        else
                        {
                            this.errorProvider.SetError(e.Binding.Control, e.ErrorText);
                        }

                        e.Cancel = true;
                        break;

                    case BindingCompleteState.Exception:
                        this.errorProvider.SetError(e.Binding.Control, e.Exception.Message);
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Binds two-way with updates on every property change in either direction, so ticking the
        /// check box writes TandemActive at once rather than on validation.
        /// </summary>
        private void SetBooleanBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
        {
            control.DataBindings.Clear();
            var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
            {
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
                DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                FormattingEnabled = true
            };
            binding.BindingComplete += this.OnBindingComplete;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Like SetBooleanBinding, but shows the source number with the given format string; F3
        /// shows 2.5 as 2.500 with a dot separator. Typed text is parsed back on each change, and
        /// text that fails to parse is reported through OnBindingComplete.
        /// </summary>
        private void SetNumberBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format)
        {
            control.DataBindings.Clear();
            var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
            {
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
                DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                FormatString = format,
                FormattingEnabled = true
            };
            binding.BindingComplete += this.OnBindingComplete;
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Sorts the grid by Time, ascending. It sorts only when the current row's Time cell parses
        /// in the current culture as a number of zero or more; with no current row or an empty cell
        /// nothing is sorted.
        /// </summary>
        private void SortTimeTable()
        {
            var value = this.dataGridViewDosinoGradientTimeTable.CurrentRow?.Cells[0].Value?.ToString();
            if (!double.TryParse(value, out var time))
            {
                return;
            }

            if (time >= 0)
            {
                this.dataGridViewDosinoGradientTimeTable.Sort(this.dataGridViewDosinoGradientTimeTable.Columns[0], ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Makes the dot and comma keys both type the culture's separator. With a comma culture a
        /// typed '.' becomes ','; with a dot culture a typed ',' becomes '.'. Cultures using
        /// neither are left alone.
        /// </summary>
        private void TextBoxOnKeyPress(object sender, KeyPressEventArgs keyPressEventArgs)
        {
            try
            {
                // Replace dot by the correct decimal separator (depends on UI language)
                if (keyPressEventArgs.KeyChar == Convert.ToChar(".") && this.DecimalSeparator == ",")
                {
                    keyPressEventArgs.KeyChar = Convert.ToChar(this.DecimalSeparator);
                }
                else if (keyPressEventArgs.KeyChar == Convert.ToChar(",") && this.DecimalSeparator == ".")
                {
                    keyPressEventArgs.KeyChar = Convert.ToChar(this.DecimalSeparator);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(StatusInformationLevel.System, "{0}", ex);
            }
        }

        /// <summary>
        /// Handles both the time table and the grid's sortable list. BindingList is repointed to
        /// whichever raised the event, and becomes null when the sender is not a BindingList of
        /// steps. A changed Time re-sorts the grid; resets, deletions and item changes rebuild the
        /// chart points and the volume. Additions alone do not rebuild them.
        /// </summary>
        private void TimeTable_ListChanged(object sender, ListChangedEventArgs e)
        {
            this.BindingList = sender as BindingList<GradientStep>;
            if (this.BindingList != null)
            {
                if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor.DisplayName == "Time")
                {
                    this.SortTimeTable();
                }

                switch (e.ListChangedType)
                {
                    case ListChangedType.Reset:
                    case ListChangedType.ItemDeleted:
                    case ListChangedType.ItemChanged:
                        this.UpdateChartBoundLists(this.BindingList);
                        this.chartMixingRatio.DataBind();
                        break;
                }
            }
        }

        /// <summary>
        /// Events are suspended while the list is rebuilt, and one reset is raised in finally, so
        /// the chart rebinds once per rebuild even if a step throws. The first row, and any row
        /// whose time or ratio equals the previous row's, adds just its own point. Other rows add
        /// the curve points from the previous row up to their own.
        /// </summary>
        private void UpdateChartBoundFlowList(BindingList<GradientStep> gradientSteps)
        {
            this.ratioList.RaiseListChangedEvents = false;
            try
            {
                this.ratioList.Clear();
                for (var i = 0; i < gradientSteps.Count; i++)
                {
                    if (i > 0 && Math.Abs(gradientSteps[i].Ratio - gradientSteps[i - 1].Ratio) > 0 && Math.Abs(gradientSteps[i].Time - gradientSteps[i - 1].Time) > 0)
                    {
                        var linePoints = this.GetRatioCurvePoints(i, gradientSteps.Count, gradientSteps[i - 1], gradientSteps[i]);
                        foreach (var linePoint in linePoints)
                        {
                            this.ratioList.Add(linePoint);
                        }
                    }
                    else
                    {
                        this.ratioList.Add(new Ratio { Time = gradientSteps[i].Time, Value = gradientSteps[i].Ratio });
                    }
                }
            }
            finally
            {
                this.ratioList.RaiseListChangedEvents = true;
                this.ratioList.ResetBindings();
            }
        }

        /// <summary>
        /// Chart points and total volume are both rebuilt from the same step list, so they always
        /// describe the same table.
        /// </summary>
        private void UpdateChartBoundLists(BindingList<GradientStep> gradientSteps)
        {
            this.UpdateChartBoundFlowList(gradientSteps);
            this.UpdateTotalVolume(gradientSteps);
        }

        /// <summary>
        /// The total volume is written to the data object, and the read-only total volume box
        /// follows through its binding.
        /// </summary>
        private void UpdateTotalVolume(BindingList<GradientStep> gradientSteps)
        {
            this.DosinoGradientTimeTableData.TotalVolume = this.GetTotalVolume(gradientSteps);
        }

        /// <summary>
        /// Designer layout. The tandem check box and tandem group start hidden. The chart's sample
        /// series and 0-200 X range are replaced in InitializeCharts.
        /// </summary>
        private void InitializeComponent()
        {
            var chartArea1 = new ChartArea();
            var legend1 = new Legend();
            var series1 = new Series();
            var dataPoint1 = new DataPoint(0D, 0.5D);
            var dataPoint2 = new DataPoint(1D, 0.6D);
            var dataPoint3 = new DataPoint(2D, 0.4D);
            this.groupBoxComment = new GroupBox();
            this.textBoxComment = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.dataGridViewDosinoGradientTimeTable = new DataGridView();
            this.chartMixingRatio = new Chart();
            this.tableLayoutPanelChart = new TableLayoutPanel();
            this.groupBoxTotalVolume = new GroupBox();
            this.textBoxFlow = new TextBox();
            this.labelFlowUnit = new Label();
            this.labelFlow = new Label();
            this.labelTotalVolumeUnit = new Label();
            this.labelTotalVolume = new Label();
            this.textBoxTotalVolume = new TextBox();
            this.groupBoxTandemDosing = new GroupBox();
            this.textBoxTandemFillingRate = new TextBox();
            this.labelTandemFillingRateUnit = new Label();
            this.labelTandemFillingRate = new Label();
            this.labelTandemDosingDevice = new Label();
            this.comboBoxTandemDosingDevice = new ComboBox();
            this.checkBoxTandemActive = new CheckBox();
            this.groupBoxComment.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewDosinoGradientTimeTable).BeginInit();
            ((ISupportInitialize)this.chartMixingRatio).BeginInit();
            this.tableLayoutPanelChart.SuspendLayout();
            this.groupBoxTotalVolume.SuspendLayout();
            this.groupBoxTandemDosing.SuspendLayout();
            this.SuspendLayout();

            // groupBoxComment
            this.groupBoxComment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxComment.Controls.Add(this.textBoxComment);
            this.groupBoxComment.Location = new Point(12, 677);
            this.groupBoxComment.Name = "groupBoxComment";
            this.groupBoxComment.Size = new Size(557, 45);
            this.groupBoxComment.TabIndex = 19;
            this.groupBoxComment.TabStop = false;
            this.groupBoxComment.Text = "Comment";

            // textBoxComment
            this.textBoxComment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxComment.Location = new Point(6, 19);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new Size(545, 20);
            this.textBoxComment.TabIndex = 20;
            this.textBoxComment.KeyDown += this.Control_KeyDown;

            // buttonOK
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(413, 728);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 21;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;

            // buttonCancel
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(494, 728);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            // dataGridViewDosinoGradientTimeTable
            this.dataGridViewDosinoGradientTimeTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewDosinoGradientTimeTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDosinoGradientTimeTable.Location = new Point(12, 4);
            this.dataGridViewDosinoGradientTimeTable.Name = "dataGridViewDosinoGradientTimeTable";
            this.dataGridViewDosinoGradientTimeTable.Size = new Size(557, 312);
            this.dataGridViewDosinoGradientTimeTable.TabIndex = 3;
            this.dataGridViewDosinoGradientTimeTable.CellFormatting += this.DataGridViewDosinoGradientTimeTable_CellFormatting;
            this.dataGridViewDosinoGradientTimeTable.DataError += this.DataGridViewDosinoGradientTimeTable_DataError;
            this.dataGridViewDosinoGradientTimeTable.EditingControlShowing += this.DataGridViewDosinoGradientTimeTable_EditingControlShowing;
            this.dataGridViewDosinoGradientTimeTable.UserDeletingRow += this.DataGridViewDosinoGradientTimeTable_UserDeletingRow;
            this.dataGridViewDosinoGradientTimeTable.KeyDown += this.Control_KeyDown;

            // chartMixingRatio
            chartArea1.AxisX.Maximum = 200D;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.Name = "ChartArea1";
            this.chartMixingRatio.ChartAreas.Add(chartArea1);
            this.chartMixingRatio.Dock = DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chartMixingRatio.Legends.Add(legend1);
            this.chartMixingRatio.Location = new Point(3, 3);
            this.chartMixingRatio.Name = "chartMixingRatio";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            series1.Points.Add(dataPoint3);
            this.chartMixingRatio.Series.Add(series1);
            this.chartMixingRatio.Size = new Size(551, 229);
            this.chartMixingRatio.TabIndex = 11;
            this.chartMixingRatio.Text = "chart1";

            // tableLayoutPanelChart
            this.tableLayoutPanelChart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanelChart.ColumnCount = 1;
            this.tableLayoutPanelChart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelChart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelChart.Controls.Add(this.chartMixingRatio, 0, 0);
            this.tableLayoutPanelChart.Location = new Point(12, 372);
            this.tableLayoutPanelChart.Name = "tableLayoutPanelChart";
            this.tableLayoutPanelChart.RowCount = 1;
            this.tableLayoutPanelChart.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelChart.Size = new Size(557, 235);
            this.tableLayoutPanelChart.TabIndex = 31;

            // groupBoxTotalVolume
            this.groupBoxTotalVolume.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxTotalVolume.Controls.Add(this.textBoxFlow);
            this.groupBoxTotalVolume.Controls.Add(this.labelFlowUnit);
            this.groupBoxTotalVolume.Controls.Add(this.labelFlow);
            this.groupBoxTotalVolume.Controls.Add(this.labelTotalVolumeUnit);
            this.groupBoxTotalVolume.Controls.Add(this.labelTotalVolume);
            this.groupBoxTotalVolume.Controls.Add(this.textBoxTotalVolume);
            this.groupBoxTotalVolume.Location = new Point(12, 319);
            this.groupBoxTotalVolume.Name = "groupBoxTotalVolume";
            this.groupBoxTotalVolume.Size = new Size(557, 47);
            this.groupBoxTotalVolume.TabIndex = 4;
            this.groupBoxTotalVolume.TabStop = false;

            // textBoxFlow
            this.textBoxFlow.Location = new Point(49, 19);
            this.textBoxFlow.Name = "textBoxFlow";
            this.textBoxFlow.Size = new Size(100, 20);
            this.textBoxFlow.TabIndex = 6;
            this.textBoxFlow.KeyDown += this.Control_KeyDown;
            this.textBoxFlow.KeyPress += this.TextBoxOnKeyPress;

            // labelFlowUnit
            this.labelFlowUnit.AutoSize = true;
            this.labelFlowUnit.Location = new Point(155, 22);
            this.labelFlowUnit.Name = "labelFlowUnit";
            this.labelFlowUnit.Size = new Size(42, 13);
            this.labelFlowUnit.TabIndex = 7;
            this.labelFlowUnit.Text = "mL/min";

            // labelFlow
            this.labelFlow.AutoSize = true;
            this.labelFlow.Location = new Point(10, 22);
            this.labelFlow.Name = "labelFlow";
            this.labelFlow.Size = new Size(32, 13);
            this.labelFlow.TabIndex = 5;
            this.labelFlow.Text = "Flow:";

            // labelTotalVolumeUnit
            this.labelTotalVolumeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalVolumeUnit.AutoSize = true;
            this.labelTotalVolumeUnit.Location = new Point(506, 22);
            this.labelTotalVolumeUnit.Name = "labelTotalVolumeUnit";
            this.labelTotalVolumeUnit.Size = new Size(21, 13);
            this.labelTotalVolumeUnit.TabIndex = 10;
            this.labelTotalVolumeUnit.Text = "mL";

            // labelTotalVolume
            this.labelTotalVolume.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalVolume.AutoSize = true;
            this.labelTotalVolume.Location = new Point(321, 22);
            this.labelTotalVolume.Name = "labelTotalVolume";
            this.labelTotalVolume.Size = new Size(71, 13);
            this.labelTotalVolume.TabIndex = 8;
            this.labelTotalVolume.Text = "Total volume:";

            // textBoxTotalVolume
            this.textBoxTotalVolume.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.textBoxTotalVolume.Location = new Point(400, 19);
            this.textBoxTotalVolume.Name = "textBoxTotalVolume";
            this.textBoxTotalVolume.ReadOnly = true;
            this.textBoxTotalVolume.Size = new Size(100, 20);
            this.textBoxTotalVolume.TabIndex = 9;
            this.textBoxTotalVolume.TabStop = false;
            this.textBoxTotalVolume.KeyDown += this.Control_KeyDown;

            // groupBoxTandemDosing
            this.groupBoxTandemDosing.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxTandemDosing.Controls.Add(this.textBoxTandemFillingRate);
            this.groupBoxTandemDosing.Controls.Add(this.labelTandemFillingRateUnit);
            this.groupBoxTandemDosing.Controls.Add(this.labelTandemFillingRate);
            this.groupBoxTandemDosing.Controls.Add(this.labelTandemDosingDevice);
            this.groupBoxTandemDosing.Controls.Add(this.comboBoxTandemDosingDevice);
            this.groupBoxTandemDosing.Location = new Point(12, 613);
            this.groupBoxTandemDosing.Name = "groupBoxTandemDosing";
            this.groupBoxTandemDosing.Size = new Size(557, 57);
            this.groupBoxTandemDosing.TabIndex = 13;
            this.groupBoxTandemDosing.TabStop = false;
            this.groupBoxTandemDosing.Text = "      Tandem dosing";
            this.groupBoxTandemDosing.Visible = false;

            // textBoxTandemFillingRate
            this.textBoxTandemFillingRate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.textBoxTandemFillingRate.Location = new Point(400, 80);
            this.textBoxTandemFillingRate.Name = "textBoxTandemFillingRate";
            this.textBoxTandemFillingRate.Size = new Size(100, 20);
            this.textBoxTandemFillingRate.TabIndex = 17;

            // labelTandemFillingRateUnit
            this.labelTandemFillingRateUnit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTandemFillingRateUnit.AutoSize = true;
            this.labelTandemFillingRateUnit.Location = new Point(506, 80);
            this.labelTandemFillingRateUnit.Name = "labelTandemFillingRateUnit";
            this.labelTandemFillingRateUnit.Size = new Size(42, 13);
            this.labelTandemFillingRateUnit.TabIndex = 18;
            this.labelTandemFillingRateUnit.Text = "mL/min";

            // labelTandemFillingRate
            this.labelTandemFillingRate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTandemFillingRate.AutoSize = true;
            this.labelTandemFillingRate.Location = new Point(321, 80);
            this.labelTandemFillingRate.Name = "labelTandemFillingRate";
            this.labelTandemFillingRate.Size = new Size(57, 13);
            this.labelTandemFillingRate.TabIndex = 16;
            this.labelTandemFillingRate.Text = "Filling rate:";

            // labelTandemDosingDevice
            this.labelTandemDosingDevice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTandemDosingDevice.AutoSize = true;
            this.labelTandemDosingDevice.Location = new Point(321, 25);
            this.labelTandemDosingDevice.Name = "labelTandemDosingDevice";
            this.labelTandemDosingDevice.Size = new Size(78, 13);
            this.labelTandemDosingDevice.TabIndex = 14;
            this.labelTandemDosingDevice.Text = "Dosing device:";

            // comboBoxTandemDosingDevice
            this.comboBoxTandemDosingDevice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxTandemDosingDevice.FormattingEnabled = true;
            this.comboBoxTandemDosingDevice.Location = new Point(400, 22);
            this.comboBoxTandemDosingDevice.Name = "comboBoxTandemDosingDevice";
            this.comboBoxTandemDosingDevice.Size = new Size(100, 21);
            this.comboBoxTandemDosingDevice.TabIndex = 15;

            // checkBoxTandemActive
            this.checkBoxTandemActive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxTandemActive.AutoSize = true;
            this.checkBoxTandemActive.Location = new Point(21, 614);
            this.checkBoxTandemActive.Name = "checkBoxTandemActive";
            this.checkBoxTandemActive.Size = new Size(15, 14);
            this.checkBoxTandemActive.TabIndex = 12;
            this.checkBoxTandemActive.UseVisualStyleBackColor = true;
            this.checkBoxTandemActive.Visible = false;
            this.checkBoxTandemActive.CheckedChanged += this.CheckBoxTandemActive_CheckedChanged;

            // DosinoGradient
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(581, 763);
            this.Controls.Add(this.checkBoxTandemActive);
            this.Controls.Add(this.groupBoxTandemDosing);
            this.Controls.Add(this.groupBoxTotalVolume);
            this.Controls.Add(this.groupBoxComment);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.dataGridViewDosinoGradientTimeTable);
            this.Controls.Add(this.tableLayoutPanelChart);
            this.Name = "DosinoGradient";
            this.Text = "Dose-in gradient";
            this.FormClosing += this.DosinoGradient_FormClosing;
            this.groupBoxComment.ResumeLayout(false);
            this.groupBoxComment.PerformLayout();
            ((ISupportInitialize)this.dataGridViewDosinoGradientTimeTable).EndInit();
            ((ISupportInitialize)this.chartMixingRatio).EndInit();
            this.tableLayoutPanelChart.ResumeLayout(false);
            this.groupBoxTotalVolume.ResumeLayout(false);
            this.groupBoxTotalVolume.PerformLayout();
            this.groupBoxTandemDosing.ResumeLayout(false);
            this.groupBoxTandemDosing.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One chart point, with Time in minutes and Value in percent. The chart reads both
        /// properties by name through XValueMember and YValueMembers, which is why they are marked
        /// as used implicitly.
        /// </summary>
        internal class Ratio
        {
            [UsedImplicitly]
            public float Time { get; set; }

            [UsedImplicitly]
            public float Value { get; set; }
        }
    }
}
