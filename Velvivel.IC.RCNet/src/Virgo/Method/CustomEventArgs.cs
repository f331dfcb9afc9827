/*
 * Plain data carried by custom events: a binding's completion state, a changed control's name,
 * bound member, text and check state, and a message with a flag.
 */
using Velvivel.IC.RCNet.Helper;
using System;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Virgo.Method
{
  public class CustomBindingCompleteArgs : EventArgs
  {
    public BindingCompleteState State;
  }

  public class CustomPropertyChangedEventArgs : EventArgs
  {
    public string ControlName;
    public string PropertyName;
    public string PropertyValue;
    public CheckState CheckState;
  }


  public class CustomConfigurationChangedEventArgs : EventArgs
  {
    public string Message;
    public bool ShowSaveOptions;
  }

}
