using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.Types;

namespace Velvivel.IC.RCNet.Generic
{
  /// <summary>
  /// Description of PumpOnItem.
  /// </summary>
  public class PumpOnItem : GenericDirectControlItem
  {
    #region public fields

    #endregion public fields

    #region construction and finalization

    /// <summary>
    /// Initializes a new instance of the <see cref="PumpOnItem"/> class.
    /// </summary>
    /// <param name="theId">The menu item id</param>
    /// <param name="index">The conditoner index </param>
    /// <param name="control">The interface of the instrument's control provides methods to acces the instrument</param>
    /// <param name="name"></param>
    /// <param name="menuDescription"></param>
    public PumpOnItem(string theId, int index, IInternalControl control, string name, string menuDescription)
      : base(theId, control, "SetPumpOn", name, menuDescription)
    {
      Index = index;
    }

    #endregion construction and finalization

    /// <summary>
    /// Index into ICModuleStatusList; an index outside the list throws when Enabled is read.
    /// </summary>
    private int Index { get;  set; }

    #region public properties

    #region IRCGenericItemUI implementation

    #region IRCGenericItemMenu implementation

    /// <summary>
    /// Gets the value of the Enabled flag
    /// </summary>
    /// <value>true if enabled; otherwise, false.</value>
    public override bool Enabled
    {
      get
      {
        // The reverse of PumpOffItem: enabled only while this module's pump is off, so only one of
        // the two items is enabled at a time.
        return StatusData.IsControlAllowed && !StatusData.ICModuleStatusList[Index].PumpIsOn;
      }
    }
    #endregion IRCGenericItemMenu implementation

    #endregion IRCGenericItemUI implementation

    #endregion public properties
  }
}
