/*
 * An extender provider that adds an UndoOnEsc property to text boxes. Each control's setting lives
 * in a hashtable keyed by the control and is created on its first read or write. Setting the
 * property to true attaches a KeyDown handler and false detaches it. The handler undoes the last
 * edit on Esc and then clears the undo buffer.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    /// <summary>
    /// Provides an Undo capability to any TextBox by just simply instantiating and setting one property.
    /// </summary>
    [ProvideProperty("UndoOnEsc",typeof(TextBoxBase))]
    class EditUndoProvider : Component , IExtenderProvider
    {
        readonly Hashtable mProperties = new Hashtable();

        /// <summary>
        /// Registers itself with the given container so that disposing the container also disposes
        /// it.
        /// </summary>
        public EditUndoProvider(IContainer parent)
        {
            parent.Add(this);
        }

        private class Properties
        {
            public bool UndoOnEsc { get; set; }
        }

        bool IExtenderProvider.CanExtend(object obj)
        {
            return (obj is TextBoxBase);
        }

        private Properties EnsurePropertiesExists(object key)
        {
            var props = (Properties)mProperties[key];

            if (props == null)
            {
                props = new Properties();
                mProperties[key] = props;
            }

            return props;
        }

        [Category("Behavior")]
        [Description("Allows Undo when Esc key is pressed")]
        [DefaultValue(false)]
        public bool GetUndoOnEsc(System.Windows.Forms.Control c)
        {
            return (EnsurePropertiesExists(c).UndoOnEsc);
        }

        public void SetUndoOnEsc(System.Windows.Forms.Control control, bool value)
        {
            EnsurePropertiesExists(control).UndoOnEsc = value;

            if (value)
                control.KeyDown += HandleKeyDown;
            else
                control.KeyDown -= HandleKeyDown;
        }

        /// <summary>
        /// Does nothing in design mode. Clearing the buffer after Undo means a second Esc finds
        /// CanUndo false and does not redo the edit.
        /// </summary>
        void HandleKeyDown(object sender, KeyEventArgs args)
        {
            if (!DesignMode)
            {
                var textbox = (TextBoxBase) sender;

                if (args.KeyCode == Keys.Escape && textbox.CanUndo)
                {
                    textbox.Undo();
                    textbox.ClearUndo();
                }
            }
        }
    }
}
