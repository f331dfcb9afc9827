/*
 * Code-behind for the VIS lamp XAML element; it only loads its markup.
 */
using System.Windows;

namespace Velvivel.IC.RCNet.Lumen.StatusUI.resources
{
    /// <summary>
    /// Herzstueck VISLamp.xaml
    /// </summary>
    public partial class VISLamp
    {
        public VISLamp()
        {
            InitializeComponent();
        }

    }
}
