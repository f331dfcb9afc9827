using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Infragistics.Win.UltraWinGrid;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector
{
public partial class TTAliasInjectorSwitchPositionControl : FlexCubeTTBase
{
    /// <summary>Creates an instance.</summary>
    /// <param name="entry">TimeTableEntry of the action to display and change.</param>
    /// <param name="timeTableUltraGrid">UltraGrid to use for update in case the action is changed during edit.</param>
    public TTAliasInjectorSwitchPositionControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
        : base(timeTableUltraGrid)
    {
        InitializeComponent();

        BindingSource bs = CreateBindingSource(entry);

        // Items carry DisplayText and Value members; the list is set before binding so the current
        // StartPosition finds its entry.
        ultraComboEditorStartPosition.DataSource = TTAliasInjectorHelper.GetStartPositionList();
        ultraComboEditorStartPosition.DisplayMember = "DisplayText";
        ultraComboEditorStartPosition.ValueMember = "Value";
        // Each selection is pushed to StartPosition as soon as the value changes, not on
        // validation.
        ultraComboEditorStartPosition.DataBindings.Add("Value", bs, "StartPosition", true, DataSourceUpdateMode.OnPropertyChanged);
    }
}
}
