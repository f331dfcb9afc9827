/*
 * Reports an Alias status change to event handlers, with the status value, a numeric error code
 * and a text description. All three are plain settable properties without validation.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Documents.Serialization;
using System.Windows.Shell;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Alias.RunTimeEventsArgs
{
    public class AliasStateNotificationEventArgs : EventArgs
    {
        public string Description { get; set; }

        public int ErrorCode { get; set; }

        public AliasStatus Status { get; set; }
    }
}
