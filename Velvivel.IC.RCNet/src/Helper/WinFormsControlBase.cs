/*
 * Acts as a base user control that binds Windows Forms and Infragistics controls to properties of
 * INotifyPropertyChanged objects and reports the results back to its owner. Each Set...Binding
 * helper clears the control's existing bindings, creates one Binding that writes to the source on
 * every property change, and hooks OnBindingComplete. That handler updates the shared
 * ErrorProvider and HasError and raises DataBindingCompleteState. For successful control-to-source
 * updates it also raises PropertyChanged, unless the event is identical to the last one raised. It
 * also records the data source of the binding in DataSourceObject.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ReadOnlyCollection;
using System.Collections.Generic;
using System.Linq;
using System;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Infragistics.Win.UltraWinEditors;

namespace Velvivel.IC.RCNet.Helper
{
    public class WinFormsControlBase : UserControl
    {
        /// <summary>
        /// Carries the BindingCompleteState of one binding completion to DataBindingCompleteState
        /// subscribers.
        /// </summary>
        public class CustomBindingCompleteArgs : System.EventArgs
        {
            public BindingCompleteState State;
        }

        /// <summary>
        /// Describes one control-to-source update: the control's name, the bound data member, the
        /// control's Text at that moment and, for check boxes, the check state. Other controls
        /// report Unchecked.
        /// </summary>
        public class CustomPropertyChangedEventArgs : System.EventArgs
        {
            public string ControlName;
            public string PropertyName;
            public string PropertyValue;
            public CheckState CheckState;
        }

        public delegate void DataBindingStateEventHandler(object sender, CustomBindingCompleteArgs e);
        public delegate void PropertyChangedEventHandler(object sender, CustomPropertyChangedEventArgs e);

        public WinFormsControlBase()
        {
            // The ErrorProvider uses this control as its container. OnBindingComplete sets and
            // clears its errors.
            ErrorProvider = new ErrorProvider(this);
        }

        internal readonly ErrorProvider ErrorProvider;
        /// <summary>
        /// Holds the last event args passed on by RaisePropertyChangedEvent, so an event that
        /// repeats all four fields can be dropped. It starts as null, so the first event always
        /// passes.
        /// </summary>
        private CustomPropertyChangedEventArgs LatestPropertyChangedEventArgs { get; set; }

        /// <summary>
        /// Set to true on a data error or an exception, and to false on a successful completion. It
        /// is publicly settable, so callers can also reset it.
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// 是control綁定Dataor有錯誤發生時會觸發
        /// </summary>
        /// <remarks></remarks>
        public event DataBindingStateEventHandler DataBindingCompleteState;

        /// <summary>
        /// 當control的內容改變時觸發
        /// </summary>
        /// <remarks></remarks>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These Invoke and BeginInvoke overloads hide Control's Delegate-based versions, so a
        /// lambda can be passed directly without casting it to a delegate type. The generic Invoke
        /// casts the returned object back to TResult.
        /// </summary>
        public new TResult Invoke<TResult>(System.Func<TResult> method)
        {
            return (TResult)base.Invoke(method);
        }

        public new void Invoke(System.Action method)
        {
            base.Invoke(method);
        }

        /// <summary>
        /// BeginInvoke queues the call on the control's UI thread and returns at once. The returned
        /// IAsyncResult can be passed to EndInvoke to get the result.
        /// </summary>
        public new System.IAsyncResult BeginInvoke(System.Func<object> method)
        {
            return base.BeginInvoke(method);
        }

        public new System.IAsyncResult BeginInvoke(System.Action method)
        {
            return base.BeginInvoke(method);
        }

        /// <summary>
        /// 布林值與實體物件屬性的綁定
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <remarks></remarks>
        protected void SetBooleanBinding(System.Windows.Forms.IBindableComponent control, string controlProperty, System.ComponentModel.INotifyPropertyChanged dataSource, string dataSourceProperty)
        {
            // Clearing first lets a repeated call replace the earlier binding rather than add a
            // second one for the same property, which Windows Forms would reject. It also removes
            // bindings on any other property of the same control.
            control.DataBindings.Clear();
            // Formatting is enabled, so conversion errors reach OnBindingComplete instead of being
            // thrown. OnPropertyChanged writes to the source on every change rather than on
            // validation.
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// 數字與實體物件屬性的綁定
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <param name="format"></param>
        /// <remarks></remarks>
        protected void SetNumberBinding(System.Windows.Forms.IBindableComponent control, string controlProperty, System.ComponentModel.INotifyPropertyChanged dataSource, string dataSourceProperty, string format)
        {
            control.DataBindings.Clear();
            // The format string is applied when the source value is shown in the control. The null
            // argument leaves null-value display at its default.
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged, null, format);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// 選項與實體物件屬性的綁定
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <remarks></remarks>
        protected void SetSelectionBinding<T>(ComboBox control, string controlProperty, System.ComponentModel.INotifyPropertyChanged dataSource, string dataSourceProperty)
        {
            // The list items are EnumCollection<T> entries, shown by Name and stored by Value, so
            // the bound source property receives the Value of the selected entry.
            control.DisplayMember = "Name";
            control.ValueMember = "Value";
            // Wrapping the shared collection in a new BindingSource gives each combo box its own
            // current position, so two combos on the same enum list do not move together.
            control.DataSource = new System.Windows.Forms.BindingSource(EnumCollection<T>.DataSource, null);
            control.DataBindings.Clear();
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// 此method是為了dosino pump的附屬機器而生
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <param name="comboListData"></param>
        /// <remarks></remarks> 
        protected void SetSelectionBindingDosino(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, Dosino> comboListData)
        {
            // Here the data source is set before DisplayMember and ValueMember. Each dictionary
            // entry is a KeyValuePair, so the combo shows the key and the bound property receives
            // the Dosino object itself.
            control.DataSource = new BindingSource(comboListData, null);
            control.DisplayMember = "Key";
            control.ValueMember = "Value";
            control.DataBindings.Clear();

            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// 選項與實體物件屬性的綁定,且異動選項
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <param name="exceptProperty"></param>
        /// <remarks></remarks>
        protected void SetSelectionBinding<T>(ComboBox control, string controlProperty, System.ComponentModel.INotifyPropertyChanged dataSource, string dataSourceProperty, T[] exceptProperty)
        {
            // Works like the enum overload above, but leaves out entries whose Name equals the
            // ToString of any value in exceptProperty.
            control.DisplayMember = "Name";
            control.ValueMember = "Value";

            //Display需要剃除的項目 例如: 只開放顯示PH_Neutral or Conductivity時
            EnumCollection<T> dataSourceEnum = EnumCollection<T>.DataSource;
            var  newList = new List<EnumClass<T>>();

            foreach (var enumClass in dataSourceEnum)
            {
                // An entry is kept only when no excluded value's text matches its Name. For
                // example, excluding one of three values leaves two items. An empty exceptProperty
                // keeps every entry.
                if (exceptProperty.All(i => i.ToString() != enumClass.Name))
                {
                    newList.Add(enumClass);
                }
            }

            // The filtered list is a new List, so entries added to the enum collection later do
            // not appear in this combo.
            control.DataSource = new BindingSource(newList, null);

            control.DataBindings.Clear();
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// 文字與實體物件屬性的綁定
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <remarks></remarks>
        protected void SetTextBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
        {
            // Unlike the helpers above, this one checks the source before any binding is cleared,
            // so a null source leaves the control's existing bindings untouched.
            if (dataSource == null) throw new ArgumentNullException(nameof(dataSource));

            control.DataBindings.Clear();
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }


        /// <summary>
        /// 數字與實體物件屬性的綁定,送往下一層與接收畫面的兩種不同型態
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <param name="format"></param>
        /// <param name="toDisplay"></param>
        /// <param name="toStorage"></param>
        /// <remarks></remarks>
        protected void SetNumberBindingEx(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format, ConvertEventHandler toDisplay, ConvertEventHandler toStorage)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }
            control.DataBindings.Clear();
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged, null, format);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            // toDisplay converts the source value before it is shown, and toStorage converts the
            // typed value before it is written back. This lets the control show a different unit
            // or type than the one the source keeps, for example a source value of 0.5 shown as
            // 500.
            numberFComboBinder.Format += toDisplay;
            numberFComboBinder.Parse += toStorage;

            control.DataBindings.Add(numberFComboBinder);
        }


        /// <summary>
        /// 選項與實體物件屬性的綁定
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <remarks></remarks>
        protected void SetSelectionBindingEx(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, int> comboListData)
        {
            // Each dictionary entry shows its string key and binds its int value, so the source
            // property receives the number paired with the chosen text.
            control.DataSource = new BindingSource(comboListData, null);
            control.DisplayMember = "Key";
            control.ValueMember = "Value";
            control.DataBindings.Clear();
            Binding numberFComboBinder = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            numberFComboBinder.BindingComplete += OnBindingComplete;
            control.DataBindings.Add(numberFComboBinder);
        }

        /// <summary>
        /// Occurs when binding is complete.
        /// </summary>
        /// 
        /// <param name="sender">
        /// The <see cref="T:System.Object" /> that raised this event.
        /// </param>
        /// 
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.BindingCompleteEventArgs" /> that contains the 
        /// event data.
        /// </param>
        private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            // Completions from bindings with no control are ignored entirely, including the
            // DataBindingCompleteState event and the DataSourceObject update.
            if (e.Binding.Control != null)
            {
                CustomBindingCompleteArgs args;
                switch (e.BindingCompleteState)
                {
                    case BindingCompleteState.Success:
                        // A success clears every error on this control's ErrorProvider, not only
                        // the error for this binding.
                        ErrorProvider.Clear();
                        HasError = false;

                        var checkState = CheckState.Unchecked;
                        // Only control-to-source writes raise PropertyChanged. Source-to-control
                        // completions raise only DataBindingCompleteState.
                        if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
                        {
                            // The check state is read from a Windows Forms CheckBox or an
                            // Infragistics UltraCheckEditor. Any other control reports Unchecked.
                            var checkBox = e.Binding.Control as CheckBox;

                            if (checkBox != null)
                            {
                                checkState = checkBox.CheckState;
                            }
                            else
                            {
                                var checkEditor = e.Binding.Control as UltraCheckEditor;

                                if (checkEditor != null)
                                {
                                    checkState = checkEditor.CheckState;
                                }
                            }

                            // PropertyValue is the control's Text, not the bound value, so for a
                            // check box it holds the caption rather than the checked value.
                            CustomPropertyChangedEventArgs propertyChanged = new CustomPropertyChangedEventArgs
                            {
                                ControlName = e.Binding.Control.Name,
                                PropertyName = e.Binding.BindingMemberInfo.BindingMember,
                                PropertyValue = e.Binding.Control.Text,
                                CheckState = checkState
                            };

                            RaisePropertyChangedEvent(propertyChanged);
                        }

                        break;

                    case BindingCompleteState.DataError:
                        // A data error is shown only when the failing control has the same name as
                        // this control's ActiveControl. Errors from other controls leave
                        // ErrorProvider and HasError unchanged and are not cancelled.
                        System.Windows.Forms.Control control = (sender as Binding)?.Control;

                        if (control != null && ActiveControl != null)
                        {
                            if (control.Name == ActiveControl.Name)
                            {
                                ErrorProvider.SetError(e.Binding.Control, e.ErrorText);
                                HasError = true;
                                // Setting Cancel marks this binding operation as failed.
                                e.Cancel = true;
                            }
                        }

                        break;

                    case BindingCompleteState.Exception:
                        // Exceptions are shown regardless of focus, with the exception message as
                        // the error text.
                        ErrorProvider.SetError(e.Binding.Control, e.Exception.Message);
                        HasError = true;
                        e.Cancel = true;
                        break;

                    default:
                        break;
                }

                // Subscribers are told of every completion on a bound control, whatever its state,
                // after ErrorProvider and HasError have been updated.
                args = new CustomBindingCompleteArgs
                {
                    State = e.BindingCompleteState
                };

                RaiseDataBindingCompleteState(args);

                // DataSourceObject ends up holding the source of whichever binding completed last,
                // so with several sources it can switch back and forth. A null source leaves the
                // previous value.
                if (e.Binding.DataSource != null)
                {
                    DataSourceObject = e.Binding.DataSource;
                }
            }
        }

        /// <summary>
        /// This is virtual, so a derived control can react each time a completed binding reports
        /// its source.
        /// </summary>
        public virtual object DataSourceObject { get; set; }

        private void RaiseDataBindingCompleteState(CustomBindingCompleteArgs e)
        {
            DataBindingCompleteState?.Invoke(this, e);
        }

        /// <summary>
        /// This is protected, so derived controls can raise PropertyChanged themselves. Unlike
        /// RaisePropertyChangedEvent, this path does not check for repeats and does not update
        /// LatestPropertyChangedEventArgs.
        /// </summary>
        protected void RaisePropertyChanged(CustomPropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private void RaisePropertyChangedEvent(CustomPropertyChangedEventArgs propertyChanged)
        {
            // A new event passes if any of the control name, check state, member or value differs
            // from the last event. For example, two updates leaving a text box at "5" raise one
            // event, and a later change to "6" raises another. The fields are compared one by one
            // because the args class has no equality of its own.
            if (LatestPropertyChangedEventArgs == null || LatestPropertyChangedEventArgs.ControlName != propertyChanged.ControlName || LatestPropertyChangedEventArgs.CheckState != propertyChanged.CheckState || LatestPropertyChangedEventArgs.PropertyName != propertyChanged.PropertyName || LatestPropertyChangedEventArgs.PropertyValue != propertyChanged.PropertyValue)
            {
                LatestPropertyChangedEventArgs = propertyChanged;
                RaisePropertyChanged(propertyChanged);
            }
        }
    }
}
