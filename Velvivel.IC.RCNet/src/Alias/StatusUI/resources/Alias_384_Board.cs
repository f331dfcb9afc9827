namespace Velvivel.IC.RCNet.Alias.StatusUI.resources
{
    public partial class Alias_384_Board : System.Windows.Controls.UserControl {

        /// <summary>
        /// Loads the paired XAML; the visual tree is one text block named Number, the same as the
        /// 12, 48 and 96 boards.
        /// </summary>
        public Alias_384_Board() {
            this.InitializeComponent();
        }
    }
}
