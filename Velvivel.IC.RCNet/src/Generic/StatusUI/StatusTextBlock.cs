/*
 * A text block that remembers the binding passed to its own SetBinding. Setting
 * IsInstrumentInitialized to false shows "N/A", and setting it to true applies that stored binding
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Velvivel.IC.RCNet.Generic.StatusUI
{
    public class StatusTextBlock : TextBlock
    {
        public bool IsInstrumentInitialized
        {
            set
            {
                // Before SetBinding has run there is nothing to restore, so the flag is ignored.
                if (Binding == null)
                    return;

                if (value == false)
                {
                    Text = "N/A";
                    return;
                }

                // Assigning "N/A" to Text replaces the binding, so it is applied again here.
                base.SetBinding(DependencyProperty, Binding);
            }
        }

        private BindingBase Binding
        {
            get;
            set;
        }

        private DependencyProperty DependencyProperty
        { 
            get; 
            set; 
        }

        public void SetBinding(DependencyProperty dp, BindingBase bd)
        {
            DependencyProperty = dp;
            Binding = bd;
            base.SetBinding(dp, bd);
        }
    }
}
