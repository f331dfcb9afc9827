/*
 * Edits the ordered entry list of a MethodBaseTypeTimetable in an Infragistics UltraGrid bound
 * through a BindingSource, with matching buttons and context menu items for add, remove, clear,
 * cut, copy, paste and move. SetFunctionList fills the Function column's value list with the
 * allowed entry types. SetData binds a timetable, removes entries whose type has no mapping and
 * listens for MaxTimeTableEntries changes; both setters then refresh the time format and the
 * button states. Each row operation changes the entry list and ends in UpdateUI, which recomputes
 * enabled states from read-only mode, the clipboard list, the row limit and the selection.
 * Parameters are edited in a per-function editor control that is created by reflection, shown
 * through a hidden dropdown button on the Parameter column's text editor, and disposed when it
 * closes.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using DriverBaseBO;
    using FlexCubeMethod.Virgo.AmperometricDetector;
    using FlexCubeMethod.Virgo.ConductivityDetector;
    using FlexCubeMethod.Virgo.Gradient;
    using FlexCubeMethod.Alias.AliasMove;
    using FlexCubeMethod.Dosino;
    using FlexCubeMethod.RemoteBox;
    using Method;

    /// <summary>
    /// Represents a control for editing a timetable.
    /// </summary>
    public class TimeTableUserCtrl : CommonBaseControl
    {
        /// <summary>
        /// Connects the grid to the entry list. The constructor creates it; SetData later points
        /// its DataSource at the timetable's own TimetableEntry collection, so grid edits change
        /// that collection directly.
        /// </summary>
        private readonly BindingSource entryListBindingSource;
        /// <summary>
        /// Editor control shown in the Parameter dropdown. TextEditor_BeforeEditorButtonDropDown
        /// sets it, and AfterEditorButtonCloseUp clears it when the closing control is this one.
        /// </summary>
        private Control activeTimeTableEntryEditor;
        private ComponentResourceManager componentResourceManager;
        private IContainer components;
        private ContextMenuStrip contextMenuStripTimeTable;
        /// <summary>
        /// When non-null, AddRow creates entries of this type; when null, AddRow uses the type of
        /// the first function mapping.
        /// </summary>
        private Type defaultEntryType;
        /// <summary>
        /// Set to true by MoveUp and MoveDown while rows are moved, so that
        /// TimeTableUltraGrid_InitializeRow skips DisableParallelCell for rows the move
        /// re-initializes.
        /// </summary>
        private bool disableUpdate;
        /// <summary>
        /// Mappings between entry types and captions or editors. The order matters: the first
        /// mapping is used for new rows and for the time unit. Entries whose exact type is missing
        /// from this list are removed by UpdateTimetableEntries.
        /// </summary>
        private List<TimetableFunctionMapping> functionList;
        /// <summary>
        /// Stays null until SetData is called; several methods return early or keep buttons enabled
        /// while it is null.
        /// </summary>
        private MethodBaseTypeTimetable timeTable;
        private UltraGrid timeTableUltraGrid;
        /// <summary>
        /// Entries produced by CopyRow. PasteRow builds new instructions from these items rather
        /// than inserting them, so one copy can be pasted several times. Paste is enabled only
        /// while this list is non-empty.
        /// </summary>
        private readonly List<TimeTableEntryBaseType> clipList = new List<TimeTableEntryBaseType>();
        /// <summary>
        /// Zero-size placeholder that sits on the dropdown button whenever no entry editor is
        /// attached. AfterEditorButtonCloseUp puts it back before it disposes the real editor.
        /// </summary>
        private readonly UserControl dummyControl = new UserControl();
        private ToolStripMenuItem toolStripMenuItemAdd;
        private ToolStripMenuItem toolStripMenuItemClearAll;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemCut;
        private ToolStripMenuItem toolStripMenuItemDown;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ToolStripMenuItem toolStripMenuItemRemove;
        private ToolStripMenuItem toolStripMenuItemUp;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private UltraButton ultraButtonAdd;
        private UltraButton ultraButtonClearAll;
        private UltraButton ultraButtonCopy;
        private UltraButton ultraButtonCut;
        private UltraButton ultraButtonDown;
        private UltraButton ultraButtonPaste;
        private UltraButton ultraButtonRemove;
        private UltraButton ultraButtonUp;
        private UltraGroupBox ultraGroupBoxButtons;
        private UltraTextEditor ultraTextEditor1;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeTableUserCtrl"/> class.
        /// </summary>
        public TimeTableUserCtrl()
        {
            // Must run first, because every statement below uses controls that InitializeComponent
            // creates.
            this.InitializeComponent();

            // ReSharper disable once LocalizableElement
            this.timeTableUltraGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left |
                                             AnchorStyles.Right;
            this.ultraGroupBoxButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Until SetData supplies the timetable's list, an empty BindingList of the entry base
            // type gives the grid a list of the right element type to bind to.
            this.entryListBindingSource = this.CreateBindingSource();
            this.entryListBindingSource.DataSource = new BindingList<TimeTableEntryBaseType>();
            this.timeTableUltraGrid.DataSource = this.entryListBindingSource;
            // Hooked here rather than in InitializeComponent. It handles the unmodified Delete key
            // with a confirmation prompt.
            this.timeTableUltraGrid.KeyDown += this.TimeTableUltraGrid_KeyDown;
            // The Time column is hidden from the user, but UpdateTimeColumn still writes 1..n into
            // it, and those values decide the list order.
            this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Time"].Hidden = true;
            this.disableUpdate = false;
        }

        /// <summary>
        /// Gets or sets the configuration object.
        /// </summary>
        /// <value>
        /// The configuration object.
        /// </value>
        public ConfigurationObject ConfigurationObject { get; set; }

        /// <summary>
        /// Gets a value indicating whether this control is in read only mode.
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Gets or sets the name of the function.
        /// </summary>
        /// <value>The name of the function.</value>
        public string FunctionName { get; set; }

        /// <see cref="CommonBaseControl.Refresh"/>
        public override void Refresh()
        {
            // Refreshes the base control first and then redraws the grid, which is a separate
            // child control.
            base.Refresh();
            this.timeTableUltraGrid.Refresh();
        }

        /// <summary>
        /// Sets the timetable.
        /// </summary>
        /// <param name="timetable">The timetable.</param>
        public void SetData(MethodBaseTypeTimetable timetable)
        {
            // Clears any leftover move flag so that InitializeRow processes the rows of the new
            // list.
            this.disableUpdate = false;
            if (this.timeTable != null)
            {
                // Detaches from the previous timetable's configuration, so a timetable that has
                // been replaced can no longer trigger UpdateUI through its MaxTimeTableEntries
                // changes.
                this.timeTable.Root.Configuration.PropertyChanged -= this.Configuration_PropertyChanged;
            }

            this.timeTable = timetable;
            // From here on, the grid rows are the timetable's own entries: adding, deleting or
            // replacing a row changes timetable.TimetableEntry.
            this.entryListBindingSource.DataSource = this.timeTable.TimetableEntry;
            // Only MaxTimeTableEntries changes matter; Configuration_PropertyChanged ignores every
            // other property.
            this.timeTable.Root.Configuration.PropertyChanged += this.Configuration_PropertyChanged;
            this.SetTimeUnit();
            // When SetFunctionList has not been called yet, functionList is null, no entry finds a
            // mapping, and every entry is removed. Callers therefore need to set the function list
            // before the data.
            this.UpdateTimetableEntries();
            // Runs last, after unmapped entries have been removed, so the row-limit and selection
            // checks see the final row count.
            this.UpdateUI();
        }

        /// <summary>
        /// Sets the type of the default entry.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetDefaultEntryType(Type type)
        {
            // AddRow reads this value only when it creates a new entry.
            this.defaultEntryType = type;
        }

        /// <summary>
        /// Sets the function list.
        /// </summary>
        /// <param name="list">The list.</param>
        public void SetFunctionList(List<TimetableFunctionMapping> list)
        {
            this.functionList = list;
            // Leaves the layout with a single value list, the one built below from the mappings.
            this.timeTableUltraGrid.DisplayLayout.ValueLists.Clear();
            ValueList valList = this.timeTableUltraGrid.DisplayLayout.ValueLists.Add();

            foreach (TimetableFunctionMapping mapping in this.functionList)
            {
                // The stored value is the entry type's ToString (its full name) and the displayed
                // text is the caption. GetMappingForFunctionType matches cell values against the
                // same string.
                valList.ValueListItems.Add(mapping.FunctionType.ToString(), mapping.FunctionCaption);
            }

            // Each Function cell offers exactly the mapped types as a dropdown.
            this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Function"].ValueList = valList;
            // If no timetable is set yet, the next calls return early or only update button
            // states. If a timetable is already bound, entries with unmapped types are removed
            // now.
            this.SetTimeUnit();
            this.UpdateTimetableEntries();
            this.UpdateUI();
        }

        /// <summary>
        /// Sets the read only mode.
        /// </summary>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        public void SetReadOnlyMode(bool readOnly)
        {
            // The new mode takes effect on buttons, menu items and column activation through
            // UpdateUI.
            this.ReadOnly = readOnly;
            this.UpdateUI();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which owns the context menu, before the base
            // class disposes the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <see cref="UserControl.OnLoad"/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The context menu is assigned at load time rather than in InitializeComponent, and it
            // offers the same operations as the buttons.
            this.ContextMenuStrip = this.contextMenuStripTimeTable;
            this.dummyControl.Width = 0;
            this.dummyControl.Height = 0;
            // Creates a dropdown button that the user cannot see or press. Code opens it with
            // DropDown(), and its Control is swapped between dummyControl and the entry editor for
            // the active row.
            DropDownEditorButton button = new DropDownEditorButton
            {
                Control = this.dummyControl,
                Visible = false
            };
            // Several handlers cast ButtonsRight[0] to DropDownEditorButton, so this button has to
            // stay the first right-hand button of the editor.
            this.ultraTextEditor1.ButtonsRight.Add(button);
            this.ultraTextEditor1.BeforeEditorButtonDropDown += this.TextEditor_BeforeEditorButtonDropDown;
            this.ultraTextEditor1.AfterEditorButtonCloseUp += this.AfterEditorButtonCloseUp;
            // Parameter cells are edited through ultraTextEditor1, which links the grid cells to
            // the dropdown editing above.
            this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Parameter"].EditorComponent = this.ultraTextEditor1;
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        protected void UpdateUI()
        {
            // In read-only mode, every button and menu item is disabled and no column accepts
            // input, whatever the selection or clipboard state.
            if (this.ReadOnly)
            {
                // No editable UI Apllied on non editable data
                this.ultraButtonAdd.Enabled = false;
                this.ultraButtonRemove.Enabled = false;
                this.ultraButtonClearAll.Enabled = false;
                this.ultraButtonCut.Enabled = false;
                this.ultraButtonCopy.Enabled = false;
                this.ultraButtonPaste.Enabled = false;
                this.ultraButtonUp.Enabled = false;
                this.ultraButtonDown.Enabled = false;

                // context menu
                this.toolStripMenuItemAdd.Enabled = false;
                this.toolStripMenuItemRemove.Enabled = false;
                this.toolStripMenuItemClearAll.Enabled = false;
                this.toolStripMenuItemCut.Enabled = false;
                this.toolStripMenuItemCopy.Enabled = false;
                this.toolStripMenuItemPaste.Enabled = false;
                this.toolStripMenuItemUp.Enabled = false;
                this.toolStripMenuItemDown.Enabled = false;

                // Grid Controls
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Time"].CellActivation =
                    Activation.Disabled;
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Parallel"].CellActivation =
                    Activation.Disabled;
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Function"].CellActivation =
                    Activation.Disabled;
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Parameter"].CellActivation =
                    Activation.Disabled;
            }
            else
            {
                // Time stays disabled even in edit mode, because its values come only from
                // UpdateTimeColumn and AddRow.
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Time"].CellActivation =
                    Activation.Disabled;
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Parallel"].CellActivation =
                    Activation.AllowEdit;
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Function"].CellActivation = 
                    Activation.AllowEdit;
                // Parameter becomes AllowEdit here, but TimeTableUltraGrid_AfterEnterEditMode
                // leaves edit mode at once and opens the entry editor dropdown instead of in-place
                // typing.
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Parameter"].CellActivation = 
                    Activation.AllowEdit;

                // Paste depends only on whether CopyRow has stored anything; the row-limit branch
                // below can turn it off again.
                if (this.clipList.Count==0)
                {
                    this.ultraButtonPaste.Enabled = false;
                    this.toolStripMenuItemPaste.Enabled = false;
                }
                else
                {
                    this.ultraButtonPaste.Enabled = true;
                    this.toolStripMenuItemPaste.Enabled = true;
                }

                if (this.timeTable == null)
                {
                    // With no timetable, Add stays enabled, but AddRow returns without doing
                    // anything until SetData is called.
                    this.ultraButtonAdd.Enabled = true;
                    this.toolStripMenuItemAdd.Enabled = true;
                }
                else if (this.timeTableUltraGrid.Rows.Count >= this.timeTable.Root.Configuration.MaxTimeTableEntries)
                {
                    // Once the row count reaches the configured maximum, both adding and pasting
                    // are blocked. This overrides the Paste state set just above; for example,
                    // with a maximum of 10 and 10 rows, both are disabled.
                    this.ultraButtonPaste.Enabled = false;
                    this.toolStripMenuItemPaste.Enabled = false;
                    this.ultraButtonAdd.Enabled = false;
                    this.toolStripMenuItemAdd.Enabled = false;
                }
                else
                {
                    this.ultraButtonAdd.Enabled = true;
                    this.toolStripMenuItemAdd.Enabled = true;
                }

                // Clear All needs more than one row. With zero or one row the move controls are
                // also turned off, and EnableUpDownControls below cannot turn them on again for a
                // single row (index 0 is neither above 0 nor below 0).
                if (this.timeTableUltraGrid.Rows.Count > 1)
                {
                    this.ultraButtonClearAll.Enabled = true;
                    this.toolStripMenuItemClearAll.Enabled = true;
                }
                else
                {
                    this.ultraButtonClearAll.Enabled = false;
                    this.toolStripMenuItemClearAll.Enabled = false;
                    this.ultraButtonDown.Enabled = false;
                    this.ultraButtonUp.Enabled = false;
                    this.toolStripMenuItemUp.Enabled = false;
                    this.toolStripMenuItemDown.Enabled = false;
                }

                // Either a row selection or just an active row is enough for copy, cut and remove,
                // because CopyRow and RemoveRow both handle the active row as well as the selected
                // rows.
                if (this.timeTableUltraGrid.Selected.Rows.Count > 0 ||
                    this.timeTableUltraGrid.ActiveRow != null)
                {
                    this.ultraButtonCopy.Enabled = true;
                    this.toolStripMenuItemCopy.Enabled = true;
                    this.ultraButtonCut.Enabled = true;
                    this.toolStripMenuItemCut.Enabled = true;
                    this.ultraButtonRemove.Enabled = true;
                    this.toolStripMenuItemRemove.Enabled = true;
                    // The move controls depend on the first selected row alone, so an active row
                    // without a selection leaves them disabled.
                    this.EnableUpDownControls();
                }
                else
                {
                    this.ultraButtonCopy.Enabled = false;
                    this.toolStripMenuItemCopy.Enabled = false;
                    this.ultraButtonCut.Enabled = false;
                    this.toolStripMenuItemCut.Enabled = false;
                    this.ultraButtonRemove.Enabled = false;
                    this.toolStripMenuItemRemove.Enabled = false;
                    this.ultraButtonDown.Enabled = false;
                    this.ultraButtonUp.Enabled = false;
                    this.toolStripMenuItemUp.Enabled = false;
                    this.toolStripMenuItemDown.Enabled = false;
                }
            }

            // Re-applies any column sort without regrouping, so a sort stays in effect after the
            // row states change.
            this.timeTableUltraGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
        }

        /// <summary>
        /// Appends one entry of the default type, or of the first mapping's type, then makes it the
        /// active row. Time is set to the next number, and an Index on the instruction may be
        /// replaced by one of the GetLowest helpers.
        /// </summary>
        private void AddRow()
        {
            // A timetable is needed to create instructions, and a non-empty function list is
            // needed for the fallback type.
            if (this.timeTable == null || this.functionList == null || this.functionList.Count <= 0)
            {
                return;
            }

            TimeTableEntryBaseType timeTableEntryBaseType = this.defaultEntryType == null ? 
                this.timeTable.CreateInstruction(this.functionList[0].FunctionType) : 
                this.timeTable.CreateInstruction(this.defaultEntryType);
            // Numbers the new entry after the existing ones; with 3 entries, the new entry gets
            // Time 4.
            timeTableEntryBaseType.Time = this.timeTable.TimetableEntry.Count + 1;

            // Instruction types that carry an Index are adjusted through the helper for their
            // device group. The measure instructions use the detector helpers, the Dosino
            // instructions use GetLowestDosinoMSBPort, and the line instructions use
            // GetLowestRemoteboxMSBPort. Other types keep the Index that CreateInstruction gave
            // them.
            if (timeTableEntryBaseType is MeasureConductivity)
            {
                MeasureConductivity mcInstruction = (MeasureConductivity)timeTableEntryBaseType;
                mcInstruction.Index = this.GetLowestConductivityDetectorIndex(mcInstruction.Index);
            }
            else if (timeTableEntryBaseType is MeasureCurrent)
            {
                MeasureCurrent mcInstruction = (MeasureCurrent)timeTableEntryBaseType;
                mcInstruction.Index = this.GetLowestAmperometricDetectorIndex(mcInstruction.Index);
            }
            else if (timeTableEntryBaseType is MeasureCharge)
            {
                MeasureCharge mcInstruction = (MeasureCharge)timeTableEntryBaseType;
                mcInstruction.Index = this.GetLowestAmperometricDetectorIndex(mcInstruction.Index);
            }
            else if (timeTableEntryBaseType is Aspirate)
            {
                Aspirate aspInstruction = (Aspirate)timeTableEntryBaseType;
                aspInstruction.Index = this.GetLowestDosinoMSBPort(aspInstruction.Index);
            }
            else if (timeTableEntryBaseType is ChangePort)
            {
                ChangePort chpInstruction = (ChangePort)timeTableEntryBaseType;
                chpInstruction.Index = this.GetLowestDosinoMSBPort(chpInstruction.Index);
            }
            else if (timeTableEntryBaseType is Dose)
            {
                Dose doseInstruction = (Dose)timeTableEntryBaseType;
                doseInstruction.Index = this.GetLowestDosinoMSBPort(doseInstruction.Index);
            }
            else if (timeTableEntryBaseType is Eject)
            {
                Eject ejectInstruction = (Eject)timeTableEntryBaseType;
                ejectInstruction.Index = this.GetLowestDosinoMSBPort(ejectInstruction.Index);
            }
            else if (timeTableEntryBaseType is Empty)
            {
                Empty emptyInstruction = (Empty)timeTableEntryBaseType;
                emptyInstruction.Index = this.GetLowestDosinoMSBPort(emptyInstruction.Index);
            }
            else if (timeTableEntryBaseType is Fill)
            {
                Fill fillInstruction = (Fill)timeTableEntryBaseType;
                fillInstruction.Index = this.GetLowestDosinoMSBPort(fillInstruction.Index);
            }
            else if (timeTableEntryBaseType is ScanLines)
            {
                ScanLines slInstruction = (ScanLines)timeTableEntryBaseType;
                slInstruction.Index = this.GetLowestRemoteboxMSBPort(slInstruction.Index);
            }
            else if (timeTableEntryBaseType is SetLines)
            {
                SetLines slInstruction = (SetLines)timeTableEntryBaseType;
                slInstruction.Index = this.GetLowestRemoteboxMSBPort(slInstruction.Index);
            }

            // Adding the entry to the bound list makes the grid show a new last row, which the
            // next line activates.
            this.timeTable.TimetableEntry.Add(timeTableEntryBaseType);
            // This relies on the new entry being the last grid row, which holds while the list is
            // in Time order and no other sort is applied.
            this.timeTableUltraGrid.ActiveRow = this.timeTableUltraGrid.Rows[this.timeTableUltraGrid.Rows.Count - 1];
            // Gives the grid focus, so the new active row is highlighted and keyboard input goes
            // to it.
            this.timeTableUltraGrid.Select();
            this.UpdateUI();
        }

        /// <summary>
        /// Takes a 1-based port and compares port - 1 with the string Index of detectors named
        /// "Detector". If such a detector exists at that index, the port is returned unchanged.
        /// Otherwise the method returns the first detector's Index, in ordinal string order, plus
        /// one. For example, port 1 with detectors "1" and "2": no "0" exists, "1" sorts first, and
        /// the result is 2. At least one such detector must exist, and its Index must parse as an
        /// integer.
        /// </summary>
        private int GetLowestConductivityDetectorIndex(int detectorPort)
        {
            int detectorIndex = detectorPort - 1;
            int returnConductivityDetectorPort;
            // The flag is true when a detector named "Detector" exists at the zero-based index,
            // which is the case where the given port is kept.
            bool isConductivityDetectorFreeAtIndex = this.ConfigurationObject.Detectors
                .Exists(det => det.Name == "Detector" &&
                               det.Index == detectorIndex.ToString());

            if (isConductivityDetectorFreeAtIndex)
            {
                returnConductivityDetectorPort = detectorPort;
            }
            else
            {
                // determine the free port with smallest index.
                List<InstrumentDetector> listOfPredefinedConductivityDetectors = this.ConfigurationObject.Detectors
                    .FindAll(det => det.Name == "Detector");
                // Sorts with an ordinal comparison of the Index strings rather than a numeric one
                // before the first item is taken.
                listOfPredefinedConductivityDetectors.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
                // Turns the zero-based Index string back into a 1-based port by adding one.
                returnConductivityDetectorPort = int.Parse(listOfPredefinedConductivityDetectors[0].Index) + 1;
            }
            return returnConductivityDetectorPort;
        }

        /// <summary>
        /// Same procedure as GetLowestConductivityDetectorIndex, but for detectors named
        /// "VADetector". It is used for both MeasureCurrent and MeasureCharge. Example: port 2 with
        /// VADetectors "0" and "3" has no "1", so the result is 0 + 1 = 1.
        /// </summary>
        private int GetLowestAmperometricDetectorIndex(int detectorPort)
        {
            int detectorIndex = detectorPort - 1;
            int returnAmperometricDetectorPort;
            // True when a "VADetector" is configured at index port - 1, which keeps the requested
            // port.
            bool isAmperometricDetectorFreeAtIndex = this.ConfigurationObject.Detectors
                .Exists(det => det.Name == "VADetector" &&
                               det.Index == detectorIndex.ToString());

            if (isAmperometricDetectorFreeAtIndex)
            {
                returnAmperometricDetectorPort = detectorPort;
            }
            else
            {
                // determine the free port with smallest index.
                List<InstrumentDetector> listOfPredefinedAmperometricDetectors = this.ConfigurationObject.Detectors
                    .FindAll(det => det.Name == "VADetector");
                // Orders the "VADetector" entries by ordinal comparison of their Index strings
                // before the first one is taken.
                listOfPredefinedAmperometricDetectors.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
                returnAmperometricDetectorPort = int.Parse(listOfPredefinedAmperometricDetectors[0].Index) + 1;
            }
            return returnAmperometricDetectorPort;
        }

        /// <summary>
        /// Same procedure as the detector helpers, applied to MsbDevices whose Type is "800". A
        /// device at index msbPort - 1 keeps the port; otherwise the first such device's Index, in
        /// ordinal order, plus one is returned. Example: port 3 with devices "0" and "1" has no
        /// "2", so the result is 1. At least one such device must exist.
        /// </summary>
        private int GetLowestDosinoMSBPort(int msbPort)
        {
            int portIndex = msbPort - 1;
            int returnDosinoMSBPort;
            bool isMSBFreeAtIndex = this.ConfigurationObject.MsbDevices
                .Exists(dev => dev.Type == "800" && dev.Index == portIndex.ToString());

            if (isMSBFreeAtIndex)
            {
                returnDosinoMSBPort = msbPort;
            }
            else
            {
                // determine the free port with smallest index.
                List<InstrumentMsbDevice> listOfPredefinedMSBDevices = this.ConfigurationObject.MsbDevices
                    .FindAll(dev => dev.Type == "800");
                // Ordinal comparison of the Index strings decides which device counts as the
                // lowest.
                listOfPredefinedMSBDevices.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
                returnDosinoMSBPort = int.Parse(listOfPredefinedMSBDevices[0].Index) + 1;
            }
            return returnDosinoMSBPort;
        }

        /// <summary>
        /// Same procedure as GetLowestDosinoMSBPort, but for MsbDevices whose Type is "770"; it is
        /// used for ScanLines and SetLines. Example: port 1 with only device "4" gives 5.
        /// </summary>
        private int GetLowestRemoteboxMSBPort(int msbPort)
        {
            int portIndex = msbPort - 1;
            int returnRemoteboxMSBPort;
            bool isMSBFreeAtIndex = this.ConfigurationObject.MsbDevices
                .Exists(dev => dev.Type == "770" && dev.Index == portIndex.ToString());

            if (isMSBFreeAtIndex)
            {
                returnRemoteboxMSBPort = msbPort;
            }
            else
            {
                // determine the free port with smallest index.
                List<InstrumentMsbDevice> listOfPredefinedMSBDevices = this.ConfigurationObject.MsbDevices
                    .FindAll(dev => dev.Type == "770");
                // Ordinal ordering of the Index strings; the first item after sorting supplies the
                // returned port.
                listOfPredefinedMSBDevices.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
                returnRemoteboxMSBPort = int.Parse(listOfPredefinedMSBDevices[0].Index) + 1;
            }

            return returnRemoteboxMSBPort;
        }

        /// <summary>
        /// Runs when the Parameter dropdown closes. It commits pending grid edits, detaches the
        /// entry editor from the dropdown button, and disposes that editor. The next dropdown then
        /// creates a fresh editor for whatever row is active.
        /// </summary>
        private void AfterEditorButtonCloseUp(object sender, EditorButtonEventArgs e)
        {
            // Commits pending cell changes to the bound entries first, so values the editor wrote
            // into the grid are kept.
            this.timeTableUltraGrid.UpdateData();
            UltraTextEditor edit = sender as UltraTextEditor;
            // Without the hidden dropdown button there is no editor to detach.
            if (edit == null || edit.ButtonsRight == null || edit.ButtonsRight.Count <= 0)
            {
                return;
            }

            DropDownEditorButton ddButton = edit.ButtonsRight[0] as DropDownEditorButton;
            if (ddButton == null)
            {
                return;
            }

            UserControl ctrl = ddButton.Control as UserControl;
            // Clears the shared reference only when the closing control is the tracked editor.
            if (ctrl == this.activeTimeTableEntryEditor)
            {
                this.activeTimeTableEntryEditor = null;
            }

            // The dummy goes back on the button before the editor is disposed, so the button is
            // never left holding a disposed control.
            ddButton.Control = this.dummyControl;
            // The shared placeholder must stay alive for later dropdowns, so it is never disposed
            // here; a null control needs nothing either.
            if (Equals(ctrl, this.dummyControl) || ctrl == null)
            {
                return;
            }

            ctrl.Dispose();
        }

        /// <summary>
        /// Deletes every grid row without the grid's confirmation prompt; through the binding this
        /// empties the timetable's entry list. Neither the clipboard nor Time numbering is touched.
        /// </summary>
        private void ClearTimeTable()
        {
            foreach (object entry in this.timeTableUltraGrid.Rows.All)
            {
                ((UltraGridRow)entry).Delete(false);
            }

            // With no rows left, UpdateUI disables Clear All, the move controls and the
            // row-dependent actions.
            this.UpdateUI();
        }

        /// <summary>
        /// Reacts only to MaxTimeTableEntries, because that property feeds the Add and Paste limit
        /// in UpdateUI.
        /// </summary>
        private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName != "MaxTimeTableEntries")
            {
                return;
            }

            this.UpdateUI();
        }

        /// <summary>
        /// Replaces the clipboard list with instructions built from the selected rows plus the
        /// active row. They are kept in timetable order, and the active row is not counted twice.
        /// </summary>
        private void CopyRow()
        {
            // Clears first, so copying with nothing selected empties the clipboard and disables
            // Paste.
            this.clipList.Clear();

            List<int> indices = new List<int>();
            foreach (UltraGridRow row in this.timeTableUltraGrid.Selected.Rows)
            {
                // ListIndex is the position in the bound list. Negative values are skipped.
                int index = row.ListIndex;
                if (index >= 0)
                {
                    indices.Add(index);
                }
            }

            if (this.timeTableUltraGrid.ActiveRow != null)
            {
                int index = this.timeTableUltraGrid.ActiveRow.ListIndex;
                // The active row is added only if it is not already among the selected rows, so it
                // is not copied twice.
                if (!indices.Contains(index) && index >= 0)
                {
                    indices.Add(index);
                }
            }

            // Sorting makes the clipboard follow list order rather than selection order; selecting
            // rows 4 and then 1 copies entry 1 before entry 4.
            indices.Sort();

            foreach (int i in indices)
            {
                if (i >= 0)
                {
                    // Stores what CreateInstruction returns for each entry rather than the grid
                    // row itself.
                    this.clipList.Add(this.timeTable.CreateInstruction(this.timeTable.TimetableEntry[i]));
                }
            }

            this.UpdateUI();
        }

        /// <summary>
        /// Copies first, because RemoveRow deletes the same active and selected rows that CopyRow
        /// just read.
        /// </summary>
        private void CutRow()
        {
            this.CopyRow();
            this.RemoveRow();
        }

        /// <summary>
        /// Sets the Parallel cell of one row from the entry's Function name. For the listed Dosino,
        /// Move and AliasMove functions, and for Fill unless its device type is DoseInGradient, the
        /// cell is left editable (AllowEdit). For every other function, the cell is NoEdit and its
        /// value is forced: true for DoseInGradient, false otherwise.
        /// </summary>
        private void DisableParallelCell(int row)
        {
            // Returns early when row is greater than the grid row count or the entry count.
            if (this.timeTableUltraGrid.Rows.Count < row || 
                this.timeTable.TimetableEntry.Count < row)
            {
                return;
            }

            TimeTableEntryBaseType entry = this.timeTable.TimetableEntry[row];
            bool enabled = true;
            bool value = false;

            // Function holds the entry type's full name; a null entry falls to the default branch
            // and keeps enabled = true and value = false.
            switch (entry?.Function)
            {
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.Move":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare":
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.AliasMove":
                {
                    // These functions end with enabled = false, which below means the user may set
                    // Parallel.
                    enabled = false;
                    break;
                }
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill":
                {
                    // A Fill entry starts as Default and is looked up by its Index in the
                    // configuration. Only a DoseInGradient device type leaves enabled = true.
                    InstrumentMsbDevice.MsbDeviceType deviceType = InstrumentMsbDevice.MsbDeviceType.Default;
                    if (entry is Fill fill)
                    {
                        int index = fill.Index;
                        deviceType = this.ConfigurationObject.MsbDeviceType(index);
                    }
                    if (deviceType != InstrumentMsbDevice.MsbDeviceType.DoseInGradient)
                    {
                        enabled = false;
                    }
                    break;
                }
                case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient":
                {
                    // DoseInGradient rows get a Parallel value of true that the user cannot
                    // change.
                    value = true;
                    break;
                }
            }

            // Cells is keyed by the column key, the same key InitGrid uses.
            UltraGridCell parallelCell = this.timeTableUltraGrid.Rows[row].Cells["Parallel"];
            if (parallelCell == null)
            {
                return;
            }

            // enabled = true locks the cell and writes the forced value; for example, a
            // MeasureConductivity row becomes NoEdit with Parallel false.
            if (enabled)
            {
                parallelCell.Activation = Activation.NoEdit;
                parallelCell.Value = value;
            }
            else
            {
                parallelCell.Activation = Activation.AllowEdit;
            }
        }

        /// <summary>
        /// Up needs the first selected row to be below the top; Down needs it to be above the last
        /// row. Example: with 5 rows and index 4 selected, Up is enabled and Down is disabled. The
        /// active row is ignored.
        /// </summary>
        private void EnableUpDownControls()
        {
            if (this.timeTableUltraGrid.Selected.Rows.Count > 0 && this.timeTableUltraGrid.Selected.Rows[0].Index > 0)
            {
                this.ultraButtonUp.Enabled = true;
                this.toolStripMenuItemUp.Enabled = true;
            }
            else
            {
                this.ultraButtonUp.Enabled = false;
                this.toolStripMenuItemUp.Enabled = false;
            }

            if (this.timeTableUltraGrid.Selected.Rows.Count > 0 &&
                this.timeTableUltraGrid.Selected.Rows[0].Index < this.timeTableUltraGrid.Rows.Count - 1)
            {
                this.ultraButtonDown.Enabled = true;
                this.toolStripMenuItemDown.Enabled = true;
            }
            else
            {
                this.ultraButtonDown.Enabled = false;
                this.toolStripMenuItemDown.Enabled = false;
            }
        }

        /// <summary>
        /// Linear search by ObjectID. It returns null when no timetable is bound or no entry
        /// matches. The grid's hidden ObjectID column is how handlers find the entry behind a row.
        /// </summary>
        private TimeTableEntryBaseType GetEntryByObjectID(string aObjectID)
        {
            if (this.timeTable != null)
            {
                foreach (TimeTableEntryBaseType entry in this.timeTable.TimetableEntry)
                {
                    if (entry.ObjectID == aObjectID)
                    {
                        return entry;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches a cell value against each mapping's type string, the same string SetFunctionList
        /// stores in the value list. It returns null for a non-string value or when nothing
        /// matches. functionList must already be set.
        /// </summary>
        private TimetableFunctionMapping GetMappingForFunctionType(object value)
        {
            string val = value as string;
            foreach (TimetableFunctionMapping mapping in this.functionList)
            {
                if (mapping.FunctionType.ToString() == val)
                {
                    return mapping;
                }
            }

            return null;
        }

        // ReSharper disable once InconsistentNaming
        private void InitGrid(UltraGridLayout ultraGridLayout)
        {
            // Sets the column order to Time, Parallel, Function, Parameter, overriding the
            // positions from InitializeComponent.
            ultraGridLayout.Bands[0].Columns["Time"].Header.VisiblePosition = 0;
            ultraGridLayout.Bands[0].Columns["Parallel"].Header.VisiblePosition = 1;
            ultraGridLayout.Bands[0].Columns["Function"].Header.VisiblePosition = 2;
            ultraGridLayout.Bands[0].Columns["Parameter"].Header.VisiblePosition = 3;
            ultraGridLayout.Bands[0].Override.SelectTypeCol = SelectType.None;
            // Extended row selection allows several rows to be selected for copy, cut and remove,
            // while column selection is turned off.
            ultraGridLayout.Bands[0].Override.SelectTypeRow = SelectType.Extended;
            ultraGridLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.True;
            // Shows data error info for the four visible columns, so errors the entries report can
            // be displayed in the cells.
            ultraGridLayout.Bands[0].Columns["Time"].SupportDataErrorInfo = DefaultableBoolean.True;
            ultraGridLayout.Bands[0].Columns["Parallel"].SupportDataErrorInfo = DefaultableBoolean.True;
            ultraGridLayout.Bands[0].Columns["Function"].SupportDataErrorInfo = DefaultableBoolean.True;
            ultraGridLayout.Bands[0].Columns["Parameter"].SupportDataErrorInfo = DefaultableBoolean.True;
            // An invalid Time value keeps both the value and the focus in the cell until it is
            // corrected, and Nullable.Nothing means the cell cannot be left null.
            ultraGridLayout.Bands[0].Columns["Time"].InvalidValueBehavior = InvalidValueBehavior.RetainValueAndFocus;
            ultraGridLayout.Bands[0].Columns["Time"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            ultraGridLayout.Bands[0].Columns["Time"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Double;
            ultraGridLayout.Bands[0].Columns["Parallel"].CellActivation = Activation.AllowEdit;
            ultraGridLayout.Bands[0].Columns["Function"].CellActivation = Activation.AllowEdit;
            // ActivateOnly lets a Parameter cell be activated without in-place typing. UpdateUI
            // later sets AllowEdit, and AfterEnterEditMode then diverts editing to the dropdown.
            ultraGridLayout.Bands[0].Columns["Parameter"].CellActivation = Activation.ActivateOnly;
            ultraGridLayout.Bands[0].Columns["Parallel"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridLayout.Bands[0].Columns["Function"].AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            // DropDownList restricts Function to items from the value list that SetFunctionList
            // built, and autocomplete is turned off.
            ultraGridLayout.Bands[0].Columns["Function"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;            
            // The EditButton style shows a button in each Parameter cell; editing goes through
            // ultraTextEditor1's dropdown.
            ultraGridLayout.Bands[0].Columns["Parameter"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;

            // disable sorting from the column headers
            ultraGridLayout.Bands[0].Columns["Time"].SortIndicator = SortIndicator.Disabled;
            ultraGridLayout.Bands[0].Columns["Parallel"].SortIndicator = SortIndicator.Disabled;
            ultraGridLayout.Bands[0].Columns["Function"].SortIndicator = SortIndicator.Disabled;
            ultraGridLayout.Bands[0].Columns["Parameter"].SortIndicator = SortIndicator.Disabled;

            // Shows the cell buttons all the time, not just on hover or activation.
            ultraGridLayout.Bands[0].Columns["Parallel"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridLayout.Bands[0].Columns["Function"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridLayout.Bands[0].Columns["Parameter"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

            // Hides every bound property except the four edited columns, ObjectID included, which
            // still stays readable by code through Cells["ObjectID"].
            foreach (UltraGridColumn column in ultraGridLayout.Bands[0].Columns)
            {
                if (column.Key != "Time" &&
                    column.Key != "Parallel" &&
                    column.Key != "Parameter" &&
                    column.Key != "Function")
                {
                    column.Hidden = true;
                }
            }

            // Column captions come from the localized resources rather than from the property
            // names.
            ultraGridLayout.Bands[0].Columns["Time"].Header.Caption = UIControlsResources.String_Time;
            ultraGridLayout.Bands[0].Columns["Parallel"].Header.Caption = UIControlsResources.String_Parallel;
            ultraGridLayout.Bands[0].Columns["Function"].Header.Caption = UIControlsResources.String_Function;
            ultraGridLayout.Bands[0].Columns["Parameter"].Header.Caption = UIControlsResources.String_Parameter;

            // Column widths are auto-sized from the rows currently visible.
            ultraGridLayout.Bands[0].Override.ColumnAutoSizeMode = ColumnAutoSizeMode.VisibleRows;

        }

        // ReSharper disable once LongMethod
        private void InitializeComponent()
        {
            this.components = new Container();
            this.componentResourceManager = new ComponentResourceManager(typeof(TimeTableUserCtrl));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand1 = new UltraGridBand("TimetableEntry", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("ObjectID");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Time", -1, null, 0, SortIndicator.Disabled,
                                                                   false);
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Parallel");
            UltraGridColumn ultraGridColumn4 = new UltraGridColumn("Function");
            UltraGridColumn ultraGridColumn5 = new UltraGridColumn("Parameter");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.timeTableUltraGrid = new UltraGrid();
            this.ultraButtonClearAll = new UltraButton();
            this.ultraButtonRemove = new UltraButton();
            this.ultraButtonAdd = new UltraButton();
            this.ultraGroupBoxButtons = new UltraGroupBox();
            this.ultraTextEditor1 = new UltraTextEditor();
            this.ultraButtonPaste = new UltraButton();
            this.ultraButtonCopy = new UltraButton();
            this.ultraButtonCut = new UltraButton();
            this.ultraButtonDown = new UltraButton();
            this.ultraButtonUp = new UltraButton();
            this.contextMenuStripTimeTable = new ContextMenuStrip(this.components);
            this.toolStripMenuItemAdd = new ToolStripMenuItem();
            this.toolStripMenuItemRemove = new ToolStripMenuItem();
            this.toolStripMenuItemClearAll = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItemCut = new ToolStripMenuItem();
            this.toolStripMenuItemCopy = new ToolStripMenuItem();
            this.toolStripMenuItemPaste = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripMenuItemDown = new ToolStripMenuItem();
            this.toolStripMenuItemUp = new ToolStripMenuItem();
            ((ISupportInitialize)(this.timeTableUltraGrid)).BeginInit();
            ((ISupportInitialize)(this.ultraGroupBoxButtons)).BeginInit();
            this.ultraGroupBoxButtons.SuspendLayout();
            ((ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.contextMenuStripTimeTable.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // timeTableUltraGrid
            // 
            this.componentResourceManager.ApplyResources(this.timeTableUltraGrid, "timeTableUltraGrid");
            appearance5.BackColor = SystemColors.Window;
            appearance5.BorderColor = SystemColors.InactiveCaption;
            this.timeTableUltraGrid.DisplayLayout.Appearance = appearance5;
            this.timeTableUltraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 3;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.DefaultCellValue = "0";
            this.componentResourceManager.ApplyResources(ultraGridColumn2, "ultraGridColumn2");
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.InvalidValueBehavior = InvalidValueBehavior.RetainValueAndFocus;
            ultraGridColumn2.MinWidth = 50;
            ultraGridColumn2.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            ultraGridColumn2.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn2.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn2.RowLayoutColumnInfo.PreferredCellSize = new Size(79, 16);
            ultraGridColumn2.RowLayoutColumnInfo.PreferredLabelSize = new Size(79, 24);
            ultraGridColumn2.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn2.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn2.Width = 66;
            ultraGridColumn2.ForceApplyResources = "";
            ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn3.CellActivation = Activation.Disabled;
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.MinWidth = 20;
            ultraGridColumn3.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn3.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn3.RowLayoutColumnInfo.PreferredCellSize = new Size(36, 16);
            ultraGridColumn3.RowLayoutColumnInfo.PreferredLabelSize = new Size(35, 24);
            ultraGridColumn3.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn3.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn3.Width = 40;
            ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            ultraGridColumn4.CellActivation = Activation.Disabled;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.MinWidth = 40;
            ultraGridColumn4.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn4.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn4.RowLayoutColumnInfo.PreferredCellSize = new Size(106, 16);
            ultraGridColumn4.RowLayoutColumnInfo.PreferredLabelSize = new Size(105, 24);
            ultraGridColumn4.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn4.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn4.Width = 150;
            ultraGridColumn5.AllowGroupBy = DefaultableBoolean.False;
            ultraGridColumn5.CellActivation = Activation.ActivateOnly;
            ultraGridColumn5.Header.VisiblePosition = 2;
            ultraGridColumn5.MinWidth = 50;
            ultraGridColumn5.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn5.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn5.RowLayoutColumnInfo.PreferredCellSize = new Size(297, 16);
            ultraGridColumn5.RowLayoutColumnInfo.PreferredLabelSize = new Size(98, 24);
            ultraGridColumn5.RowLayoutColumnInfo.SpanX = 7;
            ultraGridColumn5.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn5.SortIndicator = SortIndicator.Disabled;
            ultraGridColumn5.SupportDataErrorInfo = DefaultableBoolean.True;
            ultraGridColumn5.Width = 50;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            ultraGridBand1.Override.AllowAddNew = AllowAddNew.No;
            ultraGridBand1.Override.AllowDelete = DefaultableBoolean.True;
            ultraGridBand1.Override.AllowUpdate = DefaultableBoolean.True;
            ultraGridBand1.Override.RowSelectors = DefaultableBoolean.True;
            this.timeTableUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.timeTableUltraGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
            this.timeTableUltraGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.timeTableUltraGrid.DisplayLayout.EmptyRowSettings.Style = EmptyRowStyle.ExtendFirstCell;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            this.timeTableUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            this.timeTableUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.timeTableUltraGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance31.BackColor = SystemColors.ControlLightLight;
            appearance31.BackColor2 = SystemColors.Control;
            appearance31.BackGradientStyle = GradientStyle.Horizontal;
            appearance31.ForeColor = SystemColors.GrayText;
            this.timeTableUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.timeTableUltraGrid.DisplayLayout.GroupByBox.Style = GroupByBoxStyle.Compact;
            this.timeTableUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.timeTableUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = SystemColors.Window;
            appearance4.ForeColor = SystemColors.ControlText;
            this.timeTableUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            this.timeTableUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.timeTableUltraGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.timeTableUltraGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = SystemColors.Window;
            this.timeTableUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance1.BorderColor = Color.Silver;
            appearance1.TextTrimming = TextTrimming.EllipsisCharacter;
            this.timeTableUltraGrid.DisplayLayout.Override.CellAppearance = appearance1;
            this.timeTableUltraGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.timeTableUltraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = SystemColors.Control;
            appearance8.BackColor2 = SystemColors.ControlDark;
            appearance8.BackGradientAlignment = GradientAlignment.Element;
            appearance8.BackGradientStyle = GradientStyle.Horizontal;
            appearance8.BorderColor = SystemColors.Window;
            this.timeTableUltraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            this.componentResourceManager.ApplyResources(appearance10, "appearance10");
            this.timeTableUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.timeTableUltraGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.timeTableUltraGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = Color.Silver;
            this.timeTableUltraGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.timeTableUltraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.timeTableUltraGrid.DisplayLayout.Override.SelectTypeCol = SelectType.Single;
            this.timeTableUltraGrid.DisplayLayout.Override.SupportDataErrorInfo = SupportDataErrorInfo.CellsOnly;
            appearance9.BackColor = SystemColors.ControlLight;
            this.timeTableUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            this.timeTableUltraGrid.DisplayLayout.RowConnectorStyle = RowConnectorStyle.Dotted;
            this.timeTableUltraGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.timeTableUltraGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.timeTableUltraGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            this.timeTableUltraGrid.Name = "timeTableUltraGrid";
            this.timeTableUltraGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            this.timeTableUltraGrid.AfterCellActivate += this.TimeTableUltraGrid_AfterCellActivate;
            this.timeTableUltraGrid.InitializeLayout += this.TimeTableUltraGrid_InitializeLayout;
            this.timeTableUltraGrid.AfterEnterEditMode += this.TimeTableUltraGrid_AfterEnterEditMode;
            this.timeTableUltraGrid.AfterRowActivate += this.TimeTableUltraGrid_AfterRowActivate;
            this.timeTableUltraGrid.CellListSelect += this.TimeTableUltraGrid_CellListSelect;
            this.timeTableUltraGrid.AfterSelectChange += this.TimeTableUltraGrid_AfterSelectChange;
            this.timeTableUltraGrid.BeforeCellUpdate += this.TimeTableUltraGrid_BeforeCellUpdate;
            this.timeTableUltraGrid.KeyUp += this.TimeTableUltraGrid_KeyUp;
            this.timeTableUltraGrid.InitializeRow += this.TimeTableUltraGrid_InitializeRow;
            this.timeTableUltraGrid.CellChange += this.TimeTableUltraGrid_CellChange;
            // 
            // ultraButtonClearAll
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonClearAll, "ultraButtonClearAll");
            this.ultraButtonClearAll.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonClearAll.Name = "ultraButtonClearAll";
            this.ultraButtonClearAll.Click += this.UltraButtonClear_Click;
            // 
            // ultraButtonRemove
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonRemove, "ultraButtonRemove");
            this.ultraButtonRemove.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonRemove.Name = "ultraButtonRemove";
            this.ultraButtonRemove.Click += this.UltraButtonRemove_Click;
            // 
            // ultraButtonAdd
            // 
            this.ultraButtonAdd.AcceptsFocus = false;
            this.componentResourceManager.ApplyResources(this.ultraButtonAdd, "ultraButtonAdd");
            this.ultraButtonAdd.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonAdd.Name = "ultraButtonAdd";
            this.ultraButtonAdd.Click += this.UltraButtonAdd_Click;
            // 
            // ultraGroupBoxButtons
            // 
            this.componentResourceManager.ApplyResources(this.ultraGroupBoxButtons, "ultraGroupBoxButtons");
            this.ultraGroupBoxButtons.Controls.Add(this.ultraTextEditor1);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonPaste);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonCopy);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonCut);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonAdd);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonRemove);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonClearAll);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonUp);
            this.ultraGroupBoxButtons.Controls.Add(this.ultraButtonDown);
            // ReSharper disable once LocalizableElement
            this.ultraGroupBoxButtons.Name = "ultraGroupBoxButtons";
            // 
            // ultraTextEditor1
            // 
            this.componentResourceManager.ApplyResources(this.ultraTextEditor1, "ultraTextEditor1");
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            // 
            // ultraButtonPaste
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonPaste, "ultraButtonPaste");
            this.ultraButtonPaste.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonPaste.Name = "ultraButtonPaste";
            this.ultraButtonPaste.Click += this.UltraButtonPaste_Click;
            // 
            // ultraButtonCopy
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonCopy, "ultraButtonCopy");
            this.ultraButtonCopy.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonCopy.Name = "ultraButtonCopy";
            this.ultraButtonCopy.Click += this.UltraButtonCopy_Click;
            // 
            // ultraButtonCut
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonCut, "ultraButtonCut");
            this.ultraButtonCut.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonCut.Name = "ultraButtonCut";
            this.ultraButtonCut.Click += this.UltraButtonCut_Click;
            // 
            // ultraButtonDown
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonDown, "ultraButtonDown");
            this.ultraButtonDown.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonDown.Name = "ultraButtonDown";
            this.ultraButtonDown.Click += this.UltraButtonDown_Click;
            // 
            // ultraButtonUp
            // 
            this.componentResourceManager.ApplyResources(this.ultraButtonUp, "ultraButtonUp");
            this.ultraButtonUp.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.ultraButtonUp.Name = "ultraButtonUp";
            this.ultraButtonUp.Click += this.UltraButtonUp_Click;

            // 
            // contextMenuStripTimeTable
            // 
            this.contextMenuStripTimeTable.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemAdd,
            this.toolStripMenuItemRemove,
            this.toolStripMenuItemClearAll,
            this.toolStripSeparator1,
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripSeparator2,
            this.toolStripMenuItemDown,
            this.toolStripMenuItemUp});
            this.contextMenuStripTimeTable.Name = "contextMenuStripTimeTable";
            this.contextMenuStripTimeTable.ShowImageMargin = false;
            this.componentResourceManager.ApplyResources(this.contextMenuStripTimeTable, "contextMenuStripTimeTable");
            // 
            // toolStripMenuItemAdd
            // 
            this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemAdd, "toolStripMenuItemAdd");
            this.toolStripMenuItemAdd.Click += this.ToolStripMenuItemAdd_Click;
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemRemove, "toolStripMenuItemRemove");
            this.toolStripMenuItemRemove.Click += this.ToolStripMenuItemRemove_Click;
            // 
            // toolStripMenuItemClearAll
            // 
            this.toolStripMenuItemClearAll.Name = "toolStripMenuItemClearAll";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemClearAll, "toolStripMenuItemClearAll");
            this.toolStripMenuItemClearAll.Click += this.ToolStripMenuItemClearAll_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.componentResourceManager.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemCut
            // 
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
            this.toolStripMenuItemCut.Click += this.ToolStripMenuItemCut_Click;
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Click += this.ToolStripMenuItemCopy_Click;
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Click += this.ToolStripMenuItemPaste_Click;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.componentResourceManager.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemDown
            // 
            this.toolStripMenuItemDown.Name = "toolStripMenuItemDown";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemDown, "toolStripMenuItemDown");
            this.toolStripMenuItemDown.Click += this.ToolStripMenuItemDown_Click;
            // 
            // toolStripMenuItemUp
            // 
            this.toolStripMenuItemUp.Name = "toolStripMenuItemUp";
            this.componentResourceManager.ApplyResources(this.toolStripMenuItemUp, "toolStripMenuItemUp");
            this.toolStripMenuItemUp.Click += this.ToolStripMenuItemUp_Click;
            // 
            // TimeTableUserCtrl
            // 
            this.componentResourceManager.ApplyResources(this, "$this");
            // ReSharper disable once LocalizableElement
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.timeTableUltraGrid);
            this.Controls.Add(this.ultraGroupBoxButtons);
            this.Name = "TimeTableUserCtrl";
            ((ISupportInitialize)(this.timeTableUltraGrid)).EndInit();
            ((ISupportInitialize)(this.ultraGroupBoxButtons)).EndInit();
            this.ultraGroupBoxButtons.ResumeLayout(false);
            this.ultraGroupBoxButtons.PerformLayout();
            ((ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.contextMenuStripTimeTable.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Moves the first selected row down by one. It then renumbers Time and reorders the list,
        /// so the timetable follows the grid. Example: A, B, C with A moved down shows B, A, C,
        /// which get Time 1, 2 and 3, and the list becomes B, A, C.
        /// </summary>
        private void MoveDown()
        {
            // No selection, or a first selected row that is already last, means there is nothing
            // to move.
            if (this.timeTableUltraGrid.Selected.Rows.Count <= 0 || 
                this.timeTableUltraGrid.Selected.Rows[0].Index >= this.timeTableUltraGrid.Rows.Count - 1)
            {
                return;
            }

            // Keeps InitializeRow from calling DisableParallelCell while the move and the
            // renumbering re-initialize rows. It is reset at the end of the method.
            this.disableUpdate = true;
            this.timeTableUltraGrid.Rows.Move(this.timeTableUltraGrid.Selected.Rows[0],
                                              this.timeTableUltraGrid.Selected.Rows[0].Index + 1);
            this.UpdateTimeColumn();
            // Only the move buttons are refreshed here, not the whole UpdateUI, because the
            // selection and row count have not changed.
            this.EnableUpDownControls();
            this.disableUpdate = false;
        }

        /// <summary>
        /// Mirror of MoveDown: moves the first selected row up by one, then renumbers and reorders.
        /// Example: A, B, C with C moved up gives A, C, B with Time 1, 2, 3.
        /// </summary>
        private void MoveUp()
        {
            // No selection, or a first selected row already at index 0, means there is nothing to
            // move.
            if (this.timeTableUltraGrid.Selected.Rows.Count <= 0 ||
                this.timeTableUltraGrid.Selected.Rows[0].Index <= 0)
            {
                return;
            }

            // Blocks InitializeRow from changing Parallel cells while rows move, as in MoveDown.
            this.disableUpdate = true;
            this.timeTableUltraGrid.Rows.Move(this.timeTableUltraGrid.Selected.Rows[0],
                                              this.timeTableUltraGrid.Selected.Rows[0].Index - 1);

            this.UpdateTimeColumn();
            this.EnableUpDownControls();
            this.disableUpdate = false;
        }

        /// <summary>
        /// Reorder the timetable according to time, required to add method after saving
        /// </summary>
        private void OrderByTimeTimeTable()
        {
            // OrderBy is a stable sort, so entries with equal Time keep their relative order. The
            // sorted list is built before Clear, because Clear empties the source collection.
            List<TimeTableEntryBaseType> sortedEntries = this.timeTable.TimetableEntry.OrderBy(o => o.Time).ToList();
            // Clearing and re-adding through the bound collection makes the grid rebuild its rows
            // in the new order.
            this.timeTable.TimetableEntry.Clear();
            foreach (TimeTableEntryBaseType entry in sortedEntries)
            {
                this.timeTable.TimetableEntry.Add(entry);
            }
        }

        /// <summary>
        /// Inserts instructions built from the clipboard entries right after the active row, or at
        /// the end when no row is active. It stops once the configured maximum is reached, then
        /// renumbers Time and refreshes the UI.
        /// </summary>
        private void PasteRow()
        {
            UltraGridRow row = this.timeTableUltraGrid.ActiveRow;
            // With an active row at ListIndex 2, insertion starts at 3; with no active row, the
            // null propagates to ?? and the row count is used, which appends.
            int index = row?.ListIndex + 1 ?? 
                        this.timeTableUltraGrid.Rows.Count;

            foreach (TimeTableEntryBaseType each in this.clipList)
            {
                // Checked before each insert. For example, with a maximum of 10, 9 entries and 3
                // clipboard items, only one item is pasted.
                if (this.timeTable.TimetableEntry.Count >= this.timeTable.Root.Configuration.MaxTimeTableEntries)
                {
                    break;
                }

                // The clipboard keeps its own items; each paste inserts what CreateInstruction
                // returns for them, in clipboard order.
                TimeTableEntryBaseType entry = this.timeTable.CreateInstruction(each);
                this.timeTable.TimetableEntry.Insert(index++, entry);
            }

            if (this.timeTableUltraGrid.ActiveRow != null)
            {
                // Deselects the previously active row, so the rows that were just inserted are not
                // mixed with a stale selection.
                this.timeTableUltraGrid.ActiveRow.Selected = false;
            }

            // Renumbering gives the inserted entries their positional Time values before the list
            // is reordered by Time.
            this.UpdateTimeColumn();
            this.UpdateUI();
        }

        /// <summary>
        /// Deletes the active row and every selected row without the grid's prompt. If more than
        /// one row remains, the row before the old active position is activated, clamped to
        /// 0..count-1. Example: 6 rows with index 3 active becomes 5 rows with index 2 active.
        /// </summary>
        private void RemoveRow()
        {
            // Remembers the position before deletion; with no active row it starts from 0, which
            // the clamp below keeps at 0.
            int index = this.timeTableUltraGrid.ActiveRow?.Index ?? 0;
            if (this.timeTableUltraGrid.ActiveRow != null)
            {
                this.timeTableUltraGrid.ActiveRow.Delete(false);
            }
            // Always deletes Selected.Rows[0] until the selection is empty, because each deletion
            // shrinks the collection.
            while (this.timeTableUltraGrid.Selected.Rows.Count > 0)
            {
                this.timeTableUltraGrid.Selected.Rows[0].Delete(false);
            }

            // With zero or one row left, no row is explicitly activated.
            if (this.timeTableUltraGrid.Rows.Count > 1)
            {
                index--;
                if (this.timeTableUltraGrid.Rows.Count < (index + 1))
                {
                    index = this.timeTableUltraGrid.Rows.Count - 1;
                }
                if (index < 0)
                {
                    index = 0;
                }

                this.timeTableUltraGrid.ActiveRow = this.timeTableUltraGrid.Rows[index];
            }

            // Renumbers the remaining entries, so their Time values stay 1..n with no gaps.
            this.UpdateTimeColumn();
            this.UpdateUI();
        }

        /// <summary>
        /// Swaps an entry in place, keeping its list position. Nothing happens when no timetable is
        /// bound or oldEntry is not in the list.
        /// </summary>
        private void ReplaceTimeTableEntry(TimeTableEntryBaseType oldEntry, TimeTableEntryBaseType newEntry)
        {
            if (this.timeTable == null)
            {
                return;
            }
            // IndexOf uses the list's equality check, so oldEntry must be an entry taken from this
            // timetable's list.
            int index = this.timeTable.TimetableEntry.IndexOf(oldEntry);
            if (index < 0)
            {
                return;
            }

            // Setting by index replaces the item in the bound list, so the grid shows the new
            // entry on the same row.
            this.timeTable.TimetableEntry[index] = newEntry;
        }

        /// <summary>
        /// Applies the Time column's input mask and format from the device capability's "Time" unit
        /// parameters. The first mapped function type stands for all rows. It does nothing until
        /// both a function list and a timetable are set.
        /// </summary>
        private void SetTimeUnit()
        {
            if (this.functionList == null || this.functionList.Count <= 0 || this.timeTable == null)
            {
                return;
            }

            // The instruction is created only to query its unit parameters, and the using block
            // disposes it afterwards.
            using (TimeTableEntryBaseType entry = this.timeTable.CreateInstruction(this.functionList[0].FunctionType))
            {
                this.SetTimeUnitParameter(this.timeTable.Root.Configuration.DeviceCapability.GetUnitParams(entry, "Time"));
            }
        }

        private void SetTimeUnitParameter(UnitParameter parameter)
        {
            // When the device capability has no unit parameters, the current mask and format are
            // kept.
            if (parameter == null)
            {
                return;
            }

            this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Time"].MaskInput = parameter.InputMask;
            this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Time"].Format = parameter.FormatString;
        }

        // ReSharper disable once CyclomaticComplexity
        // ReSharper disable once MethodTooLong
        private void TextEditor_BeforeEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e)
        {
            // Builds the editor control for the active row's function just before the Parameter
            // dropdown opens, and attaches it to the hidden dropdown button.
            // AfterEditorButtonCloseUp later disposes it.
            UltraTextEditor edit = sender as UltraTextEditor;
            if (edit == null)
            {
                return;
            }

            // Needs an active row whose Function value has a mapping in functionList.
            TimetableFunctionMapping mapping = this.GetMappingForFunctionType(this.timeTableUltraGrid.ActiveRow.Cells["Function"].Value);
            // A function without an editor type leaves the dummy control on the button, so the
            // dropdown shows nothing useful.
            if (mapping.FunctionEditor == null)
            {
                return;
            }

            this.FunctionName = mapping.FunctionEditor.Name;

            // The editor receives the timetable entry found through the row's hidden ObjectID, not
            // the grid row.
            TimeTableEntryBaseType entry =
                this.GetEntryByObjectID(this.timeTableUltraGrid.ActiveRow.Cells["ObjectID"].Value.ToString());
            // Editor types in this list are constructed with the configuration as a third
            // argument. Any other editor gets only the entry and the grid.
            // Activator.CreateInstance needs a constructor matching the argument list, so a new
            // editor that needs the configuration must be named here.
            if (mapping.FunctionEditor.Name == "TTMeasureConductivity" ||
                mapping.FunctionEditor.Name == "TTMeasureCurrent" || 
                mapping.FunctionEditor.Name == "TTMeasureCharge" ||
                mapping.FunctionEditor.Name == "TTMeasurePressure" || 
                mapping.FunctionEditor.Name == "TTMeasureAbsorbance" ||
                mapping.FunctionEditor.Name == "TTScanLinesControl" ||
                mapping.FunctionEditor.Name == "TTSetLinesControl" ||
                mapping.FunctionEditor.Name == "TTSelectStartPositionControl" ||
                mapping.FunctionEditor.Name == "TTMsmStepControl" ||
                mapping.FunctionEditor.Name == "TTAspirateControl" ||
                mapping.FunctionEditor.Name == "TTPeristalticMsmControl" ||
                mapping.FunctionEditor.Name == "TTChangePortControl" ||
                mapping.FunctionEditor.Name == "TTDoseControl" ||
                mapping.FunctionEditor.Name == "TTEjectControl" ||
                mapping.FunctionEditor.Name == "TTEmptyControl" ||
                mapping.FunctionEditor.Name == "TTFillControl" ||
                mapping.FunctionEditor.Name == "TTAliasPartialLoopInjectionControl" ||
                mapping.FunctionEditor.Name == "TTAliasPickupLoopInjectionControl" ||
                mapping.FunctionEditor.Name == "TTAliasMoveControl" ||
                mapping.FunctionEditor.Name == "TTPrepareControl" ||
                mapping.FunctionEditor.Name == "TTDoseInGradientControl" ||
                mapping.FunctionEditor.Name == "TTStartGradient")
            {
                this.activeTimeTableEntryEditor = Activator.CreateInstance(mapping.FunctionEditor, entry, this.timeTableUltraGrid, this.ConfigurationObject) as Control;
            }
            else
            {
                this.activeTimeTableEntryEditor = Activator.CreateInstance(mapping.FunctionEditor, entry, this.timeTableUltraGrid) as Control;
            }

            // Without the hidden button, the created editor is kept in activeTimeTableEntryEditor
            // but is never shown.
            if (edit.ButtonsRight == null || edit.ButtonsRight.Count <= 0)
            {
                return;
            }

            DropDownEditorButton ddButton = edit.ButtonsRight[0] as DropDownEditorButton;
            if (ddButton == null)
            {
                return;
            }

            // From here until close-up, the dropdown shows this editor; AfterEditorButtonCloseUp
            // swaps it back to the dummy and disposes it.
            ddButton.Control = this.activeTimeTableEntryEditor;
        }

        /// <summary>
        /// Cell activation can change which rows count as active, so the button states are
        /// recomputed.
        /// </summary>
        private void TimeTableUltraGrid_AfterCellActivate(object sender, EventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// When a Parameter cell enters edit mode, it leaves edit mode at once and opens the entry
        /// editor dropdown instead. This makes the dropdown the only way to change parameters.
        /// </summary>
        private void TimeTableUltraGrid_AfterEnterEditMode(object sender, EventArgs e)
        {
            if (this.timeTableUltraGrid.ActiveCell == null ||
                this.timeTableUltraGrid.ActiveCell.Column.Key.ToString(System.Globalization.CultureInfo.InvariantCulture) != "Parameter")
            {
                return;
            }

            this.timeTableUltraGrid.ActiveCell.EditorResolved.ExitEditMode(true, false);
            // AlwaysInEditMode is switched on only for the DropDown call and switched off right
            // after.
            this.ultraTextEditor1.AlwaysInEditMode = true;
            ((DropDownEditorButton)this.ultraTextEditor1.ButtonsRight[0]).DropDown();
            this.ultraTextEditor1.AlwaysInEditMode = false;
        }

        /// <summary>
        /// A new active row can change the copy, cut, remove and move states.
        /// </summary>
        private void TimeTableUltraGrid_AfterRowActivate(object sender, EventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// Selection drives copy, cut, remove and the move buttons, so every selection change
        /// recomputes them.
        /// </summary>
        private void TimeTableUltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// When a new Function value is committed, the entry behind the active row is replaced by a
        /// fresh instruction of the new type. ObjectID and Time are kept, while the old entry's
        /// parameters are not carried over.
        /// </summary>
        private void TimeTableUltraGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Key.ToString(System.Globalization.CultureInfo.InvariantCulture) != "Function")
            {
                return;
            }

            // A value that matches no mapping leaves the entry unchanged.
            TimetableFunctionMapping mapping = this.GetMappingForFunctionType(e.NewValue);
            if (mapping == null)
            {
                return;
            }

            this.FunctionName = mapping.FunctionEditor?.Name;

            // The entry is found through the layout's active row, which is the row being edited.
            TimeTableEntryBaseType oldEntry =
                this.GetEntryByObjectID(e.Cell.Band.Layout.ActiveRow.Cells["ObjectID"].Value.ToString());

            if (oldEntry == null)
            {
                return;
            }

            // CreateInstruction is called on the timetable reached from the old entry's root, not
            // on the timetable field.
            TimeTableEntryBaseType newEntry = oldEntry.Root.Timetable.CreateInstruction(mapping.FunctionType);
            // Keeping ObjectID lets later lookups by the grid's ObjectID cell find the replacement
            // entry.
            newEntry.ObjectID = oldEntry.ObjectID;
            newEntry.Time = oldEntry.Time;
            this.ReplaceTimeTableEntry(oldEntry, newEntry);
        }

        /// <summary>
        /// Runs when an item is picked in a Function dropdown, unless the control is read-only. It
        /// enforces limits on DoseInGradient and StartGradient entries, replaces the row's entry
        /// with the new type, moves to the Parameter cell, opens its editor and updates the
        /// Parallel cell.
        /// </summary>
        private void TimeTableUltraGrid_CellListSelect(object sender, CellEventArgs e)
        {
            if (this.ReadOnly ||
                e.Cell.Column.Key.ToString(System.Globalization.CultureInfo.InvariantCulture) != "Function")
            {
                return;
            }

            // Reads the picked item from the value list by its index, because the cell value may
            // not be committed yet.
            TimetableFunctionMapping mapping = this.GetMappingForFunctionType(
                this.timeTableUltraGrid.DisplayLayout.Bands[0].Columns["Function"].ValueList.GetValue(e.Cell.ValueListResolved.SelectedItemIndex));
            if (mapping == null)
            {
                return;
            }

            this.FunctionName = mapping.FunctionEditor?.Name;

            TimeTableEntryBaseType oldEntry =
                this.GetEntryByObjectID(e.Cell.Band.Layout.ActiveRow.Cells["ObjectID"].Value.ToString());
            if (oldEntry == null)
            {
                return;
            }

            // Dose in gradient count check
            if (mapping.FunctionType.FullName ==
                "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient")
            {
                // The number of DoseInGradient entries allowed equals the number of items in the
                // configuration's DoseInMsbPortList.
                int doseInMsbPortCount = this.ConfigurationObject.DoseInMsbPortList.Count;
                if (this.timeTable != null && this.timeTable.TimetableEntry.Count > 0)
                {
                    int numDoseInGradient = 0;
                    foreach (TimeTableEntryBaseType entry in this.timeTable.TimetableEntry)
                    {
                        if (entry.Function ==
                            "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient")
                        {
                            numDoseInGradient++;
                            // When the running count of existing DoseInGradient entries reaches
                            // that number, the combo is reset to its first item and the change is
                            // dropped. Example: with 2 ports and 2 entries already present, a
                            // third is refused.
                            if (numDoseInGradient >= doseInMsbPortCount)
                            {
                                EditorWithCombo combo = (EditorWithCombo)e.Cell.EditorResolved;
                                if (combo != null)
                                {
                                    combo.SelectedIndex = 0;
                                }

                                return;
                            }
                        }
                    }
                }
            }

            //gradiant count check 
            if (mapping.FunctionType.FullName ==
                "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.StartGradient")
            {
                // Only one StartGradient entry is allowed: if any entry already has that function,
                // the combo is reset to its first item and nothing is replaced.
                if (this.timeTable != null && this.timeTable.TimetableEntry.Count > 0)
                {
                    foreach (TimeTableEntryBaseType entry in this.timeTable.TimetableEntry)
                    {
                        if (entry.Function ==
                            "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.StartGradient")
                        {
                            EditorWithCombo combo = (EditorWithCombo)e.Cell.EditorResolved;
                            if (combo != null)
                            {
                                combo.SelectedIndex = 0;
                            }

                            return;
                        }
                    }
                }
            }

            // Same replacement as in BeforeCellUpdate: a fresh instruction with the same ObjectID
            // and Time, without the old parameters.
            TimeTableEntryBaseType newEntry = oldEntry.Root.Timetable.CreateInstruction(mapping.FunctionType);
            newEntry.ObjectID = oldEntry.ObjectID;
            newEntry.Time = oldEntry.Time;
            this.ReplaceTimeTableEntry(oldEntry, newEntry);

            // Moves to the Parameter cell so the dropdown opened below edits the new entry at
            // once.
            this.timeTableUltraGrid.ActiveCell = e.Cell.Band.Layout.ActiveRow.Cells["Parameter"];

            this.ultraTextEditor1.AlwaysInEditMode = true;
            ((DropDownEditorButton)this.ultraTextEditor1.ButtonsRight[0]).DropDown();
            this.ultraTextEditor1.AlwaysInEditMode = false;

            // The new function may change whether Parallel is editable and what value it holds.
            this.DisableParallelCell(e.Cell.Row.Index);
        }

        private void TimeTableUltraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Replaces the SortMulti header click set in InitializeComponent, so clicking a header
            // selects instead of sorting; InitGrid then applies the column settings.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Select;
            this.InitGrid(e.Layout);
        }

        /// <summary>
        /// Sets the Parallel cell state whenever the grid initializes a row, except during MoveUp
        /// and MoveDown, when disableUpdate is set.
        /// </summary>
        private void TimeTableUltraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (this.disableUpdate)
            {
                return;
            }
            this.DisableParallelCell(e.Row.Index);
        }

        // ReSharper disable once CyclomaticComplexity
        private void TimeTableUltraGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Only an unmodified Delete key is handled; any other key or modifier passes through
            // unchanged.
            if (e.Modifiers != Keys.None ||
                this.timeTableUltraGrid.Selected.Rows == null ||
                e.KeyCode != Keys.Delete)
            {
                return;
            }

            // Asks for confirmation only when there is an active row or a selection. A Yes answer
            // deletes them through RemoveRow.
            if ((this.timeTableUltraGrid.ActiveRow != null || this.timeTableUltraGrid.Selected.Rows.Count > 0)
                && MessageBox.Show(
                    UIControlsResources.String_DeleteSelectedRows_Message,
                    UIControlsResources.String_DeleteSelectedRows_Header,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                this.RemoveRow();
            }

            // Marks every unmodified Delete as handled, even if the user answered No or nothing
            // was selected, so the grid does not process the key itself.
            e.Handled = true;
        }

        private void TimeTableUltraGrid_KeyUp(object sender, KeyEventArgs e)
        {
            // Key value 9 is Tab and 13 is Enter in the Windows Forms Keys enumeration. Either
            // one, unmodified on an active Parameter cell of an editable control, opens the entry
            // editor dropdown.
            if (this.ReadOnly ||
                this.timeTableUltraGrid.ActiveCell == null ||
                this.timeTableUltraGrid.ActiveCell.Column.Key.ToString(System.Globalization.CultureInfo.InvariantCulture) !=
                "Parameter" ||
                e.Modifiers != Keys.None ||
                (e.KeyValue != 9 && e.KeyValue != 13))
            {
                return;
            }

            this.ultraTextEditor1.AlwaysInEditMode = true;
            ((DropDownEditorButton)this.ultraTextEditor1.ButtonsRight[0]).DropDown();
            this.ultraTextEditor1.AlwaysInEditMode = false;
            // Tab leaves e.Handled false, so the key keeps its normal effect after the dropdown
            // opens.
            if (e.KeyValue != 13)  return;

            //Setting true to handle the 'enter' key of the class DropDownManagerFilter event,so as to invoke only one instance of its active editor.
            e.Handled = true;
        }

        /// <summary>
        /// Commits a Parallel checkbox change at once by updating the row. With the designer's
        /// UpdateMode.OnUpdate, the change would otherwise stay pending in the grid and would not
        /// reach the entry.
        /// </summary>
        private void TimeTableUltraGrid_CellChange(object sender, CellEventArgs e)
        {
            UltraGridCell c = e.Cell;
            if (c.Column.Key == "Parallel")
            {
                c.Row.Update();
            }
        }

        /// <summary>
        /// The context menu items and the buttons below call the same private operations; UpdateUI
        /// keeps their enabled states in step.
        /// </summary>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            this.AddRow();
        }

        private void ToolStripMenuItemClearAll_Click(object sender, EventArgs e)
        {
            this.ClearTimeTable();
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            this.CopyRow();
        }

        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            this.CutRow();
        }

        private void ToolStripMenuItemDown_Click(object sender, EventArgs e)
        {
            this.MoveDown();
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            this.PasteRow();
        }

        private void ToolStripMenuItemRemove_Click(object sender, EventArgs e)
        {
            this.RemoveRow();
        }

        private void ToolStripMenuItemUp_Click(object sender, EventArgs e)
        {
            this.MoveUp();
        }

        /// <summary>
        /// Each button handler forwards to the same operation as its menu item, so behavior changes
        /// belong in the private methods, not here.
        /// </summary>
        private void UltraButtonAdd_Click(object sender, EventArgs e)
        {
            this.AddRow();
        }

        private void UltraButtonClear_Click(object sender, EventArgs e)
        {
            this.ClearTimeTable();
        }

        private void UltraButtonCopy_Click(object sender, EventArgs e)
        {
            this.CopyRow();
        }

        private void UltraButtonCut_Click(object sender, EventArgs e)
        {
            this.CutRow();
        }

        private void UltraButtonDown_Click(object sender, EventArgs e)
        {
            this.MoveDown();
        }

        private void UltraButtonPaste_Click(object sender, EventArgs e)
        {
            this.PasteRow();
        }

        private void UltraButtonRemove_Click(object sender, EventArgs e)
        {
            this.RemoveRow();
        }

        private void UltraButtonUp_Click(object sender, EventArgs e)
        {
            this.MoveUp();
        }

        /// <summary>
        /// Writes 1..n into the Time cell of each grid row in display order and commits each row.
        /// It then reorders the timetable list by Time, which makes a moved or pasted row's grid
        /// position its list position. Finally it refreshes the active row's Parallel cell.
        /// </summary>
        private void UpdateTimeColumn()
        {
            // Removes any draw filter from the grid before the Time values are rewritten.
            this.timeTableUltraGrid.DrawFilter = null;
            // Loops over the entry count but indexes grid rows, so grid and list must have the
            // same number of rows.
            for (int row = 0; row < this.timeTable.TimetableEntry.Count; row++)
            {
                this.timeTableUltraGrid.Rows[row].Cells["Time"].Value = row + 1;
                // Commits each Time value to its entry at once, so OrderByTimeTimeTable sorts on
                // the new numbers.
                this.timeTableUltraGrid.Rows[row].Update();
            }

            this.OrderByTimeTimeTable();
            if (this.timeTableUltraGrid.ActiveRow != null)
            {
                // Only the active row's Parallel cell is refreshed here; other rows are handled
                // when the grid re-initializes them.
                this.DisableParallelCell(this.timeTableUltraGrid.ActiveRow.Index);
            }
        }

        /// <summary>
        /// Removes every entry whose exact runtime type has no mapping in functionList. Matching
        /// uses type equality, so a subclass of a mapped type is removed too. With functionList
        /// null, every entry is removed.
        /// </summary>
        private void UpdateTimetableEntries()
        {
            if (this.timeTable == null)
            {
                return;
            }

            // Walks backwards so RemoveAt does not shift the entries still to be checked. For
            // example, removing index 2 of 0..3 leaves indices 0 and 1 unchanged.
            for (int i = this.timeTable.TimetableEntry.Count - 1; i >= 0; i--)
            {
                bool mappingAvail = false;
                TimeTableEntryBaseType entry = this.timeTable.TimetableEntry[i];
                if (this.functionList != null)
                {
                    foreach (TimetableFunctionMapping mapping in this.functionList)
                    {
                        if (mapping.FunctionType == entry.GetType())
                        {
                            mappingAvail = true;
                            break;
                        }
                    }
                }

                if (!mappingAvail)
                {
                    this.timeTable.TimetableEntry.RemoveAt(i);
                }
            }
        }
    }
}
