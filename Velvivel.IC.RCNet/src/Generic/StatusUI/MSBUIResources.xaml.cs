using System.Windows;

namespace Velvivel.IC.RCNet.Generic.StatusUI
{
    /// <summary>
    /// Code behind part for MSB gui resources
    /// </summary>
    public partial class MSBUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MSBUIResources"/> class.
        /// </summary>
        public MSBUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
