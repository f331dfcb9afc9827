using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.Types;

namespace Velvivel.IC.RCNet.Generic
{
  /// <summary>
  /// Description of PumpOffItem.
  /// </summary>
  public class PumpOffItem : GenericDirectControlItem
  {
    #region public fields

    #endregion public fields

    #region construction and finalization

    /// <summary>
    /// Initializes a new instance of the <see cref="PumpOffItem"/> class.
    /// </summary>
    /// <param name="theId">The menu item id</param>
    /// <param name="index">The conditoner index </param>
    /// <param name="control">The interface of the instrument's control provides methods to acces the instrument</param>
    /// <param name="name"></param>
    /// <param name="menuDescription"></param>
    public PumpOffItem(string theId, int index, IInternalControl control, string name, string menuDescription)
      : base(theId, control, "SetPumpOff", name, menuDescription)
    {
      Index = index;
    }

    #endregion construction and finalization

    #region public properties

    #region IRCGenericItemUI implementation

    #region IRCGenericItemMenu implementation

    /// <summary>
    /// Index into ICModuleStatusList; it is not range-checked, so an index beyond the list throws
    /// when Enabled is read.
    /// </summary>
    private int Index
    {
      get;
      set;
    }
    /// <summary>
    /// Gets the value of the Enabled flag
    /// </summary>
    /// <value>true if enabled; otherwise, false.</value>
    public override bool Enabled
    {
      get
      {
        // Offered only while control is allowed and this module's pump is running, so it never
        // sends off to a pump that is off.
        return StatusData.IsControlAllowed && StatusData.ICModuleStatusList[Index].PumpIsOn;
      }
    }
    #endregion IRCGenericItemMenu implementation

    #endregion IRCGenericItemUI implementation

    #endregion public properties
  }
}
