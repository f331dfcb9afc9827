using System.Windows;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Code behind part for column ovens and columns gui resources
    /// </summary>
    public partial class ColumnOvensAndColumnsUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnOvensAndColumnsUIResources"/> class.
        /// </summary>
        public ColumnOvensAndColumnsUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
