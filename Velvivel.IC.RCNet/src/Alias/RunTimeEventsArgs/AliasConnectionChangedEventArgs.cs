/*
 * Carries the details of an Alias connection change to event handlers: the connection state, an
 * error value and a reason. All three are plain settable properties with no checks.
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
using IC.SampleCenter;

namespace Velvivel.IC.RCNet.Alias.RunTimeEventsArgs
{
    public class AliasConnectionChangedEventArgs : EventArgs
    {
        public ConnectionError Error { get; set; }

        public ConnectionState ConnectionState { get; set; }
        public Reason Reason { get; set;}
    }
}
