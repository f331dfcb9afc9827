namespace Velvivel.IC.RCNet.Generic
{
  using System;
  using System.Threading;
  using System.Windows.Forms;
  using HelpProvider = Velvivel.IC.RCNet.HelpProvider;

  /// <summary>
  /// This class is used to replace the original TextBox, only allowed the dot symbols to be entered
  /// </summary>
  public class NumericWindowsTextBox : System.Windows.Forms.TextBox
  {
    /// <summary>
    /// .Ctor
    /// </summary>
    public NumericWindowsTextBox()
      : base()
    {
      // Both handlers are attached once per instance, so the rewrite and the F1 help apply to
      // every numeric box.
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_KeyPress);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
    }

    /// <summary>
    /// KeyPress ==> when entering a key from the keyboard
    /// if the key that pressed is dot, display comma for the French culture
    /// if the key that pressed is comma, display dot for the English culture 
    /// </summary>
    /// <param name="sender">event of generater</param>
    /// <param name="keyPressEventArgs">parameters</param>
    private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs keyPressEventArgs)
    {
      // The separator is read on every key press, so a culture change on the thread takes effect
      // at once.
      string decimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;  // to get the corresponding decimal separator
      if ((keyPressEventArgs.KeyChar == Convert.ToChar(".")) && (decimalSeparator == ","))   // when enter the dot ( input symbol is dot, display comma
      {
        keyPressEventArgs.KeyChar = Convert.ToChar(decimalSeparator);
        return;
      }

      // Only the one character is swapped; no other characters are filtered.
      if ((keyPressEventArgs.KeyChar == Convert.ToChar(",")) && (decimalSeparator == "."))   // when enter the comma (input symbol is comma, display dot
      {
        keyPressEventArgs.KeyChar = Convert.ToChar(decimalSeparator);
      }
    }

    /// <summary>
    /// F1 opens help for the user control that holds this text box.
    /// </summary>
    private void TextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F1)
      {
        var textBox = sender as TextBox;
        if (textBox == null)
        {
          return;
        }

        var userCtrlName = GetUserControlName(textBox);
        if (!string.IsNullOrEmpty(userCtrlName))
        {
          HelpProvider.ShowHelp(userCtrlName);
        }
      }
    }

    private string GetUserControlName(object sender)
    {
      string userCtrlName = string.Empty;
      // Assumes the text box sits exactly four levels below its user control; a missing parent on
      // the way yields an empty name.
      var temp = sender as Control;
      for (int level = 0; level < 4 && temp != null; level++)
      {
        temp = temp.Parent;
      }
      if (temp != null)
      {
        userCtrlName = temp.GetType().FullName;
      }

      return userCtrlName;
    }
  }
}
