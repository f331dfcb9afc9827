/*
 * Edits the time table of a gradient in a dialog and draws it as two charts, one of eluent
 * percentages and one of flow. The grid is bound to the time table's BindingList of GradientLine
 * rows. On load the table is created or prepared, the grid columns and charts are built, and only
 * then is a ListChanged handler attached. Each later change to the table rebuilds two private
 * point lists that sample the curve between consecutive lines and rebinds both charts to them.
 * Closing is blocked while any line reports itself invalid, and the comment is copied back only
 * when the dialog ends with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.Method;

namespace Velvivel.IC.RCNet.Virgo.Gradient {
    using Gradient = Velvivel.IC.Method.Instruments.Modules.Gradient;
    using Curve = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.Curve;

    internal partial class GradientTimeProgram : DialogFormBase {
        #region Constants

        private const Int32 TOLERANCE = 000;

        #endregion


        #region Private Fields

        /// <summary>
        /// Chart rows for the percentage chart; the list object is bound once as the chart's
        /// DataSource and later only cleared and refilled, so that binding stays valid.
        /// </summary>
        private readonly BindingList<EluentPercentages> mEluentPercentageList = new BindingList<EluentPercentages>();
        /// <summary>
        /// Chart rows for the flow chart, refilled in place on every table change just like
        /// mEluentPercentageList.
        /// </summary>
        private readonly BindingList<Flow> mFlowList = new BindingList<Flow>();
        /// <summary>
        /// Gradient module given to the constructor; it is also assigned to every GradientLine so
        /// the lines can use its settings.
        /// </summary>
        private readonly Gradient mGradient;

        #endregion


        #region Constructors

        /// <summary>
        /// Only stores its arguments and builds the designer controls; the table, grid columns and
        /// charts are set up later in FormLoadHandler, so these values can still be changed between
        /// construction and showing.
        /// </summary>
        public GradientTimeProgram(GradientTimeTableData gradientTimeTableData, Gradient gradient, String comment,
            Double maxTime, EditMode editMode) {
            this.MaxTime = maxTime;
            this.EditMode = editMode;
            this.GradientTimeTableData = gradientTimeTableData;
            mGradient = gradient;
            // Marks the caller's gradient object active, so this change is visible to the caller
            // even if the dialog is cancelled.
            mGradient.Active = true;
            Comment = comment;

            // Called after the fields are set, though none of the designer code reads them.
            InitializeComponent();
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Set from the constructor and overwritten with the text box content only when the dialog
        /// closes with OK.
        /// </summary>
        public String Comment { get; set; }

        /// <summary>
        /// Replaced by a new object in FormLoadHandler when creating a new table, so callers must
        /// read it back after the dialog rather than keep the instance they passed in.
        /// </summary>
        public GradientTimeTableData GradientTimeTableData { get; set; }

        /// <summary>
        /// Chooses in FormLoadHandler whether the table is created from scratch or reused, and
        /// whether the comment text box is filled.
        /// </summary>
        private EditMode EditMode { get; }

        /// <summary>
        /// Copied into every GradientLine of the table on load, both for new start lines and for
        /// existing lines in edit mode.
        /// </summary>
        public Double MaxTime { get; set; }

        #endregion


        #region Private Properties

        #endregion


        #region Public Methods

        /// <summary>
        /// Having a handler for DataError keeps the grid from showing its default error dialog; bad
        /// input is only logged and the cell keeps its editing state.
        /// </summary>
        public void DataGridViewGradientTimeTable_DataError(Object sender, DataGridViewDataErrorEventArgs e) {
            Debug.LogErrorFormat(1, "{0}", e);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Selects the shape factor k for the curve of the segment ending at endLine:
        /// Convex9/13/17/20 use k 0.75/0.50/0.25/0.00 with the ease-out formula, Linear uses the
        /// same formula with k 1, and the Concave variants use the ease-in formula. Curves not
        /// listed here, such as Step, give 0, but GetFlowCurvePoints handles Step before calling
        /// this.
        /// </summary>
        private static Double CalculateFlowCurve(Double timeStep, GradientLine startLine, GradientLine endLine) {
            switch (endLine.Curve) {
                case Curve.Convex9:
                    return FlowConvex(timeStep, 0.75F, startLine, endLine);
                case Curve.Convex13:
                    return FlowConvex(timeStep, 0.50F, startLine, endLine);
                case Curve.Convex17:
                    return FlowConvex(timeStep, 0.25F, startLine, endLine);
                case Curve.Convex20:
                    return FlowConvex(timeStep, 0.00F, startLine, endLine);
                case Curve.Linear:
                    return FlowConvex(timeStep, 1.00F, startLine, endLine);
                case Curve.Concave1:
                    return FlowConcave(timeStep, 0.75F, startLine, endLine);
                case Curve.Concave4:
                    return FlowConcave(timeStep, 0.50F, startLine, endLine);
                case Curve.Concave13:
                    return FlowConcave(timeStep, 0.25F, startLine, endLine);
                case Curve.Concave22:
                    return FlowConcave(timeStep, 0.00F, startLine, endLine);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same mapping of curve to k as CalculateFlowCurve, applied to one eluent percentage
        /// between two times instead of to the flow of two lines.
        /// </summary>
        private static Double CalculatePercentageCurve(Double timeStep, Curve curve, Double startTime, Double endTime,
            Int32 startPercentageEluent, Int32 endPercentageEluent) {
            switch (curve) {
                case Curve.Convex9:
                    return PercentageConvex(timeStep, 0.75F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Convex13:
                    return PercentageConvex(timeStep, 0.50F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Convex17:
                    return PercentageConvex(timeStep, 0.25F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Convex20:
                    return PercentageConvex(timeStep, 0.00F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Linear:
                    return PercentageConvex(timeStep, 1.00F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Concave1:
                    return PercentageConcave(timeStep, 0.75F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Concave4:
                    return PercentageConcave(timeStep, 0.50F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Concave13:
                    return PercentageConcave(timeStep, 0.25F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                case Curve.Concave22:
                    return PercentageConcave(timeStep, 0.00F, startTime, endTime, startPercentageEluent,
                        endPercentageEluent);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Ease-in blend: with u = timeStep / (endTime - startTime) and d = endFlow - startFlow,
        /// the result is startFlow + (1 - k)·d·2^(-10(1 - u))·1024/1023 + k·d·u. The exponential
        /// part stays near 0 for most of the segment and rises steeply near its end; the linear
        /// part moves evenly.
        /// </summary>
        private static Double FlowConcave(Double timeStep, Single kValue, GradientLine startLine, GradientLine endLine) {
            Double startFlow = startLine.Flow;
            Double endFlow = endLine.Flow;
            Double startTime = startLine.Time;
            // timeStep is relative to the segment start, so tStep is the absolute time and tStep -
            // startTime equals timeStep again.
            Double tStep = startTime + timeStep;
            Double endTime = endLine.Time;

            Double y0 = startFlow;
            // Example with startFlow 0, endFlow 1, k 0.5 and u 0.5: 2^-5·1024/1023 ≈ 0.0313, times
            // 0.5 gives 0.0156, and the linear part adds 0.25, for about 0.266.
            Double fFirstPart = (1 - kValue) * (endFlow - startFlow) *
                                (Math.Pow(2, -10 * (endTime - tStep) / (endTime - startTime)) *
                                 (Math.Pow(2, 10) / (Math.Pow(2, 10) - 1)));
            Double fSecondPart = kValue * (endFlow - startFlow) * (tStep - startTime) / (endTime - startTime);
            return y0 + fFirstPart + fSecondPart;
        }

        /// <summary>
        /// Ease-out blend: with u and d as in FlowConcave, the result is startFlow + (1 - k)·d·(1 -
        /// 2^(-10u))·1024/1023 + k·d·u. The factor 1024/1023 makes the exponential part reach
        /// exactly d at u = 1, so the curve ends at endFlow for every k.
        /// </summary>
        private static Double FlowConvex(Double timeStep, Single kValue, GradientLine startLine, GradientLine endLine) {
            Double startFlow = startLine.Flow;
            Double endFlow = endLine.Flow;
            Double startTime = startLine.Time;
            Double tStep = startTime + timeStep;
            Double endTime = endLine.Time;

            Double y0 = startFlow;
            // Example with startFlow 0, endFlow 1, k 0.5 and u 0.5: (1 - 1/32)·1024/1023 ≈ 0.970,
            // times 0.5 gives 0.485, plus 0.25 from the linear part, about 0.735; with k 1
            // (Linear) only the linear part remains, giving 0.5.
            Double fFirstPart = (1 - kValue) * (endFlow - startFlow) * (1 - Math.Pow(2, -10 * (tStep - startTime) /
                                                                                        (endTime - startTime))) *
                                ((Math.Pow(2, 10) / (Math.Pow(2, 10) - 1)));
            Double fSecondPart = kValue * (endFlow - startFlow) * (tStep - startTime) / (endTime - startTime);
            return y0 + fFirstPart + fSecondPart;
        }

        /// <summary>
        /// Ease-in curve for one eluent percentage, the same formula as FlowConcave with start and
        /// end percentages in place of flows.
        /// </summary>
        private static Double PercentageConcave(Double timeStep, Single kValue, Double startTime, Double endTime,
            Int32 startPercentageEluent, Int32 endPercentageEluent) {
            Double tStep = startTime + timeStep;

            Double y0 = startPercentageEluent;
            // Example from 0 % to 100 % with k 0.25 at u 0.5: 0.75·100·0.0313 ≈ 2.3 plus
            // 0.25·100·0.5 = 12.5, about 14.8, which the caller rounds to 15.
            Double fFirstPart = (1 - kValue) * (endPercentageEluent - startPercentageEluent) *
                                (Math.Pow(2, -10 * (endTime - tStep) / (endTime - startTime)) *
                                 (Math.Pow(2, 10) / (Math.Pow(2, 10) - 1)));
            Double fSecondPart = kValue * (endPercentageEluent - startPercentageEluent) * (tStep - startTime) /
                                 (endTime - startTime);
            return y0 + fFirstPart + fSecondPart;
        }

        /// <summary>
        /// Ease-out curve for one eluent percentage, the same formula as FlowConvex applied to
        /// integer start and end percentages.
        /// </summary>
        private static Double PercentageConvex(Double timeStep, Single kValue, Double startTime, Double endTime,
            Int32 startPercentageEluent, Int32 endPercentageEluent) {
            Double tStep = startTime + timeStep;

            Double y0 = startPercentageEluent;
            // Example from 0 % to 100 % with k 0 (Convex20) at u 0.5: 100·0.969·1.001 ≈ 97.0, so
            // the percentage is nearly reached halfway through the segment.
            Double fFirstPart = (1 - kValue) * (endPercentageEluent - startPercentageEluent) * (1 -
                                                                                               Math.Pow(2,
                                                                                                   -10 *
                                                                                                   (tStep - startTime) /
                                                                                                   (endTime -
                                                                                                    startTime))) *
                                ((Math.Pow(2, 10) / (Math.Pow(2, 10) - 1)));
            Double fSecondPart = kValue * (endPercentageEluent - startPercentageEluent) * (tStep - startTime) /
                                 (endTime - startTime);
            return y0 + fFirstPart + fSecondPart;
        }

        /// <summary>
        /// Handles F1 for the comment box, the grid, both charts and grid cell editors. Only
        /// TextBox and DataGridView senders get a parent name; for any other sender, such as a
        /// chart, or a control without a parent, the name stays empty and no help is shown.
        /// </summary>
        private void Control_KeyDown(Object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F1) {
                var tControlName = String.Empty;

                if (sender is TextBox senderControl) {
                    tControlName = GetControlName(senderControl);
                } else {
                    if (sender is DataGridView senderDataGridView) {
                        tControlName = GetControlName(senderDataGridView);
                    }
                }

                if (String.IsNullOrEmpty(tControlName)) return;

                // The help key passed on is fixed to the grid's name, whichever control had focus.
                tControlName = "Velvivel.IC.RCNet.Virgo.Gradient.GradientTimeProgram." + "dataGridViewGradientTimeTable";
                HelpProvider.ShowHelp(tControlName);
            }
        }

        /// <summary>
        /// DataGridView reuses its editing controls between cells, so the handler is removed before
        /// it is added again; without the removal each edit would add one more subscription and F1
        /// would open help several times.
        /// </summary>
        private void DataGridViewGradientTimeTable_EditingControlShowing(Object sender,
            DataGridViewEditingControlShowingEventArgs e) {
            try {
                var tInput = e.Control as TextBox;
                if (tInput != null) {
                    tInput.KeyDown -= Control_KeyDown;
                    tInput.KeyDown += Control_KeyDown;
                }
            } catch (Exception ex) {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Row 0 is the start point at time 0: its time cell shows "Start" and its curve cell is
        /// blank, both read-only, since no segment ends there. Every other row's cell is made
        /// editable again each time it is formatted.
        /// </summary>
        private void DataGridViewDosinoGradientTimeTable_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e) {
            if (e.RowIndex != 0) {
                dataGridViewGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
                return;
            }
            // Relies on the column order from InitializeDataGridViewGradient, where Curve is
            // always second to last just before Flow; adding a column after Flow would move this
            // index onto the wrong column.
            var tLastColumnIndex = dataGridViewGradientTimeTable.ColumnCount - 2;
            switch (e.ColumnIndex) {
                case 0:
                    e.Value = "Start";
                    dataGridViewGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    break;
                default:
                    if (e.ColumnIndex == tLastColumnIndex) {
                        e.Value = "";
                        dataGridViewGradientTimeTable.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    }
                    break;
            }
        }

        private void DataGridViewGradientTimeTable_DataBindingComplete(Object sender, DataGridViewBindingCompleteEventArgs e) {
            Debug.Log(1, "Start");
        }

        /// <summary>
        /// Gives a newly needed row's bound GradientLine the dialog's gradient, the same assignment
        /// TimeTable_ListChanged makes for added items.
        /// </summary>
        private void DataGridViewGradientTimeTable_NewRowNeeded(Object sender, DataGridViewRowEventArgs e) {
            if (e.Row.DataBoundItem is GradientLine item) {
                item.Gradient = mGradient;
            }
        }

        private void FormClosedHandler(Object sender, FormClosedEventArgs e) {
            // Cancel or closing the window leaves Comment at its earlier value.
            if (DialogResult != DialogResult.OK) return;
            Comment = txtComment.Text;
        }

        /// <summary>
        /// Prepares the table according to EditMode, then builds grid columns and charts, and
        /// subscribes to table changes only at the end, so adding the start line here does not
        /// trigger a chart rebuild before the charts exist.
        /// </summary>
        private void FormLoadHandler(Object sender, EventArgs e) {
            Text = "Gradient is executed in Time program with command 'Start Gradient'";

            switch (EditMode) {
                case EditMode.New:
                    // A new table starts with one line at time 0 with a Linear curve, the start
                    // point that CellFormatting shows as "Start".
                    GradientTimeTableData = GradientTimeTableData.CreateNew(mGradient, MaxTime);
                    //Add start point
                    var line = new GradientLine {
                        MaxTime = MaxTime,
                        Time = 0,
                        Gradient = mGradient,
                        Curve = Curve.Linear
                    };

                    GradientTimeTableData.TimeTable.Add(line);

                    break;
                case EditMode.Edit:
                    // An edit on a missing or empty table is treated like a new one, so the table
                    // always has at least the start line before the grid binds to it.
                    if (GradientTimeTableData.TimeTable == null || GradientTimeTableData.TimeTable.Count == 0) {
                        GradientTimeTableData = GradientTimeTableData.CreateNew(mGradient, MaxTime);
                        //Add start point
                        var lin = new GradientLine {
                            MaxTime = MaxTime,
                            Time = 0,
                            Gradient = mGradient,
                            Curve = Curve.Linear
                        };

                        GradientTimeTableData.TimeTable.Add(lin);
                    } else {
                        // Existing lines get the current MaxTime and gradient, which may differ
                        // from the values they were saved with.
                        foreach (GradientLine gradientLine in GradientTimeTableData.TimeTable) {
                            gradientLine.MaxTime = MaxTime;
                            gradientLine.Gradient = mGradient;
                        }
                    }

                    // The comment box is filled only in edit mode; for a new table it starts empty
                    // whatever comment was given.
                    txtComment.Text = Comment;
                    break;
            }

            InitializeDataGridViewGradient();
            InitializeCharts();
            GradientTimeTableData.TimeTable.ListChanged += TimeTable_ListChanged;
        }

        /// <summary>
        /// Returns the full type name of the control's parent, or an empty string when it has none.
        /// The cast requires sender to be a Control.
        /// </summary>
        private String GetControlName(Object sender) {
            String tParentControlName = String.Empty;

            System.Windows.Forms.Control tParent = ((System.Windows.Forms.Control) sender).Parent;

            if (tParent != null) {
                tParentControlName = tParent.GetType().FullName;
            }

            return tParentControlName;
        }

        /// <summary>
        /// Builds the chart points for the segment from start to end, not including the start point
        /// itself, which the previous line already added. Linear needs only the end point because
        /// the chart draws a straight area between points; Step adds two points 0.001 apart so the
        /// jump looks vertical; other curves are sampled 100 times.
        /// </summary>
        private IEnumerable<EluentPercentages> GetEluentPercentageCurvePoints(GradientLine start, GradientLine end) {
            var percentageList = new BindingList<EluentPercentages>();

            switch (end.Curve) {
                case Curve.Linear:
                    percentageList.Add(new EluentPercentages {
                        Time = end.Time, PercentageA = end.EluentAPercentage, PercentageB = end.EluentBPercentage,
                        PercentageC = end.EluentCPercentage, PercentageD = end.EluentDPercentage
                    });
                    break;
                case Curve.Step:
                    percentageList.Add(new EluentPercentages {
                        Time = end.Time, PercentageA = start.EluentAPercentage, PercentageB = start.EluentBPercentage,
                        PercentageC = start.EluentCPercentage, PercentageD = start.EluentDPercentage
                    });
                    // The second Step point lies 0.001 minutes after the end time and carries the
                    // new percentages.
                    percentageList.Add(new EluentPercentages {
                        Time = end.Time + 0.001F, PercentageA = end.EluentAPercentage,
                        PercentageB = end.EluentBPercentage,
                        PercentageC = end.EluentCPercentage, PercentageD = end.EluentDPercentage
                    });
                    break;
                default:
                    //Calculate curve
                    Double timeTotal = end.Time - start.Time;

                    // Samples at 1 % to 100 % of the segment; for a segment from 2 to 4 minutes
                    // the times are 2.02, 2.04 up to 4.00, so the last sample falls on the end
                    // line.
                    for (Int32 index = 1; index <= 100; index++) {
                        Double timeStep = index / 100.0 * timeTotal;
                        // Convert.ToInt32 rounds each percentage to the nearest integer, halves
                        // going to the even one, because the chart values are integers.
                        percentageList.Add(new EluentPercentages {
                            Time = start.Time + (Single) timeStep,
                            PercentageA = Convert.ToInt32(CalculatePercentageCurve(timeStep, end.Curve, start.Time,
                                end.Time, start.EluentAPercentage, end.EluentAPercentage)),
                            PercentageB = Convert.ToInt32(CalculatePercentageCurve(timeStep, end.Curve, start.Time,
                                end.Time, start.EluentBPercentage, end.EluentBPercentage)),
                            PercentageC = Convert.ToInt32(CalculatePercentageCurve(timeStep, end.Curve, start.Time,
                                end.Time, start.EluentCPercentage, end.EluentCPercentage)),
                            PercentageD = Convert.ToInt32(CalculatePercentageCurve(timeStep, end.Curve, start.Time,
                                end.Time, start.EluentDPercentage, end.EluentDPercentage))
                        });
                    }

                    break;
            }

            return percentageList;
        }

        /// <summary>
        /// Creates one StackedArea100 series bound by member name to a column of EluentPercentages;
        /// the chart scales each time point so the stacked series total 100 %.
        /// </summary>
        private Series GetEluentPercentageSeries(String name, String yValueMember, String chartArea) {
            return new Series {
                Name = name,
                ChartType = SeriesChartType.StackedArea100,
                XAxisType = AxisType.Primary,
                YAxisType = AxisType.Primary,
                YValuesPerPoint = 1,
                XValueMember = nameof(EluentPercentages.Time),
                XValueType = ChartValueType.Single,
                YValueMembers = yValueMember,
                YValueType = ChartValueType.Int32,
                ChartArea = chartArea
            };
        }

        /// <summary>
        /// Flow counterpart of GetEluentPercentageCurvePoints. There is no separate Linear case
        /// here, so a Linear segment is also sampled 100 times, with k 1 giving evenly spaced
        /// values.
        /// </summary>
        private IEnumerable<Flow> GetFlowCurvePoints(GradientLine start, GradientLine end) {
            var flowCurve = new BindingList<Flow>();

            switch (end.Curve) {
                case Curve.Step:
                    flowCurve.Add(new Flow {Time = end.Time, Value = start.Flow});
                    flowCurve.Add(new Flow {Time = end.Time + 0.001F, Value = end.Flow});
                    break;
                default:
                    //Calculate curve
                    Double timeTotal = end.Time - start.Time;

                    for (Int32 index = 1; index <= 100; index++) {
                        Double timeStep = index / 100.0 * timeTotal;
                        flowCurve.Add(new Flow {
                            Time = start.Time + (Single) timeStep,
                            Value = (Single) CalculateFlowCurve(timeStep, start, end)
                        });
                    }

                    break;
            }

            return flowCurve;
        }

        /// <summary>
        /// Cancels the close while any line fails IsValid. The check does not look at DialogResult,
        /// so closing with Cancel is blocked in the same way.
        /// </summary>
        private void GradientTimeProgram_FormClosing(Object sender, FormClosingEventArgs e) {
            var valid = true;

            if (dataGridViewGradientTimeTable.DataSource is BindingList<GradientLine> binding) {
                if (binding.Any(gradientLine => !gradientLine.IsValid())) {
                    valid = false;
                }

                e.Cancel = !valid;
            }

            Debug.LogFormat(1, "");
        }

        /// <summary>
        /// Replaces the designer's sample chart areas and series with series bound to the two point
        /// lists, after filling those lists from the current table; any exception is only logged
        /// and leaves the charts as far as they got.
        /// </summary>
        private void InitializeCharts() {
            try {
                UpdateChartBoundLists(GradientTimeTableData.TimeTable);

                #region Initialize chart Gradient

                chartGradient.ChartAreas.Clear();
                chartGradient.Series.Clear();

                ChartArea chartArea = chartGradient.ChartAreas.Add("ChartArea1");
                chartArea.AxisX.IsMarginVisible = false;
                chartArea.AxisX.IsStartedFromZero = true;
                chartArea.AxisX.Minimum = 0;

                // An empty eluent name falls back to a letter label; C and D series are added only
                // for more than two and more than three pumps.
                chartGradient.Series.Add(GetEluentPercentageSeries(
                    mGradient.EluentA == String.Empty ? "Eluent A" : mGradient.EluentA,
                    nameof(EluentPercentages.PercentageA),
                    chartArea.Name));
                chartGradient.Series.Add(GetEluentPercentageSeries(
                    mGradient.EluentB == String.Empty ? "Eluent B" : mGradient.EluentB,
                    nameof(EluentPercentages.PercentageB),
                    chartArea.Name));

                if (mGradient.NumberOfPumps > 2) {
                    chartGradient.Series.Add(GetEluentPercentageSeries(
                        mGradient.EluentC == String.Empty ? "Eluent C" : mGradient.EluentC,
                        nameof(EluentPercentages.PercentageC),
                        chartArea.Name));
                }

                if (mGradient.NumberOfPumps > 3) {
                    chartGradient.Series.Add(GetEluentPercentageSeries(
                        mGradient.EluentD == String.Empty ? "Eluent D" : mGradient.EluentD,
                        nameof(EluentPercentages.PercentageD),
                        chartArea.Name));
                }

                chartGradient.DataSource = mEluentPercentageList;

                // DataBind reads the list once; later changes require another DataBind, which
                // TimeTable_ListChanged calls.
                chartGradient.DataBind();

                #endregion

                #region Initialize chart flow

                chartFlow.ChartAreas.Clear();
                chartFlow.Series.Clear();

                // The flow chart's area is named ChartArea2, and flowSeries.ChartArea must use the
                // same name.
                ChartArea chartAreaFlow = chartFlow.ChartAreas.Add("ChartArea2");
                chartAreaFlow.AxisX.IsMarginVisible = false;
                chartAreaFlow.AxisX.IsStartedFromZero = true;
                chartAreaFlow.AxisX.Minimum = 0;

                Series flowSeries = chartFlow.Series.Add("Flow");
                flowSeries.ChartType = SeriesChartType.Line;
                flowSeries.XAxisType = AxisType.Primary;
                flowSeries.YAxisType = AxisType.Primary;
                flowSeries.YValuesPerPoint = 1;
                flowSeries.XValueMember = nameof(Flow.Time);
                flowSeries.XValueType = ChartValueType.Single;
                // Given as a literal rather than nameof, so renaming Flow.Value breaks this
                // binding.
                flowSeries.YValueMembers = "Value";
                flowSeries.YValueType = ChartValueType.Single;
                flowSeries.ChartArea = "ChartArea2";

                chartFlow.DataSource = mFlowList;

                chartFlow.DataBind();

                #endregion
            } catch (Exception ex) {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Turning off automatic columns makes these columns the only ones, in this order: Time,
        /// Eluent A, Eluent B, optional C and D, Curve, Flow. CellFormatting depends on Curve
        /// staying second to last.
        /// </summary>
        private void InitializeDataGridViewGradient() {
            dataGridViewGradientTimeTable.AutoGenerateColumns = false;

            var column = new DataGridViewTextBoxColumn {
                DataPropertyName = nameof(GradientLine.Time),
                HeaderText = "Time [min]",
                DefaultCellStyle = {Format = "n2"}
            };
            dataGridViewGradientTimeTable.Columns.Add(column);

            String columnHeaderTextEluentA = (mGradient.EluentA == String.Empty ? "Eluent A" : mGradient.EluentA) +
                                             " [%]";
            column = new DataGridViewTextBoxColumn {
                DataPropertyName = nameof(GradientLine.EluentAPercentage),
                HeaderText = columnHeaderTextEluentA,
                DefaultCellStyle = {Format = ""}
            };
            dataGridViewGradientTimeTable.Columns.Add(column);

            String columnHeaderTextEluentB = (mGradient.EluentB == String.Empty ? "Eluent B" : mGradient.EluentB) +
                                             " [%]";
            column = new DataGridViewTextBoxColumn {
                DataPropertyName = nameof(GradientLine.EluentBPercentage),
                HeaderText = columnHeaderTextEluentB,
                DefaultCellStyle = {Format = ""}
            };
            dataGridViewGradientTimeTable.Columns.Add(column);

            if (mGradient.NumberOfPumps > 2) {
                String columnHeaderTextEluentC = (mGradient.EluentC == String.Empty ? "Eluent C" : mGradient.EluentC) +
                                                 " [%]";
                column = new DataGridViewTextBoxColumn {
                    DataPropertyName = nameof(GradientLine.EluentCPercentage),
                    HeaderText = columnHeaderTextEluentC,
                    DefaultCellStyle = {Format = ""}
                };
                dataGridViewGradientTimeTable.Columns.Add(column);
            }

            if (mGradient.NumberOfPumps > 3) {
                String columnHeaderTextEluentD = (mGradient.EluentD == String.Empty ? "Eluent D" : mGradient.EluentD) +
                                                 " [%]";
                column = new DataGridViewTextBoxColumn {
                    DataPropertyName = nameof(GradientLine.EluentDPercentage),
                    HeaderText = columnHeaderTextEluentD,
                    DefaultCellStyle = {Format = ""}
                };
                dataGridViewGradientTimeTable.Columns.Add(column);
            }

            // Curve is picked from a combo box filled from EnumCollection<Curve>.DataSource,
            // showing its Name member and storing its Value member into GradientLine.Curve.
            var columnCurve = new DataGridViewComboBoxColumn {
                DataPropertyName = nameof(GradientLine.Curve),
                HeaderText = "Curve",
                DisplayMember = "Name",
                ValueMember = "Value",
                DataSource = new BindingSource(EnumCollection<Curve>.DataSource, null)
            };
            dataGridViewGradientTimeTable.Columns.Add(columnCurve);

            column = new DataGridViewTextBoxColumn {
                DataPropertyName = nameof(GradientLine.Flow),
                HeaderText = "Flow [ml/min]",
                DefaultCellStyle = {Format = "n3"}
            };
            dataGridViewGradientTimeTable.Columns.Add(column);

            // Binding happens after all columns exist so each column attaches to its
            // DataPropertyName.
            dataGridViewGradientTimeTable.DataSource = GradientTimeTableData.TimeTable;
        }

        /// <summary>
        /// Runs for every notification of the time table: added items get the gradient, then both
        /// point lists are rebuilt from the whole table and both charts rebound.
        /// </summary>
        private void TimeTable_ListChanged(Object sender, ListChangedEventArgs e) {
            var binding = sender as BindingList<GradientLine>;

            if (binding != null) {
                if (e.ListChangedType == ListChangedType.ItemAdded) {
                    binding[e.NewIndex].Gradient = mGradient;
                }

                UpdateChartBoundLists(binding);
                chartGradient.DataBind();
                chartFlow.DataBind();
            }
        }

        /// <summary>
        /// Rebuilds the percentage points: the first line and any line whose percentages match the
        /// previous one, or whose time equals it, give one point; a line that changes percentages
        /// over a non-zero time gives its curve points.
        /// </summary>
        private void UpdateChartBoundEluentPercentageList(BindingList<GradientLine> gradientLines) {
            // Notifications are turned off while filling so the chart is not updated after each
            // single add, and turned back on in finally so an exception cannot leave them off.
            mEluentPercentageList.RaiseListChangedEvents = false;
            try {
                mEluentPercentageList.Clear();

                for (Int32 index = 0; index < gradientLines.Count; index++) {
                    if (index > 0 && (gradientLines[index].EluentAPercentage !=
                                      gradientLines[index - 1].EluentAPercentage ||
                                      gradientLines[index].EluentBPercentage !=
                                      gradientLines[index - 1].EluentBPercentage ||
                                      gradientLines[index].EluentCPercentage !=
                                      gradientLines[index - 1].EluentCPercentage ||
                                      gradientLines[index].EluentDPercentage !=
                                      gradientLines[index - 1].EluentDPercentage) &&
                        Math.Abs(gradientLines[index].Time - gradientLines[index - 1].Time) > 0) {
                        IEnumerable<EluentPercentages> points =
                            GetEluentPercentageCurvePoints(gradientLines[index - 1], gradientLines[index]);
                        foreach (EluentPercentages eluentPercentages in points) {
                            mEluentPercentageList.Add(eluentPercentages);
                        }
                    } else {
                        mEluentPercentageList.Add(new EluentPercentages {
                            Time = gradientLines[index].Time,
                            PercentageA = gradientLines[index].EluentAPercentage,
                            PercentageB = gradientLines[index].EluentBPercentage,
                            PercentageC = gradientLines[index].EluentCPercentage,
                            PercentageD = gradientLines[index].EluentDPercentage
                        });
                    }
                }
            } finally {
                mEluentPercentageList.RaiseListChangedEvents = true;
                // One reset notification replaces the many suppressed ones.
                mEluentPercentageList.ResetBindings();
            }
        }

        /// <summary>
        /// Rebuilds the flow points with the same rules as the percentage list, using only the flow
        /// of consecutive lines to decide whether a curve is needed.
        /// </summary>
        private void UpdateChartBoundFlowList(BindingList<GradientLine> gradientLines) {
            mFlowList.RaiseListChangedEvents = false;
            try {
                mFlowList.Clear();

                for (Int32 index = 0; index < gradientLines.Count; index++) {
                    // The Abs(...) > 0 checks simply test that flow and time both differ from the
                    // previous line; a line at the same time as the previous one gives a single
                    // point, so no division by a zero segment length is made.
                    if (index > 0 && Math.Abs(gradientLines[index].Flow - gradientLines[index - 1].Flow) > 0 &&
                        Math.Abs(gradientLines[index].Time - gradientLines[index - 1].Time) > 0) {
                        IEnumerable<Flow> points = GetFlowCurvePoints(gradientLines[index - 1], gradientLines[index]);
                        foreach (Flow flow in points) {
                            mFlowList.Add(flow);
                        }
                    } else {
                        mFlowList.Add(new Flow {
                            Time = gradientLines[index].Time,
                            Value = gradientLines[index].Flow
                        });
                    }
                }
            } finally {
                mFlowList.RaiseListChangedEvents = true;
                mFlowList.ResetBindings();
            }
        }

        /// <summary>
        /// Percentages are rebuilt before flow; the two lists are independent, so the order does
        /// not change the result.
        /// </summary>
        private void UpdateChartBoundLists(BindingList<GradientLine> gradientLines) {
            UpdateChartBoundEluentPercentageList(gradientLines);
            UpdateChartBoundFlowList(gradientLines);
        }

        #endregion


        /// <summary>
        /// One point of the percentage chart; the property names are referenced through nameof in
        /// the series bindings, so renaming one renames the binding too.
        /// </summary>
        internal class EluentPercentages {
            public Int32 PercentageA { get; set; }

            public Int32 PercentageB { get; set; }

            public Int32 PercentageC { get; set; }

            public Int32 PercentageD { get; set; }

            public Single Time { get; set; }
        }

        /// <summary>
        /// One point of the flow chart, with time in minutes and the flow value.
        /// </summary>
        internal class Flow {
            public Single Time { get; set; }

            public Single Value { get; set; }
        }
    }
}
