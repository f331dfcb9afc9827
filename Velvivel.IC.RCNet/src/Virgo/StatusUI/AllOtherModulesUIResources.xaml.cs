using System.Windows;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Code behind part for gui resources of alpha modules that could not get a status gui of their own
    /// </summary>
    public partial class AllOtherModulesUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllOtherModulesUIResources"/> class.
        /// </summary>
        public AllOtherModulesUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
