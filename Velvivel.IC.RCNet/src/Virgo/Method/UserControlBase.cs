/*
 * Base user control that two-way binds child controls to model objects through WinForms Binding
 * objects and reports what happens to those bindings. Each Set*Binding helper first clears the
 * control's existing bindings, then adds one Binding whose BindingComplete goes to
 * OnBindingComplete. That handler shows or clears ErrorProvider errors and raises
 * DataBindingCompleteState for every completion. It also raises PropertyChanged for
 * control-to-model pushes that differ from the last one raised, and records the binding's source
 * in DataSourceObject. On Leave, DataSourceObject is written into SelectedTreeNode.Tag, and
 * GetNames lists the texts of the other nodes in that node's tree.
 */
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.RCNet.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Virgo.Method
{
  public class UserControlBase : UserControl
  {
    #region Fields
    /// <summary>
    /// Bound to this control; errors from failed bindings appear beside the offending child
    /// control.
    /// </summary>
    internal readonly ErrorProvider ErrorProvider;
    #endregion

    #region Events
    /// <summary>
    /// Raised for every binding completion whose binding has a control, whatever the state.
    /// </summary>
    public event DataBindingStateEventHandler DataBindingCompleteState;    
    /// <summary>
    /// Raised only for successful control-to-model updates that differ from the previously raised
    /// one.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;


    private void RaiseDataBindingCompleteState(CustomBindingCompleteArgs e)
    {
      DataBindingCompleteState?.Invoke(this, e);
    }

    protected void RaisePropertyChanged(CustomPropertyChangedEventArgs e)
    {
      PropertyChanged?.Invoke(this, e);
    }
    #endregion

    #region Properties
    public Dosino DosinoDataSource { get; set; }
    /// <summary>
    /// Overwritten with the data source of any binding that completes, and copied into
    /// SelectedTreeNode.Tag when focus leaves this control.
    /// </summary>
    public virtual object DataSourceObject { get; set; }

    /// <summary>
    /// Must be set, and attached to a TreeView, before GetNames is called; its Name decides which
    /// nodes GetNames skips.
    /// </summary>
    public TreeNode SelectedTreeNode { get; set; }
    public System.Windows.Forms.Control ValidationControl { get; set; }
    public Dictionary<string, string> SerialNumbers { get; set; }

    /// <summary>
    /// Last arguments actually raised through PropertyChanged; RaisePropertyChangedEvent compares
    /// new arguments against it to drop repeats.
    /// </summary>
    private CustomPropertyChangedEventArgs LatestPropertyChangedEventArgs { get; set; }
    #endregion

    #region Constructor
    public UserControlBase()
    {
      // Hooks Leave so the edited model is written back to the selected tree node whenever focus
      // moves elsewhere.
      Leave += UserControlBaseLeave;
      ErrorProvider = new ErrorProvider(this);
    }
    #endregion

    /// <summary>
    /// Walks the tree depth-first, adding each node's Text before its children's, and skips any
    /// node whose Name equals the selected node's. A skipped node's children are still visited.
    /// Example: roots A (children B, C) and D, with C selected, gives ["A", "B", "D"].
    /// </summary>
    private List<string> FindNodes(IEnumerable treeNodeCollection)
    {
      var items = new List<string>();
      foreach (TreeNode sibling in treeNodeCollection)
      {
        if (sibling.Name != SelectedTreeNode.Name)
        {
          items.Add(sibling.Text);
        }
        FindRecursive(ref items, sibling);
      }
      return items;
    }

    /// <summary>
    /// Recursive step of FindNodes: same name test and same parent-before-children order, appending
    /// to the shared list.
    /// </summary>
    private void FindRecursive(ref List<string> list, TreeNode treeNode)
    {
      foreach (TreeNode childNode in treeNode.Nodes.Cast<TreeNode>())
      {
        if (childNode.Name != SelectedTreeNode.Name)
        {
          list.Add(childNode.Text);
        }
        FindRecursive(ref list, childNode);
      }

    }

    private void UserControlBaseLeave(object sender, EventArgs e)
    {
      // Without a selected node there is nowhere to store the model, so nothing happens.
      if (SelectedTreeNode != null)
      {
        SelectedTreeNode.Tag = DataSourceObject;
      }
    }

    /// <summary>
    /// Starts from the root collection of the selected node's TreeView, so names from every branch
    /// are returned; throws if SelectedTreeNode or its TreeView is null.
    /// </summary>
    public List<string> GetNames()
    {
      var treeNodeCollection = SelectedTreeNode.TreeView.Nodes;
      return FindNodes(treeNodeCollection);
    }

    /// <summary>
    /// Empty hook for derived controls to override.
    /// </summary>
    public virtual void EnabledControls()
    {

    }

    /// <summary>
    /// Default reports valid; derived controls override to add real checks.
    /// </summary>
    public virtual bool IsValid()
    {
      return true;
    }

    /// <summary>
    /// Empty hook for derived controls to override.
    /// </summary>
    internal virtual void ShowInvalidEntries()
    {
      return;
    }

    public virtual object GetDataSourceObject()
    {
      return DataSourceObject;
    }

    /// <summary>
    /// Shared BindingComplete handler for every binding these helpers create. Bindings without a
    /// control are ignored entirely. The handler updates errors and change events by state, then
    /// raises DataBindingCompleteState and adopts the binding's data source.
    /// </summary>
    private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
    {
      if (e.Binding.Control != null)
      {

        switch (e.BindingCompleteState)
        {
          case BindingCompleteState.Success:
            // Clear removes the errors shown on all controls of this provider, not only on the
            // control whose binding succeeded.
            ErrorProvider.Clear();

            var checkState = CheckState.Unchecked;
            // Only pushes from control to model count as user changes; model-to-control refreshes
            // raise no PropertyChanged.
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
            {
              // Controls other than check boxes keep Unchecked, so their CheckState always
              // compares equal in the repeat check.
              var control = e.Binding.Control as CheckBox;
              if (control != null)
              {
                checkState = control.CheckState;
              }

              // PropertyValue is the control's displayed Text, not the model value; for a combobox
              // this is the shown key, not the stored value.
              var propertyChangedArgs = new CustomPropertyChangedEventArgs
              {
                ControlName = e.Binding.Control.Name,
                PropertyName = e.Binding.BindingMemberInfo.BindingMember,
                PropertyValue = e.Binding.Control.Text,
                CheckState = checkState
              };
              RaisePropertyChangedEvent(propertyChangedArgs);
            }
            break;
          case BindingCompleteState.DataError:
            // The parse or format error text is shown next to the control, and the completion is
            // marked cancelled.
            ErrorProvider.SetError(e.Binding.Control, e.ErrorText);
            e.Cancel = true;
            break;
          case BindingCompleteState.Exception:
            // Exception completions show the exception's message in the same way as data errors.
            ErrorProvider.SetError(e.Binding.Control, e.Exception.Message);
            e.Cancel = true;
            break;
        }

        var bindingCompleteArgs = new CustomBindingCompleteArgs
        {
          State = e.BindingCompleteState
        };
        // Raised after error handling for success, data error and exception alike.
        RaiseDataBindingCompleteState(bindingCompleteArgs);

        // With bindings to several models, this ends up holding the source of whichever binding
        // completed last.
        if (e.Binding.DataSource != null)
        {
          DataSourceObject = e.Binding.DataSource;
        }
      }
    }

    private void RaisePropertyChangedEvent(CustomPropertyChangedEventArgs propertyChanged)
    {
      // Raises only when control, property, value or check state differs from the last raised
      // arguments. Example: text "5" pushed twice raises once. Only the immediately previous
      // arguments are kept, so "5", "6", "5" raises three times.
      if (LatestPropertyChangedEventArgs == null ||
          LatestPropertyChangedEventArgs.ControlName != propertyChanged.ControlName ||
          LatestPropertyChangedEventArgs.CheckState != propertyChanged.CheckState ||
          LatestPropertyChangedEventArgs.PropertyName != propertyChanged.PropertyName ||
          LatestPropertyChangedEventArgs.PropertyValue != propertyChanged.PropertyValue)
      {
        LatestPropertyChangedEventArgs = propertyChanged;
        RaisePropertyChanged(propertyChanged);
      }
    }

    /// <summary>
    /// Combobox showing the keys of comboListData and storing their values, bound to a Dosino rate.
    /// The Format and Parse handlers below translate the maximum rate to and from the text
    /// "Maximum".
    /// </summary>
    protected void SetSelectionBindingRate(ComboBox control, string controlProperty, Dosino dataSource, string dataSourceProperty, object comboListData)
    {
      control.DataSource = new BindingSource(comboListData, null);
      control.DisplayMember = "Key";
      control.ValueMember = "Value";

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
      };

      binding.BindingComplete += OnBindingComplete;
      // Format runs on model-to-control transfers and Parse on control-to-model ones, after the
      // binding's own formatting is enabled by the constructor's true argument.
      binding.Format += DosingRateToDisplay;
      binding.Parse += DisplayToDosingRate;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// For string targets, shows a rate within 0.001 of MaxRate as "Maximum" and any other as two
    /// decimals. Example: MaxRate 10 and 9.9995 gives "Maximum", while 9.5 gives "9.50". The
    /// unboxing cast requires the bound property to hold a float.
    /// </summary>
    private static void DosingRateToDisplay(object sender, ConvertEventArgs e)
    {
      Debug.Log(1, "start");
      Debug.LogFormat(1, "desired type: {0} value: {1}",
          e.DesiredType.ToString(), e.Value.ToString());

      if (e.DesiredType == typeof(string))
      {
        var dataSource = (sender as Binding)?.DataSource as Dosino;
        if (dataSource != null)
          e.Value = (Math.Abs((float)e.Value - dataSource.MaxRate) < 0.001) ? "Maximum" : $"{(float)e.Value:F2}";
      }

      Debug.Log(1, "end");
    }

    /// <summary>
    /// Inverse of DosingRateToDisplay: only the exact text "Maximum" becomes MaxRate; any other
    /// text is left for the binding's default parsing.
    /// </summary>
    private static void DisplayToDosingRate(object sender, ConvertEventArgs e)
    {
      Debug.Log(1, "start");
      Debug.LogFormat(1, "desired type: {0} value: {1}",
          e.DesiredType.ToString(), e.Value.ToString());

      if (e.DesiredType == typeof(float) && e.Value.ToString() == "Maximum")
      {
        var dataSource = (sender as Binding)?.DataSource as Dosino;
        if (dataSource != null)
          e.Value = dataSource.MaxRate;

      }
      Debug.Log(1, "end");
    }

    /// <summary>
    /// Binds a boolean property of a model (<paramref name="dataSource"/>) with a control component (<paramref name="control"/>)
    /// in two-way fashion.
    /// </summary>
    /// <param name="control">Binding compliant control component.</param>
    /// <param name="controlProperty">Property name in control component.</param>
    /// <param name="dataSource">A model to bind the property of. Model must implement INotifyPropertyChanged interface.</param>
    /// <param name="dataSourceProperty">Property name in model object.</param>
    protected void SetBooleanBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
    {

      // Removes every binding on the control, not only one for controlProperty, so repeated calls
      // rebind instead of stacking bindings.
      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Binds a numeric property of a model (<paramref name="dataSource"/>) with a control component (<paramref name="control"/>)
    /// in two-way fashion, formatted with <paramref name="format"/>.
    /// </summary>
    /// <param name="control">Binding compliant control component.</param>
    /// <param name="controlProperty">Property name in control component.</param>
    /// <param name="dataSource">A model to bind the property of. Model must implement INotifyPropertyChanged interface.</param>
    /// <param name="dataSourceProperty">Property name in model object.</param>
    /// <param name="format">Format string of the displayed value.</param>
    protected void SetNumberBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format)
    {
      control.DataBindings.Clear();
      // FormatString applies on display, e.g. "F2" shows 3.14159 as "3.14", and formatting is also
      // used to parse the typed text back.
      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormatString = format,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Binds a model property (<paramref name="dataSourceProperty" />) of the type T from <paramref name="dataSource" /> model with 
    /// <paramref name="control" /> combobox in two-way fashion. <paramref name="controlProperty" /> of the <paramref name="control" /> is going
    /// to be Selected Item. FormatString <strong>IS NOT</strong> assigned and all values of T are displayed.
    /// </summary>
    /// <typeparam name="T">Type of model property.</typeparam>
    /// <param name="control">Combobox control to bind the model property with.</param>
    /// <param name="controlProperty">Control property. MUST BE "SelectedItem".</param>
    /// <param name="dataSource">Model. Must implement <see cref="INotifyPropertyChanged" /> interface.</param>
    /// <param name="dataSourceProperty">Model property.</param>
    protected void SetSelectionBinding<T>(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
    {
      control.DisplayMember = "Name";
      control.ValueMember = "Value";

      // Each entry must expose Name and Value, which DisplayMember and ValueMember above refer to.
      control.DataSource = new BindingSource(EnumCollection<T>.DataSource, null);

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    ///<summary>
    ///Binds a model property (<paramref name="dataSourceProperty"/>) of the type T from <paramref name="dataSource"/> model with 
    ///<paramref name="control"/> combobox in two-way fashion. <paramref name="controlProperty"/> of the <paramref name="control"/> is going
    ///to be Selected Item. FormatString <strong>IS NOT</strong> assigned.
    ///</summary>
    ///<param name="control">Combobox control to bind the model property with.</param>
    ///<param name="controlProperty">Control property. MUST BE "SelectedItem".</param>
    ///<param name="dataSource">Model. Must implement <see cref="INotifyPropertyChanged"/> interface.</param>
    ///<param name="dataSourceProperty">Model property.</param>
    ///<param name="exceptProperty">Values of T not to display.</param>
    protected void SetSelectionBinding<T>(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, T[] exceptProperty)
    {
      control.DisplayMember = "Name";
      control.ValueMember = "Value";

      var currentList = EnumCollection<T>.DataSource;
      var list = new List<EnumClass<T>>();
      // Exclusion matches each excepted value's ToString() against an entry's Name. Example:
      // exceptProperty { Off } drops the entry named "Off" and keeps the rest in their original
      // order.
      foreach (var enumClass in currentList.Where(enumClass => exceptProperty.All(i => i.ToString() != enumClass.Name)))
      {
        list.Add(enumClass);
      }

      control.DataSource = new BindingSource(list, null);

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    protected void SetTextBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
    {
      // Checked before touching the control, so a null model leaves the control's existing
      // bindings intact.
      if (dataSource == null)
      {
        throw new ArgumentNullException(nameof(dataSource));
      }
      control.DataBindings.Clear();
      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Like SetNumberBinding, but also attaches caller-supplied converters. toDisplay runs on
    /// Format (model to control) and toStorage on Parse (control to model); a null handler adds
    /// nothing.
    /// </summary>
    protected void SetNumberBindingEx(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format, ConvertEventHandler toDisplay, ConvertEventHandler toStorage)
    {
      if (dataSource == null)
      {
        // Thrown before any existing binding is cleared.
        throw new ArgumentNullException(nameof(dataSource));
      }

      control.DataBindings.Clear();
      var binding = new Binding(controlProperty, dataSource, dataSourceProperty)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
        FormatString = format,
        FormattingEnabled = true
      };

      binding.BindingComplete += OnBindingComplete;

      binding.Format += toDisplay;
      binding.Parse += toStorage;

      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Entries become key/value pairs: the string key is shown and the int value stored. Example:
    /// {"Low": 1, "High": 2} with controlProperty "SelectedValue" writes 2 when "High" is picked.
    /// </summary>
    protected void SetSelectionBindingEx(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, int> comboListData)
    {
      control.DataSource = new BindingSource(comboListData, null);
      control.DisplayMember = "Key";
      control.ValueMember = "Value";

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Same as SetSelectionBindingEx, but the stored values are Pump objects keyed by their display
    /// text.
    /// </summary>
    protected void SetSelectionBindingPump(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, Pump> comboListData)
    {
      control.DataSource = new BindingSource(comboListData, null);
      control.DisplayMember = "Key";
      control.ValueMember = "Value";

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }

    /// <summary>
    /// Same as SetSelectionBindingEx, but the stored values are Dosino objects keyed by their
    /// display text.
    /// </summary>
    protected void SetSelectionBindingDosino(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, Dosino> comboListData)
    {
      control.DataSource = new BindingSource(comboListData, null);
      control.DisplayMember = "Key";
      control.ValueMember = "Value";

      control.DataBindings.Clear();

      var binding = new Binding(controlProperty, dataSource, dataSourceProperty, true, DataSourceUpdateMode.OnPropertyChanged)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
      };

      binding.BindingComplete += OnBindingComplete;
      control.DataBindings.Add(binding);
    }


    /// <summary>
    /// Signatures for the two events above, carrying the custom argument types in place of the
    /// framework ones.
    /// </summary>
    public delegate void DataBindingStateEventHandler(object sender, CustomBindingCompleteArgs e);
    public delegate void PropertyChangedEventHandler(object sender, CustomPropertyChangedEventArgs e);
  }
}
