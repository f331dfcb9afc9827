using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.RCNet.Helper;


namespace Velvivel.IC.RCNet.Virgo.Method
{
  /// <summary>
  /// Base for settings dialogs. Settings are bound to form fields through the Set...Binding
  /// methods, and binding results feed the ErrorProvider and the two events. When the form loses
  /// focus, DataSourceObject is written back to SelectedTreeNode.Tag.
  /// </summary>
  public class DialogFormBase : Form
  {
    #region Fields
    internal readonly ErrorProvider ErrorProvider;
    #endregion


    #region Events
    public event DataBindingStateEventHandler DataBindingCompleteState;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raised after every completed binding transfer that has a control, whatever its state, so
    /// listeners can react to failed pushes as well as successful ones.
    /// </summary>
    protected virtual void RaiseDataBindingCompleteState(CustomBindingCompleteArgs e)
    {
      DataBindingCompleteState?.Invoke(this, e);
    }

    protected virtual void RaisePropertyChanged(CustomPropertyChangedEventArgs e)
    {
      PropertyChanged?.Invoke(this, e);
    }
    #endregion

    #region Properties
    public Dosino DosinoDataSource { get; set; }
    public virtual object DataSourceObject { get; set; }

    public TreeNode SelectedTreeNode { get; set; }
    public System.Windows.Forms.Control ValidationControl { get; set; }
    public Dictionary<int, string> SerialNumbers { get; set; }

    /// <summary>
    /// Holds the last change that was reported. RaisePropertyChangedEvent compares against it so
    /// the same change is reported only once.
    /// </summary>
    private CustomPropertyChangedEventArgs LatestPropertyChangedEventArgs { get; set; }
    #endregion

    #region Constructor
    public DialogFormBase()
    {
      // Leaving the form stores the current data source object in the tree node's Tag.
      Leave += DialogFormBaseLeave;
      ErrorProvider = new ErrorProvider(this);
    }
    #endregion

    /// <summary>
    /// Collects the Text of every node in the tree, depth first, except nodes whose Name equals the
    /// selected node's Name. Nodes that share that Name are skipped too. Their children are still
    /// visited.
    /// </summary>
    private List<string> FindNodes(IEnumerable treeNodeCollection)
    {
      var items = new List<string>();
      foreach(TreeNode sibling in treeNodeCollection)
      {
        // The comparison is by Name, not by reference. SelectedTreeNode must be set before this
        // runs, or it throws.
        if(sibling.Name != SelectedTreeNode.Name)
        {
          items.Add(sibling.Text);
        }
        FindRecursive(ref items, sibling);
      }
      return items;
    }

    /// <summary>
    /// The list is filled in place, so passing it by ref changes nothing here. A very deep tree
    /// could exhaust the stack.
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

    private void DialogFormBaseLeave(object sender, EventArgs e)
    {
      if (SelectedTreeNode != null)
      {
        SelectedTreeNode.Tag = DataSourceObject;
      }
    }

    /// <summary>
    /// Requires SelectedTreeNode to be set and attached to a TreeView. Otherwise TreeView is null
    /// and this throws.
    /// </summary>
    public List<string> GetNames()
    {
      var treeNodeCollection = SelectedTreeNode.TreeView.Nodes;
      return FindNodes(treeNodeCollection);
    }


    public virtual void EnabledControls()
    {
      
    }

    public virtual object GetDataSourceObject()
    {
      return DataSourceObject;
    }

    /// <summary>
    /// Shared handler for every binding created here. Success clears all error icons. A data error
    /// or exception shows its message beside the field and sets Cancel.
    /// </summary>
    private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
    {
      // Bindings that are not attached to a control are ignored completely, and no event is raised
      // for them.
      if (e.Binding.Control != null)
      {

        switch (e.BindingCompleteState)
        {
          case BindingCompleteState.Success:
            // Clear removes every error on the form, not only the one for this control. A success
            // on one field therefore hides a pending error on another.
            ErrorProvider.Clear();

            var checkState = CheckState.Unchecked;
            // Only control-to-model pushes are reported as changes. Model-to-control refreshes
            // never raise PropertyChanged.
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
            {
              if (e.Binding.Control is CheckBox)
              {
                checkState = (e.Binding.Control as CheckBox).CheckState;
              }

              // PropertyValue is the control's Text, not the model value. For a CheckBox the state
              // travels in CheckState. For every other control CheckState stays Unchecked.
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
            ErrorProvider.SetError(e.Binding.Control, e.ErrorText);
            e.Cancel = true;   
            break;
          case BindingCompleteState.Exception:
            ErrorProvider.SetError(e.Binding.Control, e.Exception.Message);
            e.Cancel = true;
            break;
        }

        var bindingCompleteArgs = new CustomBindingCompleteArgs
        {
          State = e.BindingCompleteState
        };
        RaiseDataBindingCompleteState(bindingCompleteArgs);

        // DataSourceObject follows the data source of whichever binding completed last.
        if (e.Binding.DataSource != null)
        {
          DataSourceObject = e.Binding.DataSource;
        }
      }
    }

    /// <summary>
    /// Drops an event only when all four fields equal the last reported one. For example, two
    /// pushes of "5" into the same field give one event, but a push of "5", then "6", then "5"
    /// gives three.
    /// </summary>
    private void RaisePropertyChangedEvent(CustomPropertyChangedEventArgs propertyChanged)
    {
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
    /// Binds a boolean property of a model (<paramref name="dataSource"/>) with a control component (<paramref name="control"/>)
    /// in two-way fashion.
    /// </summary>
    /// <param name="control">Binding compliant control component.</param>
    /// <param name="controlProperty">Property name in control component.</param>
    /// <param name="dataSource">A model to bind the property of. Model must implement INotifyPropertyChanged interface.</param>
    /// <param name="dataSourceProperty">Property name in model object.</param>
    public void SetBooleanBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty)
    {

      // Clearing first means a control holds only this one binding, so calling this again rebinds
      // the control instead of failing with a duplicate binding.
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
    public void SetNumberBinding(IBindableComponent control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, string format)
    {
      control.DataBindings.Clear();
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

    ///<summary>
    ///Binds a model property (<paramref name="dataSourceProperty"/>) with a combobox (<paramref name="control"/>)
    ///in two-way fashion. The combobox lists the keys of <paramref name="comboListData"/> and stores their values.
    ///</summary>
    ///<param name="control">A combobox to bind the model property with.</param>
    ///<param name="controlProperty">A property of a control.</param>
    ///<param name="dataSource">A model to bind the property of. Model must implement INotifyPropertyChanged interface.</param>
    ///<param name="dataSourceProperty">A property of a model.</param>
    ///<param name="comboListData">Entries of the combobox.</param>
    public void SetSelectionBindingEx(ComboBox control, string controlProperty, INotifyPropertyChanged dataSource, string dataSourceProperty, Dictionary<string, int> comboListData)
    {
      // The data source is set before the binding. The combobox shows the dictionary keys and
      // writes back the int values.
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

    #region Initialize
    private void InitializeComponent()
    {
      SuspendLayout();
      // 
      // DialogFormBase
      // 
      ControlBox = false;
      ClientSize = new Size(284, 262);
      Name = "DialogFormBase";
      StartPosition = FormStartPosition.CenterParent;
      Text = "Base";
      ResumeLayout(false);

    }
    #endregion


    public delegate void DataBindingStateEventHandler(object sender, CustomBindingCompleteArgs e);
    public delegate void PropertyChangedEventHandler(object sender, CustomPropertyChangedEventArgs e);

  }

}
