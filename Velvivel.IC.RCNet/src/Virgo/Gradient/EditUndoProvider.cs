/*
 * Adds an UndoOnEsc property to text boxes at design time and stores its value per control in a
 * hashtable. Setting the property to true hooks the control's KeyDown event, so pressing Escape
 * undoes the last edit and then clears the undo history.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Virgo.Gradient;

namespace Velvivel.IC.RCNet.Virgo.Gradient
{
    /// <summary>
    /// Makes UndoOnEsc appear on every TextBoxBase; the designer reads and writes it through the
    /// GetUndoOnEsc and SetUndoOnEsc pair below.
    /// </summary>
    [ProvideProperty("UndoOnEsc", typeof(TextBoxBase))]
    internal class EditUndoProvider : Component, IExtenderProvider
    {
        #region Data

        /// <summary>
        /// Maps each extended control to its Properties entry; an entry is created on first get or
        /// set and is not removed in this class.
        /// </summary>
        private readonly Hashtable mProperties = new Hashtable();

        #endregion

        #region Constructors

        public EditUndoProvider(IContainer parent)
        {
            // Adding itself to the container lets the container dispose this provider together
            // with the form's other components.
            parent.Add(this);
        }

        #endregion

        #region Misc

        private class Properties
        {
            #region Properties

            public bool UndoOnEsc { get; set; }

            #endregion
        }

        #endregion

        #region Property setter and getter

        [Category("Behavior")]
        [Description("Allows Undo when Esc key is pressed")]
        [DefaultValue(false)]
        public bool GetUndoOnEsc(System.Windows.Forms.Control c)
        {
            return EnsurePropertiesExists(c).UndoOnEsc;
        }

        public void SetUndoOnEsc(System.Windows.Forms.Control control, bool value)
        {
            // The flag is stored first so the getter reflects it; true attaches the Escape handler
            // and false detaches it.
            EnsurePropertiesExists(control).UndoOnEsc = value;

            if (value)
            {
                control.KeyDown += HandleKeyDown;
            }
            else
            {
                control.KeyDown -= HandleKeyDown;
            }
        }

        #endregion
        
        #region Event handlers

        private void HandleKeyDown(object sender,KeyEventArgs args)
        {
            // In the designer, Escape must not change the text box being edited.
            if (DesignMode)
                return;

            var textbox = (TextBoxBase) sender;
            
            if(args.KeyCode==Keys.Escape && textbox.CanUndo)    
            {
                textbox.Undo();
                // Undo reverts the last edit and ClearUndo then drops it, so a second Escape finds
                // CanUndo false and does nothing.
                textbox.ClearUndo();
            }
        }

        #endregion

        #region IExtenderProvider Members

        bool IExtenderProvider.CanExtend(object obj)
        {
            return obj is TextBoxBase;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the entry for the key, storing a new default one (UndoOnEsc false) on first
        /// access, so callers never get null.
        /// </summary>
        private Properties EnsurePropertiesExists(Object key)
        {
            var properties = (Properties) mProperties[key];

            if (properties == null)
            {
                properties = new Properties();

                mProperties[key] = properties;
            }

            return properties;
        }

        #endregion
    }
}
