/*
 * Holds the same six alias move settings as AliasMove, but with position type, needle position and
 * rack position typed as the TTAliasPositionType, TTNeedlePosition and TTRackPosition enums rather
 * than ints. Each setter notifies only on a real change, and the copy methods route every value
 * through the setters. Serialization goes through SerializerAliasMoveType, which carries the enum
 * values directly and is read back without any infrastructure-data branch.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove
{
  using System;
  using DriverBaseBO;
  using Method;
  using TimeTable.UserControls.Alias;

  /// <summary>
  /// Class AliasMoveType.
  /// Holds basic needle settings.
  /// </summary>
  public class AliasMoveType : MethodPart, IAliasMoveType 
  {
    public AliasMoveType(MethodBaseType root, DataType type) : base(root,type)
    {
    }

    public AliasMoveType(MethodBaseType root, MethodPart lower,
                         MethodPart upper, MethodPart fullDefault,
                         MethodPart defaultData) : base(root, lower, upper, fullDefault, defaultData)
    {
    }

    #region Private members

    private int column;
    private float depth;
    private TTNeedlePosition needlePosition;
    private TTAliasPositionType positionType;
    private TTRackPosition rackPosition;
    /// <summary>
    /// Not normalized here, so unlike AliasMove.Row this can hold null or an empty string.
    /// </summary>
    private string row;

    #endregion

    #region Public properties

    public int Column
    {
      get
      {
        return column;
      }
      set 
      {
        if (column != value) 
        {
          column = value;
          OnPropertyChanged("Column");
        }
      }
    }

    public float Depth
    {
      get
      {
        return depth;
      }
      set 
      {
        // Exact float comparison: any value that differs bitwise counts as a change and notifies.
        if (depth != value) 
        {
          depth = value;
          OnPropertyChanged("Depth");
        }
      }
    }

    public TTNeedlePosition NeedlePosition
    {
      get
      {
        return needlePosition;
      }
      set
      {
        // Enum comparison uses the underlying value, so a cast number that no member defines is
        // still stored and notified.
        if (needlePosition != value)
        {
          needlePosition = value;
          OnPropertyChanged("NeedlePosition");
        }
      }
    }

    public TTAliasPositionType PositionType
    {
      get
      {
        return positionType;
      }
      set
      {
        if (positionType != value)
        {
          positionType = value;
          OnPropertyChanged("PositionType");
        }
      }
    }

    public TTRackPosition RackPosition
    {
      get
      {
        return rackPosition;
      }
      set
      {
        if (rackPosition != value)
        {
          rackPosition = value;
          OnPropertyChanged("RackPosition");
        }
      }
    }

    public string Row
    {
      get
      {
        return row;
      }
      set 
      {
        // Strings compare by content, but null and "" differ, so switching between them notifies.
        if (row != value) 
        {
          row = value;
          OnPropertyChanged("Row");
        }
      }
    }

    /// <summary>
    /// Hides the base Root with a typed view; the cast throws InvalidCastException if the part was
    /// built under a MethodBaseType that is not a FlexCubeMethod.
    /// </summary>
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public new FlexCubeMethod Root
    {
      get
      {
        return (FlexCubeMethod) base.Root;
      }
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// Must create the type that both serializer overrides cast to.
    /// </summary>
    protected override object CreateSerializerObject()
    {
      return new SerializerAliasMoveType();
    }

    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // Throws InvalidCastException if src is not an AliasMoveType; the base copy has already run
      // by then.
      AliasMoveType bo = (AliasMoveType) src;
      
      RackPosition = bo.RackPosition;
      NeedlePosition = bo.NeedlePosition;
      Row = bo.Row;
      Column = bo.Column;
      Depth = bo.Depth;
      PositionType = bo.PositionType;
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      // Values are assigned as stored, with no conversion, and a null Row stays null.
      SerializerAliasMoveType ser = (SerializerAliasMoveType) serObj;
        
      RackPosition = ser.RackPosition;
      NeedlePosition = ser.NeedlePosition;
      Row = ser.Row;
      Column = ser.Column;
      Depth = ser.Depth;
      PositionType = ser.PositionType;
    }

    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);

      // The carrier uses the same enum types, so the values are written without any int
      // conversion.
      SerializerAliasMoveType ser = (SerializerAliasMoveType) serObj;

      ser.Row = Row;
      ser.Depth = Depth;
      ser.NeedlePosition = NeedlePosition;
      ser.PositionType = PositionType;
      ser.RackPosition = RackPosition;
      ser.Column = Column;
    }
    #endregion
  }

  /// <summary>
  /// Flat serializable carrier for AliasMoveType. Unlike SerializerAliasMove, it derives from no
  /// base serializer and stores the three position settings as enums.
  /// </summary>
  [Serializable]
  public class SerializerAliasMoveType 
  {
    #region Private members

    private int column;
    private float depth;
    private TTNeedlePosition needlePosition;
    private TTAliasPositionType positionType;
    private TTRackPosition rackPosition;
    private string row;

    #endregion

    #region Public properties

    public int Column
    {
      get
      {
        return column;
      }
      set
      {
        column = value;
      }
    }

    public float Depth
    {
      get
      {
        return depth;
      }
      set
      {
        depth = value;
      }
    }

    public TTNeedlePosition NeedlePosition
    {
      get
      {
        return needlePosition;
      }
      set
      {
        needlePosition = value;
      }
    }

    public TTAliasPositionType PositionType
    {
      get
      {
        return positionType;
      }
      set
      {
        positionType = value;
      }
    }

    public TTRackPosition RackPosition
    {
      get
      {
        return rackPosition;
      }
      set
      {
        rackPosition = value;
      }
    }

    public string Row
    {
      get
      {
        return row;
      }
      set
      {
        row = value;
      }
    }

    #endregion
  }
}
