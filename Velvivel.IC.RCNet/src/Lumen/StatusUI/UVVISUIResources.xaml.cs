using System.Windows;

namespace Velvivel.IC.RCNet.Lumen.StatusUI
{
    /// <summary>
    /// Interaction logic for UVVISUIResources.xaml
    /// </summary>
    public partial class UVVISUIResources : ResourceDictionary
    {

        /// <summary>
        /// Loads the XAML dictionary; the resources it declares are only available once
        /// InitializeComponent has run.
        /// </summary>
        public UVVISUIResources()
        {
            InitializeComponent();
        }


    }
}
