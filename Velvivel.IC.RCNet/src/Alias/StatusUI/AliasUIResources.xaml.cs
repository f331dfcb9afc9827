using System.Windows;

namespace Velvivel.IC.RCNet.Alias.StatusUI
{
    /// <summary>
    /// Code behind part for Alias gui resources
    /// </summary>
    public partial class AliasUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AliasUIResources"/> class.
        /// </summary>
        public AliasUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
