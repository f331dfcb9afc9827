/*
 * A WPF user control defined fully by its markup. The constructor's single job is to call
 * InitializeComponent, which builds that markup into the control.
 */
namespace Velvivel.IC.RCNet.Alias.StatusUI.resources
{
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Forms;
    
    
    public partial class Alias_96_Board : System.Windows.Controls.UserControl {

        public Alias_96_Board() {
            this.InitializeComponent();
        }
    }
}
