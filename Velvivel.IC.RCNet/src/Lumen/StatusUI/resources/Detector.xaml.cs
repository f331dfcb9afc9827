using System.Windows;

namespace Velvivel.IC.RCNet.Lumen.StatusUI.resources
{
    /// <summary>
    /// Interaction logic for Detector.xaml
    /// </summary>
    public partial class Detector
    {

        /// <summary>
        /// Builds the detector status graphic from its XAML; without InitializeComponent the
        /// element stays empty.
        /// </summary>
        public Detector()
        {
            InitializeComponent();
        }
    }
}
