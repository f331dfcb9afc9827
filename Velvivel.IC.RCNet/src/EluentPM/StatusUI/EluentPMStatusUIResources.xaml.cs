/*
 * Code-behind that only loads its XAML resource dictionary through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velvivel.IC.RCNet.EluentPM.StatusUI
{
    public partial class EluentPMStatusUIResources : ResourceDictionary
    {
        public EluentPMStatusUIResources()
        {
            InitializeComponent();
        }
    }
}
