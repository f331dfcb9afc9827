using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.Generic
{
  #region public class GenericDirectControlItem : IRCGenericItemAction

  /// <summary>
  /// Description of GenericDirectControlItem.
  /// </summary>
  public class GenericDirectControlItem : IRCGenericItemAction, IRCGenericItemStatus
  {
    #region private types and constants

    public event ObjectChangedEventHandler Changed = delegate { };

    #endregion private types and constants

    #region private fields

    private readonly string directControlCommand;
    private readonly IInternalControl controlProvider;
    /// <summary>
    /// Replaced as a whole by SetDeviceStatus, so subclasses always read the newest status through
    /// StatusData.
    /// </summary>
    private StatusDataObject statusData;

    #endregion private fields

    #region construction and finalization

    /// <summary>
    /// Initializes a new instance of the <see cref="GenericDirectControlItem"/> class.
    /// </summary>
    /// <param name="theId">The menu item id</param>
    /// <param name="control">The interface of the instrument's control provides methods to acces the instrument</param>
    /// <param name="dirControlCommand"></param>
    /// <param name="name"></param>
    /// <param name="menuDescription"></param>
    public GenericDirectControlItem(string theId, IInternalControl control, string dirControlCommand, string name, string menuDescription)
    {
      // A default status is set first so Enabled can be read before any status arrives.
      StatusData = new StatusDataObject(true);

      ID = theId;

      controlProvider = control;
      directControlCommand = dirControlCommand;
      Description = menuDescription;
      Name = name;
    }

    #endregion construction and finalization

    #region public properties

    #region IRCGenericItemUI implementation

    #region IRCGenericItemMenu implementation

    public string Description { get; private set; }

    /// <summary>
    /// Gets the value of the Enabled flag
    /// </summary>
    /// <value>true if enabled; otherwise, false.</value>
    public virtual bool Enabled
    {
      get
      {
        // Subclasses narrow this further with the state of a single module.
        return StatusData.IsControlAllowed;
      }
    }

    public string ID { get; private set; }

    /// <summary>
    /// Gets the "IsCheckStyleItem" flag of the menu item.
    /// </summary>
    /// <value>If the method returns true, the name of the item will be changed
    /// with a cross in front of the name.</value>
    public virtual bool IsCheckStyleItem
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Gets if the menu item has been checked.
    /// </summary>
    /// <value>The state of the menu item: MenuItemChecked or MenuItemUnchecked.</value>
    public virtual EItemCheckState CheckState
    {
      get
      {
        return EItemCheckState.Unchecked;
      }
    }

    public string Name { get; private set; }

    #endregion IRCGenericItemMenu implementation

    #endregion IRCGenericItemUI implementation

    #region IRCGenericItemStatus implementation
    public StatusDataObject StatusData
    {
      get
      {
        return statusData;
      }

      set
      {
        statusData = value;
      }
    }

    #endregion IRCGenericItemStatus implementation

    #endregion public properties

    #region public methods, incl. public event methods

    public virtual void RaiseChanged()
    {
      // Listeners are told to query Enabled and CheckState again.
      Changed();
    }

    public void SetDeviceStatus(string xmlStatus)
    {
      // An empty status string is ignored and the previous status is kept.
      if (!string.IsNullOrEmpty(xmlStatus))
      {
        // Invalid XML throws, and Changed is then not raised.
        if (!SerializableHelper.SetXml<StatusDataObject>(out statusData, xmlStatus))
          throw new RCFatalException("status data is not valid");

        RaiseChanged();
      }
    }

    #region IRCGenericItemAction implementation

    /// <summary>
    /// Method executed when this items menu entry is selected.
    /// </summary>
    public void Execute()
    {
      // The command string is fixed at construction, e.g. "SetPumpOn" or "SetPumpOff".
      controlProvider.DoDirectControl(directControlCommand);
    }
    #endregion IRCGenericItemAction implementation

    #endregion public methods, incl. public event methods
  }
  #endregion public class GenericDirectControlItem : IRCGenericItemAction
}
