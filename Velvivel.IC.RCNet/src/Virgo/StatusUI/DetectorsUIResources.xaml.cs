using System.Windows;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Code behind part for detectors gui resources
    /// </summary>
    public partial class DetectorsUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetectorsUIResources"/> class.
        /// </summary>
        public DetectorsUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
