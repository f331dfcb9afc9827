/*
 * Base class for time-table editor controls that adds help support. InitializeHelp passes a fixed
 * help file and the given default page to the inherited InitHelp. OnBaseKeyUp answers F1 by asking
 * a TTHelpProvider to show help keyed by the full type name of the sender's grandparent control.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    public class FlexCubeTTBase : ParameterEditorControl
    {
        private const String HELP_FILE_NAME = "VelvivelIC-en.CHM";              

        private TTHelpProvider ttHelpProvider;

        /// <summary>
        /// The parameterless form passes a null grid to the base constructor.
        /// </summary>
        public FlexCubeTTBase() : this(null)
        {            
        }

        /// <summary>
        /// Creates the time table base control.
        /// </summary>
        /// <param name="pretreatmentUltraGrid">The grid for pretreatment uses a simple UltraGrid which does not belong to the VAPT.</param>
        public FlexCubeTTBase(UltraGrid pretreatmentUltraGrid) : base(pretreatmentUltraGrid)
        {
        }

        protected void InitializeHelp(HelpProvider helpProvider, string defaultHelpPage)
        {
            InitHelp(helpProvider, HELP_FILE_NAME, defaultHelpPage);
        }

        private static string GetUserControlName(object sender)
        {
            string name = String.Empty;
            // sender must be a Control whose Parent is set; a missing grandparent yields an empty
            // name, which OnBaseKeyUp treats as nothing to show.
            Control control = ((Control) sender).Parent.Parent;
            if (control != null)
            {
                name = control.GetType().FullName;
            }
            return name;
        }

        public void OnBaseKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F1)
            {
                return;
            }

            // The provider is created on the first F1 press and reused for later ones.
            if (ttHelpProvider == null)
            {
                ttHelpProvider = new TTHelpProvider();
            }

            string userControlName = GetUserControlName(sender);
            if (string.IsNullOrEmpty(userControlName))
            {
                return;
            }

            ttHelpProvider.ShowHelp(userControlName);
        }
    }
}
