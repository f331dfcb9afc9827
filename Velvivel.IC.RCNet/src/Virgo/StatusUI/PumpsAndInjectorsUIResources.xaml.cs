using System.Windows;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Code behind part for pumps and injectors gui resources
    /// </summary>
    public partial class PumpsAndInjectorsUIResources : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PumpsAndInjectorsUIResources"/> class.
        /// </summary>
        public PumpsAndInjectorsUIResources()
        {
            // Loads the dictionary's XAML content.
            InitializeComponent();
        }
    }
}
