/*
 * Builds a fixed two-level menu: a container item whose submenu holds two hard-coded child items.
 * Each child returns constant caption, ID, name and description, is always enabled and always
 * allows closing, and creates a new GenericCtrl when asked for its control. The container creates
 * its two children once, in its constructor, and returns a fresh array of them on every ChildItems
 * read. The container's ID is the only value set from outside. Each Changed and Close event starts
 * with an empty delegate and nothing in these classes raises it.
 */
using Agilent.RapidControl.GenericInterfaces;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Generic
{
  #region public class GenericItem2Container : IRCGenericItemContainer

  /// <summary>
  /// Description of GenericChildItem1.
  /// </summary>
  public class GenericChildItem1 : IRCGenericItemUI
  {
    public string Caption
    {
      get
      {
        return "Child Item 1";
      }
    }

    public Agilent.RapidControl.GenericInterfaces.EUIMode Mode
    {
      get
      {
        return Agilent.RapidControl.GenericInterfaces.EUIMode.NotSpecified;
      }
    }

    public string Description
    {
      get
      {
        return "Description of Child Item 1";
      }
    }

    public bool Enabled
    {
      get
      {
        return true;
      }
    }

    public string ID
    {
      get
      {
        return "ChildItem1";
      }
    }

    public bool IsCheckStyleItem
    {
      get
      {
        return false;
      }
    }

    public string Name
    {
      get
      {
        return "Child Item 1";
      }
    }

    /// <summary>
    /// The empty delegate means the event can be invoked without a null check, even with no
    /// subscribers.
    /// </summary>
    public event ObjectChangedEventHandler Changed = delegate { };

    public event CloseEventHandler Close = delegate { };

    /// <summary>
    /// Always true, so closing this item is never refused.
    /// </summary>
    public bool CanClose()
    {
      return true;
    }

    /// <summary>
    /// Each call returns a new GenericCtrl, so repeated calls never share one control instance.
    /// </summary>
    public Agilent.RapidControl.IRCIFBase CreateControl()
    {
      return new GenericCtrl();
    }
  }

  public class GenericChildItem2 : IRCGenericItemUI
  {
    public string Caption
    {
      get
      {
        return "Child Item 2";
      }
    }

    public Agilent.RapidControl.GenericInterfaces.EUIMode Mode
    {
      get
      {
        return Agilent.RapidControl.GenericInterfaces.EUIMode.NotSpecified;
      }
    }

    public string Description
    {
      get
      {
        return "Description of Child Item 2";
      }
    }

    public bool Enabled
    {
      get
      {
        return true;
      }
    }

    public string ID
    {
      get
      {
        return "ChildItem2";
      }
    }

    public bool IsCheckStyleItem
    {
      get
      {
        return false;
      }
    }

    public string Name
    {
      get
      {
        return "Child Item 2";
      }
    }

    public event ObjectChangedEventHandler Changed = delegate { };

    public event CloseEventHandler Close = delegate { };

    public bool CanClose()
    {
      return true;
    }

    public Agilent.RapidControl.IRCIFBase CreateControl()
    {
      return new GenericCtrl();
    }
  }

  /// <summary>
  /// Description of GenericItem2Container.
  /// </summary>
  public class GenericItem2Container : IRCGenericItemContainer
  {
    /// <summary>
    /// Filled only by the constructor. Order is ChildItem1, then ChildItem2, and ChildItems keeps
    /// that order.
    /// </summary>
    private readonly List<IRCGenericItemBase> childItems = new List<IRCGenericItemBase>();

    public GenericItem2Container(string theId)
    {
      ID = theId;

      childItems.Add(new GenericChildItem1());
      childItems.Add(new GenericChildItem2());
    }

    public IRCGenericItemBase[] ChildItems
    {
      get
      {
        // ToArray copies the list, so a caller that changes the returned array leaves childItems
        // unchanged.
        return childItems.ToArray();
      }
    }
    public string Description
    {
      get
      {
        return "Menu Item 2 with Submenu";
      }
    }
    public bool Enabled
    {
      get
      {
        return true;
      }
    }
    public string ID { get; private set; }

    public bool IsCheckStyleItem
    {
      get
      {
        return false;
      }
    }

    public string Name
    {
      get
      {
        return "Menu Item 2 (with Submenu)";
      }
    }
    public event ObjectChangedEventHandler Changed = delegate { };
  }

  #endregion public class GenericItem2Container : IRCGenericItemContainer
}
