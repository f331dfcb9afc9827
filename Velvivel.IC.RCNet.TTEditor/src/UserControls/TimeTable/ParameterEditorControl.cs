/*
 * Shows an editing control inside a parent window placed just below the grid's active cell, and
 * keeps that window on screen. When the control becomes visible, it tries the cell's lower-left
 * point and then its upper-left point as anchors. It picks the first anchor that lies on a
 * monitor, pushes the parent back inside that monitor's bounds and sizes the parent to this
 * control. When loaded, it hooks a key-up handler on itself and its children, which hides the
 * parent window on key value 27 or 13.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    public class ParameterEditorControl : CommonBaseControl, IComponentWithHelp
    {
        #region Private Members
        /// <summary>
        /// Grid whose active cell anchors the popup; when it is null, OnVisibleChanged does no
        /// positioning.
        /// </summary>
        private UltraGrid m_ultraGrid;
        #endregion Private Members

        public ParameterEditorControl() : this(null)
        {
        }

        public ParameterEditorControl(UltraGrid ultraGrid)
        {
            m_ultraGrid = ultraGrid;
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the grid reference so this control no longer refers to the grid after
                // disposal.
                m_ultraGrid = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Positioning needs a parent window to move and an active cell with a UI element;
            // otherwise only the base handling runs.
            if (Parent == null || m_ultraGrid == null || m_ultraGrid.ActiveCell == null)
                return;

            UIElement uiElement = m_ultraGrid.ActiveCell.GetUIElement();
            if (uiElement == null)
                return;

            Point? point = new Point(uiElement.Rect.X, uiElement.Rect.Bottom);
            Screen screen = null;
            // Runs at most two passes, because GetNextPoint turns the first point into the cell's
            // top edge and the second into null. Each pass moves the parent before testing, so if
            // no monitor contains either point, the parent stays at the last point tried.
            while (point.HasValue && screen == null)
            {
                Point searchPoint = m_ultraGrid.PointToScreen((Point)point);
                Parent.Top = searchPoint.Y;
                Parent.Left = searchPoint.X;
                screen = Screen.AllScreens.FirstOrDefault(scr => scr.Bounds.Contains(searchPoint));
                point = GetNextPoint(point, uiElement);
            }

            if (screen == null)
            {
                // Without a matching monitor, only negative coordinates are corrected.
                if (Parent.Top < 0)
                {
                    Parent.Top = 0;
                }
                if (Parent.Left < 0)
                {
                    Parent.Left = 0;
                }
            }
            else
            {
                //check if  off-screen and move location to display it
                int screenRight = screen.Bounds.X + screen.Bounds.Width;
                int screenBottom = screen.Bounds.Y + screen.Bounds.Height;

                if (Parent.Top < 0)
                {
                    Parent.Top = 0;
                }
                if (Parent.Left < 0)
                {
                    Parent.Left = 0;
                }

                // Example: screen bottom 1080, parent Top 1000 and height 150 give Bottom 1150, so
                // Top becomes 930 and the parent ends flush with the screen edge.
                if (Parent.Bottom > screenBottom)
                {
                    Parent.Top -= (Parent.Bottom - screenBottom);
                }

                if (Parent.Right > screenRight)
                {
                    Parent.Left -= (Parent.Right - screenRight);
                }
            }
            //Set the Parents size to best fit this control
            Parent.Width = Width;
            Parent.Height = Height;
        }

        /// <summary>
        /// Returns the cell's point at its top edge when given the point at its bottom edge, and
        /// null for anything else, which ends the search loop in OnVisibleChanged.
        /// </summary>
        private Point? GetNextPoint(Point? currentPoint, UIElement uiElement)
        {
            Point topLeft = new Point(uiElement.Rect.X, uiElement.Rect.Bottom);
            Point bottomLeft = new Point(uiElement.Rect.X, uiElement.Rect.Top);
            if (currentPoint == topLeft)
            {
                return bottomLeft;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Subscribes recursively, so only controls present when this runs get the handler.
        /// </summary>
        private void HookEscapeHandler(Control c)
        {
            //If user presses Escape key stop editing and close the form.
            c.KeyUp += control_KeyUp;

            foreach (Control child in c.Controls)
            {
                HookEscapeHandler(child);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HookEscapeHandler(this);
        }

        private void control_KeyUp(object sender, KeyEventArgs e)
        {
            //Only worry about keys without modifiers as a safety feature.
            if (e.Modifiers != Keys.None || (e.KeyValue != 27 && e.KeyValue != 13))
            {
                return;
            }

            // We hide the control.
            // Since the control is on the ultragrid, this hides the control
            //but keeps it active, so the cell remains in edit mode so the user,
            //is able to continue typing values
            Parent.Hide();
            // Both accepted key values hide the parent, but only 13 also marks the event handled;
            // 27 leaves it unhandled.
            if (e.KeyValue != 13)
            {
                return;
            }
            e.Handled = true;
        }
    }
}
