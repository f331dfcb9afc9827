/*
 * Code-behind for a XAML resource dictionary; its constructor only loads the dictionary's markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Velvivel.IC.RCNet.Flamingo.DataBinding;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.Flamingo.StatusUI
{
    public partial class FlamingoUIResources : ResourceDictionary
    {
        #region Construction

        public FlamingoUIResources()
        {
            InitializeComponent();
        }

        #endregion Construction

    }
}
