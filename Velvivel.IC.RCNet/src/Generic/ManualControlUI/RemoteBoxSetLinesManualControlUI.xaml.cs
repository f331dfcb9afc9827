/*
 * Manual-control panel that lets a user edit a remote-box output signal string and a pulse length,
 * then sends both to a module as a direct "RemoteBoxSetLines" command. The output signal is edited
 * in overwrite mode: the key handlers replace the character at the caret with 0, 1, p or * and
 * reset characters to '*' on Back or Delete, so the text length stays fixed. The output type found
 * in the text (bits, pulse or none) decides which keys are accepted and whether the pulse length
 * controls are shown. The host drives the panel through ICommandBinding: CanExecute enables the
 * controls and gates Apply and Ok, and Executed stores the values in DataSource and sends the
 * command.
 */
namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.UI.StatusInterfaces;
    using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.Properties;

    /// <summary>
    /// Interaction logic for RemoteBoxSetLinesManualControlUI.xaml 
    /// For manual controlling the RemoteBoxSetLines method module
    /// </summary>
    public partial class RemoteBoxSetLinesManualControlUI : IRCUIStatusBaseEvents, ICommandBinding
    {
        /// <summary>
        /// The enum describes the type of the remote box outputs
        /// </summary>
        private enum RemoteBoxOutputsType
        {
            Bits,  // inputs and outputs come in bits(e.g.1101)
            Pulse,  // input and outputs come in pulse form(e.g. p200)
            None // input and outputs come in default state(e.g. ***********p or ***********1)
        };

        /// <summary>
        /// local controller for remote outputs types
        /// </summary>
        private RemoteBoxOutputsType localRemoteBoxOutputsType;

        /// <summary>
        /// The color for an empty input
        /// </summary>
        private Color color = Color.FromRgb(209, 215, 225);

        /// <summary>
        /// setlines data source
        /// </summary>
        private RemoteBoxDataSource setLinesData;

        public RemoteBoxSetLinesManualControlUI(object dataContext)
        {
            this.InitializeComponent();

            this.DataContext = dataContext;

            // Attaches the F1 help handler to the output signal box; every other key passes
            // through that handler unchanged.
            this.textBox_RemoteBox_OutputSignal.PreviewKeyDown += new KeyEventHandler(this.TextBox_PreviewKeyDown);
        }

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = (string[] orderdIDs, ref IRCDriverRequest[] driverRequests) => { };

        public event LogEntryEventHandler LogEntry = (string messageInLocalLanguage, string messageInEnglish) => { };

        public RemoteBoxDataSource DataSource
        {
            get
            {
                return this.setLinesData;
            }

            set
            {
                // Assigning the source immediately overwrites both text boxes with its values, so
                // it replaces anything already typed.
                this.setLinesData = value;
                this.UpdateDefaultValues();
            }
        }

        public int ModuleIndex { get; set; }

        public Window ParentWindow { get; set; }

        private bool GuiInitialized { get; set; }

        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            var runtime = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtime == null)
            {
                return;
            }

            // The enabled state and the detected output type are set only on the first query;
            // later changes to IsControlAllowed affect only the Apply and Ok state below.
            if (GuiInitialized == false)
            {
                GuiInitialized = true;
                this.EnabledControls(runtime.IsControlAllowed);
            }

            //Special Buttons: Apply & Ok 
            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                // These queries are repeated when the runtime raises PropertyChanged, because
                // RuntimeHelperPropertyChanged asks WPF to re-query all commands.
                e.CanExecute = runtime.IsControlAllowed && this.ValidateValues();
            }
        }

        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            // Validation is repeated here because Executed can be reached without a fresh
            // CanExecute; a failure logs the error and sends nothing.
            if (!ValidateValues())
            {
                return;
            }

            int pulseLength;
            // A pulse length that is not an integer ends the call silently, without logging and
            // without changing DataSource.
            if (!int.TryParse(this.textBox_RemoteBox_PulseLength.Text, out pulseLength))
            {
                return;
            }

            var moduleIndex = this.ModuleIndex;

            var outputSignal = this.textBox_RemoteBox_OutputSignal.Text;

            // DataSource must have been assigned before this point; it keeps the last values that
            // were sent.
            this.setLinesData.OutputSignal = outputSignal;
            this.setLinesData.PulseLength = pulseLength;

            var parameters = new List<CommandParam>
            {
                new CommandParam(
                    (int)Virgo.VirgoDevicePropertySet.RemoteBoxOutputSignal,
                    outputSignal,
                    CommandParam.ParamValueType.String),
                new CommandParam(
                    (int)Virgo.VirgoDevicePropertySet.RemoteBoxPulseLength,
                    pulseLength,
                    CommandParam.ParamValueType.Integer),
            };

            // An empty Guid and 0 are passed together with the module index and the two parameters
            // built above.
            var directCommand = new DirectCommand(Guid.Empty, "RemoteBoxSetLines", 0, moduleIndex, parameters);
            statusPlugIn.TurnModuleOnOff(directCommand);

            if (e.Command == CommandLibrary.CommandOk)
            {
                // Only Ok closes the window, so ParentWindow must be set for that command; Apply
                // leaves the panel open.
                this.ParentWindow.Close();
            }
        }

        public void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Is Help key pressed
            if (e.Key != Key.F1)
            {
                return;
            }

            // Gets the textbox that sends the event
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Parse name
            string userControlName = this.GetUserControlName(textBox);
            // An empty name means the text box was not nested as GetUserControlName expects, so no
            // help is shown.
            if (!string.IsNullOrEmpty(userControlName))
            {
                // Shows help
                HelpProvider.ShowHelp(userControlName);
            }
        }

        private void EnabledControls(bool enabled)
        {
            this.textBox_RemoteBox_OutputSignal.IsEnabled = enabled;
            this.textBox_RemoteBox_PulseLength.IsEnabled = enabled;

            // get the remote box output type
            if (this.textBox_RemoteBox_OutputSignal.Text.Contains("0") ||
                this.textBox_RemoteBox_OutputSignal.Text.Contains("1"))
            {
                // Digits take precedence here, so a text containing both 0 or 1 and p counts as
                // bits. An all-'*' text matches neither branch and keeps the earlier type, which
                // is Bits until it is first set.
                this.localRemoteBoxOutputsType = RemoteBoxOutputsType.Bits;
            }
            else if (this.textBox_RemoteBox_OutputSignal.Text.Contains("p"))
            {
                this.localRemoteBoxOutputsType = RemoteBoxOutputsType.Pulse;
            }

            // The pulse length box and both of its labels are shown only for the pulse type; they
            // are hidden, not collapsed, so the layout keeps their space.
            this.textBox_RemoteBox_PulseLength.Visibility = this.localRemoteBoxOutputsType == RemoteBoxOutputsType.Pulse ? Visibility.Visible : Visibility.Hidden;
            this.label_RemoteBox_PulseLength.Visibility = this.textBox_RemoteBox_PulseLength.Visibility;
            this.label_RemoteBox_PulseLength_Unit.Visibility = this.textBox_RemoteBox_PulseLength.Visibility;
        }

        private string GetUserControlName(object sender)
        {
            var userControlName = string.Empty;

            // Assumes the text box sits exactly three FrameworkElement levels below the element
            // whose parent names the help topic; a different nesting yields no name.
            var borderContext = (((sender as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement;

            var userControl = borderContext?.Parent;
            if (userControl != null)
            {
                // The full type name of that ancestor is used as the help topic key.
                userControlName = userControl.GetType().FullName;
            }

            return userControlName;
        }

        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            // The error code appears only in the trace output; subscribers of LogEntry receive
            // only the two messages.
            System.Diagnostics.Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            this.LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Makes WPF re-run CanExecute, so Apply and Ok follow changes in the runtime, such as
            // IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// textbox key has pressed to change the state of remote output signal
        /// </summary>
        /// <param name="sender">textbox which the key pressed went to</param>
        /// <param name="e">e is the key</param>
        private void TextBox_RemoteBox_OutputSignal_KeyDown(object sender, KeyEventArgs e)
        {
            var textbox = (TextBox)sender;

            if (textbox != null)
            {
                // False means the key is accepted and will overwrite a character.
                bool indexControl = true;

                // None accepts 0, 1, p and Shift+8 (*); Bits accepts 0, 1 and *; Pulse accepts p
                // and *. As a result, p cannot be typed while bits are present, and bits cannot be
                // typed while a p is present, until those characters are reset to '*'.
                switch (this.localRemoteBoxOutputsType)
                {
                    case RemoteBoxOutputsType.None:
                        if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.P || (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D8))
                        {
                            indexControl = false;
                        }

                        break;
                    case RemoteBoxOutputsType.Bits:
                        if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D8))
                        {
                            indexControl = false;
                        }

                        break;
                    case RemoteBoxOutputsType.Pulse:
                        if (e.Key == Key.P || (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D8))
                        {
                            indexControl = false;
                        }

                        break;
                }

                var caretIndex = textbox.SelectionStart;
                var chars = textbox.Text.ToCharArray();

                // Position 14 and beyond is never written, matching the 14-character default, nor
                // is any position past the end of a shorter text.
                if (indexControl == false && caretIndex < 14 && caretIndex < chars.Length)
                {
                    string typedText = string.Empty;

                    // Shift+8 is tested before the digit range, because Key.D8 also falls inside
                    // D0 to D9.
                    if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.D8)
                    {
                        typedText = Convert.ToChar(42).ToString(); // 42 is ASCII of "*"
                    }
                    else if (e.Key >= Key.D0 && e.Key <= Key.D9) // digit 0~9
                    {
                        // The last character of the key name is the digit; for example, Key.D1
                        // gives "D1", which gives "1".
                        typedText = e.Key.ToString().Substring(e.Key.ToString().Length - 1);
                    }
                    else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) // numpad 0~9
                    {
                        typedText = e.Key.ToString().Substring(e.Key.ToString().Length - 1); // out of Numpadx, here x is the number
                    }
                    else if (e.Key == Key.P)
                    {
                        typedText = "p";
                    }

                    if (!string.IsNullOrEmpty(typedText))
                    {
                        // Overwrites the character at the caret instead of inserting one. For
                        // example, "**************" with the caret at 3 and key 1 becomes
                        // "***1**********", with the caret moved to 4.
                        chars[caretIndex] = Convert.ToChar(typedText);
                        caretIndex++;
                    }
                }

                // The text is written back even when no character changed, which also collapses
                // any selection to the caret.
                textbox.Text = new string(chars);
                textbox.SelectionStart = caretIndex;

                RemoteBoxOutputsType currentType = RemoteBoxOutputsType.None;
                bool pulseExists = false;

                // Here p takes precedence over 0 and 1, the reverse of the order used in
                // EnabledControls, and an all-'*' text resets the type to None.
                if (textbox.Text.Contains("p"))
                {
                    currentType = RemoteBoxOutputsType.Pulse;
                    pulseExists = true;
                }
                else if (textbox.Text.Contains("0") || textbox.Text.Contains("1"))
                {
                    currentType = RemoteBoxOutputsType.Bits;
                }

                // need to show pulse input or not
                if (this.localRemoteBoxOutputsType != currentType)
                {
                    this.localRemoteBoxOutputsType = currentType;
                    this.label_RemoteBox_PulseLength.Visibility = pulseExists ? Visibility.Visible : Visibility.Hidden;
                    this.textBox_RemoteBox_PulseLength.Visibility = pulseExists ? Visibility.Visible : Visibility.Hidden;
                    this.label_RemoteBox_PulseLength_Unit.Visibility = pulseExists ? Visibility.Visible : Visibility.Hidden;
                }
            }

            // Every key that reaches this handler is marked handled, so the text box never inserts
            // characters on its own.
            e.Handled = true;
        }

        /// <summary>
        /// Back and delete keys reset a character of the output signal to "*"
        /// </summary>
        /// <param name="sender">sender is textbox</param>
        /// <param name="e">e is the key</param>
        private void TextBox_RemoteBox_OutputSignal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textbox = (TextBox)sender;

            if (textbox == null)
            {
                return;
            }

            if (e.Key != Key.Back && e.Key != Key.Delete)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Back:
                    // Resets the character before the caret and moves the caret back one place;
                    // for example, "***1**********" with the caret at 4 becomes all '*', with the
                    // caret at 3. At caret 0 the event is left unhandled.
                    var backIndex = textbox.SelectionStart;
                    var backChars = textbox.Text.ToCharArray();
                    if (backIndex > 0)
                    {
                        backChars[backIndex - 1] = '*';
                        backIndex = backIndex - 1;

                        textbox.Text = new string(backChars);
                        textbox.SelectionStart = backIndex;
                        e.Handled = true;
                    }

                    break;
                case Key.Delete:
                    var deleteIndex = textbox.SelectionStart;
                    var deleteChars = textbox.Text.ToCharArray();
                    // Resets the character at the caret and moves the caret forward one place; at
                    // the end of the text the event is left unhandled.
                    if (deleteIndex >= 0 && deleteIndex < deleteChars.Length)
                    {
                        deleteChars[deleteIndex] = '*';

                        textbox.Text = new string(deleteChars);
                        textbox.SelectionStart = deleteIndex + 1;
                        e.Handled = true;
                    }

                    break;
            }
        }

        private void UpdateDefaultValues()
        {
            this.textBox_RemoteBox_OutputSignal.Text = this.setLinesData.OutputSignal;
            // For an int, "F0" gives the plain number, for example 200 gives "200".
            this.textBox_RemoteBox_PulseLength.Text = this.setLinesData.PulseLength.ToString("F0");
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            var runtime = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtime == null)
            {
                return;
            }

            // Without this subscription, Apply and Ok would not be re-evaluated when the runtime
            // state changes.
            runtime.PropertyChanged += this.RuntimeHelperPropertyChanged;
        }

        private bool ValidateValues()
        {
            // If the pulse length box has no binding, nothing is validated and the result is true.
            var bindingExpression = this.textBox_RemoteBox_PulseLength.GetBindingExpression(TextBox.TextProperty);

            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    this.RaiseLogError(
                        ELogErrorCodes.Error_Validata_Values,
                        Resource.Info_Validate_Values,
                        "RemoteBox pulse length out of range: " + bindingExpression.ValidationError.ErrorContent);
                }

                // Any binding error rejects the values, but the error is logged only when a
                // ValidationError object is available.
                return false;
            }

            return true;
        }
    }
}
