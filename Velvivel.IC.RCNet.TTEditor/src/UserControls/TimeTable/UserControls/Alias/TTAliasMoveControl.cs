using System;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    public partial class TTAliasMoveControl : FlexCubeTTBase
    {
        #region Private fields


        #endregion

        #region Private properties

        /// <summary>
        /// Gets the main configuration object.
        /// </summary>
        /// <value>Configuration object.</value>
        private ConfigurationObject ConfigurationObject { get; }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TTAliasMoveControl"/> class.
        /// </summary>
        /// <param name="entry">Time table entry.</param>
        /// <param name="timeTableUltraGrid">Time table grid.</param>
        /// <param name="configurationObject"></param>
        public TTAliasMoveControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            // InitializeComponent must run first: the editors and their ValueChanged handlers
            // exist only after it, and the bindings below attach to them.
            InitializeComponent();

            //Create binding source
            BindingSource aliasSource = CreateBindingSource(entry);

            //Set configuration info
            ConfigurationObject = configurationObject;

            //Position type
            cmboBxpositionType.DataSource = TTAliasHelper.GetPositionTypeEnumList();
            cmboBxpositionType.DisplayMember = "DisplayText";
            cmboBxpositionType.ValueMember = "Value";
            cmboBxpositionType.DataBindings.Add("Value", aliasSource, "PositionType", true, DataSourceUpdateMode.OnPropertyChanged);

            //Needle Position 
            cmboBxNeedlePosition.DataSource = TTAliasHelper.GetNeedlePositionList();
            cmboBxNeedlePosition.DisplayMember = "DisplayText";
            cmboBxNeedlePosition.ValueMember = "Value";
            cmboBxNeedlePosition.DataBindings.Add("Value", aliasSource, "NeedlePosition", true, DataSourceUpdateMode.OnPropertyChanged);

            //Rack position
            List<DataBindingHelper.EnumerationValue> rackPositionEnumerationList = new List<DataBindingHelper.EnumerationValue>();

            // A rack type of 5 leaves that side out of the rack list, so the list can hold two,
            // one or no entries.
            if (configurationObject.AliasLeftRackType != 5)
            {
                rackPositionEnumerationList.Add(TTAliasHelper.GetLeftRackPosition());
            }

            if (configurationObject.AliasRightRackType != 5)
            {
                rackPositionEnumerationList.Add(TTAliasHelper.GetRightRackPosition());
            }

            // When neither rack qualifies the list is empty, and forcing index 0 in
            // EnableDisableControls can then fail.
            cmboBxrackPosition.DataSource = rackPositionEnumerationList;
            cmboBxrackPosition.DisplayMember = "DisplayText";
            cmboBxrackPosition.ValueMember = "Value";
            // DataSource, DisplayMember and ValueMember are set before the Value binding so the
            // bound value is matched against the list values.
            cmboBxrackPosition.DataBindings.Add("Value", aliasSource, "RackPosition", true, DataSourceUpdateMode.OnPropertyChanged);

            txtRackRow.DataBindings.Add("Value", aliasSource, "Row", true, DataSourceUpdateMode.OnPropertyChanged);
            txtRackColumn.DataBindings.Add("Value", aliasSource, "Column", true, DataSourceUpdateMode.OnPropertyChanged);

            //Needle depth
            Binding depthBinding = new Binding("Value", aliasSource, "Depth", true, DataSourceUpdateMode.OnPropertyChanged)
            {
                FormatString = "F1"
            };
            // F1 shows the bound depth with one decimal, e.g. 6 appears as "6.0".
            txtNeedleDepth.DataBindings.Add(depthBinding);

            // Bindings are in place here, so the combos reflect the entry and the enabled state
            // matches its position type.
            EnableDisableControls();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Recursively clear data bindings.
        /// </summary>
        /// <param name="control">Control.</param>
        private static void ClearDataBindings(Control control)
        {
            // Children are cleared before the control itself, depth first, so no nested binding
            // still points at the source after disposal.
            var enumerator = control.Controls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ClearDataBindings((Control) enumerator.Current);
            }
            control.DataBindings.Clear();
        }

        /// <summary>
        /// Position type value changed event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void MovePositionTypeValueChanged(object sender, EventArgs e)
        {
            EnableDisableControls();
        }

        /// <summary>
        /// Enable/disable controls according to the current alias position type.
        /// </summary>
        private void EnableDisableControls()
        {
            //Get selected position type.
            switch ((TTAliasPositionType) cmboBxpositionType.SelectedIndex)
            {
                    // The switch casts SelectedIndex, so the item order from
                    // GetPositionTypeEnumList must match the TTAliasPositionType values; with
                    // nothing selected, -1 hits no case.
                    case TTAliasPositionType.Rack:
                        cmboBxrackPosition.Enabled = true;
                        cmboBxNeedlePosition.Enabled = true;
                        txtNeedleDepth.Enabled = true;
                        txtRackRow.Enabled = true;
                        txtRackColumn.Enabled = true;
                        break;
                    case TTAliasPositionType.VialFromSequence:
                    case TTAliasPositionType.VialFromSequencePlusOne:
                    case TTAliasPositionType.NextVialFromSequence:
                        cmboBxrackPosition.Enabled = false;
                        txtRackRow.Enabled = false;
                        txtRackColumn.Enabled = false;
                        cmboBxNeedlePosition.Enabled = true;
                        txtNeedleDepth.Enabled = true;
                        break;
                    case TTAliasPositionType.Waste:
                    case TTAliasPositionType.Wash:
                        cmboBxrackPosition.Enabled = false;
                        //If the selected value is already work then event raised and the depth value is set to 6.
                        //We do not want to re-set again.
                        cmboBxNeedlePosition.ValueChanged -= NeedlePositionValueChanged;
                        // Selecting "Work" by its display text depends on the needle position list
                        // containing that exact text.
                        cmboBxNeedlePosition.Text = "Work";
                        cmboBxNeedlePosition.Enabled = false;
                        //Re-register for value changed event
                        cmboBxNeedlePosition.ValueChanged += NeedlePositionValueChanged;
                        //Force the depth to 6
                        txtNeedleDepth.Text = "6";
                        txtNeedleDepth.Enabled = false;
                        txtRackRow.Enabled = false;
                        txtRackColumn.Enabled = false;
                        break;
            }

            //If needle position is Home, freeze the needle depth in any case.
            if (cmboBxNeedlePosition.Text == "Home")
            {
                // Runs after the switch, so Home overrides any state the switch set, and for Waste
                // or Wash the depth editor is re-enabled here because "Work" is not "Home".
                txtNeedleDepth.Text = "6";
                txtNeedleDepth.Enabled = false;
            }
            else
            {
                txtNeedleDepth.Enabled = true;
            }

            // Picks the first rack when none is selected so the bound RackPosition gets a value.
            cmboBxrackPosition.SelectedIndex = cmboBxrackPosition.SelectedIndex != -1 
                ? cmboBxrackPosition.SelectedIndex 
                : cmboBxrackPosition.SelectedIndex = 0;
        }

        /// <summary>
        /// Fired when needle position changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void NeedlePositionValueChanged(object sender, EventArgs e)
        {
            // Changing the needle position can lock or unlock the depth, so the whole enabled
            // state is recomputed.
            EnableDisableControls();
        }

        #endregion
    }
}
