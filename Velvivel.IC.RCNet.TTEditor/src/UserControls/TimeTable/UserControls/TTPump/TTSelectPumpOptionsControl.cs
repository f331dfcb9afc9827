/*
 * Lets the user pick solvent channels A and B and a flow step for a pump entry, each guarded by a
 * checkbox. All bindings are made once in the constructor against a binding source typed to
 * ITTPumpFor, so the control can be built before any entry exists; SetData supplies the actual
 * object later. Each checkbox writes its matching Specified flag back, and the same flag drives
 * the Enabled state of its combo one way. Dispose clears the bindings of the whole control tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public partial class TTSelectPumpOptionsControl : CommonBaseControl
    {
        /// <summary>
        /// Shared by every binding in this control; replacing its DataSource retargets them all at
        /// once.
        /// </summary>
        private BindingSource bs;

        public TTSelectPumpOptionsControl()
        {
            InitializeComponent();

            this.Initialize();
        }

        private void Initialize()
        {
            // Built from the interface type rather than an instance, so the property names below
            // can be bound before SetData is called.
            this.bs = this.CreateBindingSource(typeof(ITTPumpFor));

            this.ultraComboEditorSSVA.DataSource = TTPumpForHelper.GetSolventChannelAList();

            this.ultraComboEditorSSVA.DisplayMember = "DisplayText";
            this.ultraComboEditorSSVA.ValueMember = "Value";
            this.ultraComboEditorSSVA.DataBindings.Add(new Binding("Value", this.bs, "SolventChannelA", true, DataSourceUpdateMode.OnPropertyChanged));
            // Enabled only reads SolventChannelASpecified; the checkbox binding below is the one
            // that writes it.
            this.ultraComboEditorSSVA.DataBindings.Add(new Binding("Enabled", this.bs, "SolventChannelASpecified", true, DataSourceUpdateMode.Never));
            this.ultraCheckEditorChannelA.DataBindings.Add(new Binding("Checked", this.bs, "SolventChannelASpecified", true, DataSourceUpdateMode.OnPropertyChanged));

            this.ultraComboEditorSSVB.DataSource = TTPumpForHelper.GetSolventChannelBList();

            this.ultraComboEditorSSVB.DisplayMember = "DisplayText";
            this.ultraComboEditorSSVB.ValueMember = "Value";
            this.ultraComboEditorSSVB.DataBindings.Add(new Binding("Value", this.bs, "SolventChannelB", true, DataSourceUpdateMode.OnPropertyChanged));
            this.ultraComboEditorSSVB.DataBindings.Add(new Binding("Enabled", this.bs, "SolventChannelBSpecified", true, DataSourceUpdateMode.Never));
            this.ultraCheckEditorChannelB.DataBindings.Add(new Binding("Checked", this.bs, "SolventChannelBSpecified", true, DataSourceUpdateMode.OnPropertyChanged));

            // Values are doubles from 0.5 to 4.0; see GetFlowIncrementStringList.
            this.ultraComboEditorFlow.DataSource = TTSelectPumpOptionsControl.GetFlowIncrementStringList();
            this.ultraComboEditorFlow.DisplayMember = "DisplayText";
            this.ultraComboEditorFlow.ValueMember = "Value";
            this.ultraComboEditorFlow.DataBindings.Add(new Binding("Value", this.bs, "Flow", true, DataSourceUpdateMode.OnPropertyChanged));
            this.ultraComboEditorFlow.DataBindings.Add(new Binding("Enabled", this.bs, "FlowSpecified", true, DataSourceUpdateMode.Never));
            this.ultraLabelFlowUnit.DataBindings.Add(new Binding("Text", this.bs, "Flow_Unit", true, DataSourceUpdateMode.Never));

            this.ultraCheckEditorFlow.DataBindings.Add(new Binding("Checked", this.bs, "FlowSpecified", true, DataSourceUpdateMode.OnPropertyChanged));

            this.AdaptLayout();
        }
        /// <summary>
        /// Get the flow increment string list
        /// </summary>
        /// <returns></returns>
        public static List<DataBindingHelper.EnumerationValue> GetFlowIncrementStringList()
        {
            List<DataBindingHelper.EnumerationValue> list = new List<DataBindingHelper.EnumerationValue>();

            // Steps by 0.5, which a double represents exactly, so the loop yields eight items,
            // 0.5, 1.0 up to 4.0, with 4.0 included and no rounding drift.
            for (Double dbd = 0.5; dbd <= 4.0; dbd += 0.5)
            {
                // Display text comes from a resource format string with the step as its argument;
                // the raw double is the value written to Flow.
                list.Add(new DataBindingHelper.EnumerationValue(
                    String.Format(FlexCubeConfigResources.String_Flow_Increment, dbd),
                    dbd));
            }

            return list;
        }

        public void SetData(ITTPumpFor settings)
        {
            // All bindings made in Initialize switch to this object.
            this.bs.DataSource = settings;
        }

        private void AdaptLayout()
        {
            // DropDownList confines the channel combos to items from their lists; the flow combo
            // is left unchanged here.
            this.ultraComboEditorSSVA.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorSSVB.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        }

        #region dispose datbindings

        /// <summary>
        /// clear databindings
        /// </summary>
        /// <param name="control"></param>
        private static void ClearDataBindings(System.Windows.Forms.Control control)
        {
            var enu = control.Controls.GetEnumerator();
            while (enu.MoveNext())
            {
                // Children are cleared first, depth-first, and then the control's own bindings.
                ClearDataBindings((System.Windows.Forms.Control)enu.Current);
            }
            control.DataBindings.Clear();
        }

        /// <summary>
        /// clear databindings
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearDataBindings(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
