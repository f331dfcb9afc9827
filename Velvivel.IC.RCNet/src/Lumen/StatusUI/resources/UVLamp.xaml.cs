/*
 * Code-behind for the UV lamp XAML element; it only loads its markup.
 */
using System.Windows;

namespace Velvivel.IC.RCNet.Lumen.StatusUI.resources
{
    /// <summary>
    /// Herzstueck UVLamp.xaml
    /// </summary>
    public partial class UVLamp
    {
        public UVLamp()
        {
            InitializeComponent();
        }

    }
}
