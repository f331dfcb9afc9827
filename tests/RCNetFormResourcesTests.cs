/*
 * Creates each listed driver UI control, puts it on a form of the same client size, shows the form
 * and then collects every nested control. Each UI must have at least one label with text. Each
 * control whose direct parent is a group box must fit inside that box's width and height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velvivel.IC.Tests
{
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// The drivers' (Velvivel.IC.RCNet) configuration and method UIs take their texts, places and sizes from the
    /// form resources their InitializeComponent reads: each one is built from them and laid out.
    /// </summary>
    public class RCNetFormResourcesTests
    {
        /// <summary>
        /// Walks the tree depth-first, yielding each child before its own children, so controls at
        /// every nesting level are returned.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control c in Descendants(child))
                {
                    yield return c;
                }
            }
        }

        [Theory]
        [InlineData(typeof(Velvivel.IC.RCNet.Alias.MethodUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.EluentPM.ConfigUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.EluentPM.MethodUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Flamingo.ConfigUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Flamingo.MethodUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Lumen.ConfigUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Lumen.MethodUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Virgo.ConfigUI))]
        [InlineData(typeof(Velvivel.IC.RCNet.Virgo.Method.MethodUI))]
        public void UiIsLaidOutFromItsResources(Type uiType)
        {
            using (var ui = (Control)Activator.CreateInstance(uiType))
            using (var form = new Form { ClientSize = ui.Size })
            {
                form.Controls.Add(ui);
                // The bounds are read only after the form is shown, so they are the ones the
                // form's layout produced.
                form.Show();
                List<Control> all = Descendants(ui).ToList();
                Assert.Contains(all, c => c is Label && c.Text.Length > 0);
                // Right and Bottom are in the parent's coordinates, so they are compared directly
                // with the group box's width and height.
                Assert.All(all.Where(c => c.Parent is GroupBox), c =>
                    Assert.True(c.Right <= c.Parent.Width && c.Bottom <= c.Parent.Height, c.Name + " lies outside " + c.Parent.Name));
            }
        }
    }
}
