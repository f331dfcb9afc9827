/*
 * A WPF user control whose constructor only loads its markup through InitializeComponent.
 */
namespace Velvivel.IC.RCNet.Alias.StatusUI.resources
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    
    public partial class Alias_Empty_Board : System.Windows.Controls.UserControl {

        public Alias_Empty_Board() {
            this.InitializeComponent();
        }
    }
}
