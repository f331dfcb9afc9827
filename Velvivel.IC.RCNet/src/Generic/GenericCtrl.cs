namespace Velvivel.IC.RCNet.Generic
{
  /// <summary>
  /// The control the generic child items open (GenericChildItem1/2.CreateControl): an empty user
  /// control, as those items carry no settings of their own.
  /// </summary>
  public class GenericCtrl : System.Windows.Forms.UserControl, Agilent.RapidControl.IRCIFBase
  {
  }
}
