using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Infragistics.Win.UltraWinGrid;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    public partial class TTAliasWashControl : FlexCubeTTBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TTAliasWashControl"/> class.
        /// </summary>
        /// <param name="entry">Time table entry.</param>
        /// <param name="timeTableUltraGrid">Time table grid.</param>
        public TTAliasWashControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            // The entry is not bound; this step has no parameters to edit.
            InitializeComponent();

            // A 1x1 borderless control in the window color keeps the placeholder almost invisible
            // in the editor area.
            this.Height = 1;
            this.Width = 1;
            this.BorderStyle = BorderStyle.None;
            this.BackColor = System.Drawing.SystemColors.Window;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Recursively clear data bindings.
        /// </summary>
        /// <param name="control">Control.</param>
        private static void ClearDataBindings(Control control)
        {
            // Same depth-first clearing as the move panel, called from Dispose, so the shared
            // disposal pattern works even without bindings.
            var enumerator = control.Controls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ClearDataBindings((Control)enumerator.Current);
            }
            control.DataBindings.Clear();
        }
        #endregion

    }
}
