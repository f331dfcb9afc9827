using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Infragistics.Win.UltraWinGrid;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
/// <summary>
/// This class displays and changes a syringe switch position action.
/// </summary>
public partial class TTAliasSyringeSwitchPositionControl : FlexCubeTTBase
{
    /// <summary>Creates an instance.</summary>
    /// <param name="entry">TimeTableEntry of the action to display and change.</param>
    /// <param name="timeTableUltraGrid">UltraGrid to use for update in case the action is changed during edit.</param>
    public TTAliasSyringeSwitchPositionControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
        : base(timeTableUltraGrid)
    {
        // Controls must exist before the data source and binding below are attached to the combo.
        InitializeComponent();

        BindingSource bs = CreateBindingSource(entry);

        // The list is assigned before the binding so the bound StartPosition can be matched
        // against the items' Value members.
        ultraComboEditorStartPosition.DataSource = TTAliasSyringeHelper.GetSyringePortEnumList();
        ultraComboEditorStartPosition.DisplayMember = "DisplayText";
        ultraComboEditorStartPosition.ValueMember = "Value";
        // OnPropertyChanged writes each selection to StartPosition at once instead of waiting for
        // the combo to lose focus.
        ultraComboEditorStartPosition.DataBindings.Add("Value", bs, "StartPosition", true, DataSourceUpdateMode.OnPropertyChanged);
    }
}
}
