/*
 * Represents one alias move step of a time table through six settings: position type, needle
 * position, rack position, row, column and depth. The first three are kept as plain ints. Each
 * setter raises a property-change notification only when the value actually changes, and the copy
 * methods assign through those setters, so copies notify too. GetParameter parses the int settings
 * into the alias enums and builds the step's display text, whose shape depends on the position
 * type and on whether the needle is at Work. SerializerAliasMove is the flat carrier that the
 * serializer overrides fill and read, with a separate converted read path for infrastructure data.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove
{
  using System;
  using Method;
  using Properties;
  using TimeTable.UserControls.Alias;

  public sealed class AliasMove : TimeTableEntryBaseType, ITTAliasMove
  {

    public AliasMove(MethodBaseType root, MethodPart.DataType type) : base(root, type)
    {
    }

    public AliasMove(MethodBaseType root, TimeTableEntryBaseType lower,
                     TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault,
                     TimeTableEntryBaseType defaultData) : base(root, lower, upper, fullDefault, defaultData)
    {
    }

    #region Private members

    /// <summary>
    /// The three enum-like settings are stored as ints, and GetParameter turns them back into
    /// TTAliasPositionType, TTNeedlePosition and TTRackPosition by parsing their decimal text.
    /// </summary>
    private int column;
    private float depth;
    private int needlePosition;
    private int positionType;
    private int rackPosition;
    /// <summary>
    /// Holds null until the Row setter first runs, which is why GetParameter still guards it with
    /// ?? "".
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
        // Equal values return early, so a no-op assignment, including one made by the copy
        // methods, raises no notification.
        if (column == value) return;

        column = value;
        OnPropertyChanged("Column");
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
        // Exact float comparison: assigning 2.5f over 2.5f is a no-op, but any value that differs
        // even in the last bit notifies.
        if (depth == value) return;

        depth = value;
        OnPropertyChanged("Depth");
      }
    }

    public int NeedlePosition
    {
      get
      {
        return needlePosition;
      }
      set
      {
        if (needlePosition == value) return;

        needlePosition = value;
        OnPropertyChanged("NeedlePosition");
      }
    }

    public int PositionType
    {
      get
      {
        return positionType;
      }
      set
      {
        if (positionType == value) return;

        positionType = value;
        OnPropertyChanged("PositionType");
      }
    }

    public int RackPosition
    {
      get
      {
        return rackPosition;
      }
      set
      {
        if (rackPosition == value) return;

        rackPosition = value;
        OnPropertyChanged("RackPosition");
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
        // The comparison runs on the raw value, and the null-or-empty mapping comes after it, so
        // once any assignment has run Row reads back a non-null string.
        if (row == value) return;

        row = string.IsNullOrEmpty(value) ? "" : value;
        OnPropertyChanged("Row");
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Must create the same type that OnCopyFromSerializer and OnCopyToSerializer cast to, or those
    /// casts throw.
    /// </summary>
    protected override object CreateSerializerObject()
    {
      return new SerializerAliasMove();
    }


    /// <summary>
    /// Enum.Parse on a decimal string accepts numbers that no member defines. An unknown
    /// PositionType therefore parses, reaches the default case and throws
    /// ArgumentOutOfRangeException. An unknown NeedlePosition simply never equals Work.
    /// </summary>
    protected override string GetParameter()
    {
      string parameter;

      TTAliasPositionType aliasPositionType = (TTAliasPositionType)Enum.Parse(typeof(TTAliasPositionType), PositionType.ToString());
      // Parsed for every case, although the Wash and Waste texts never print it.
      TTNeedlePosition needlePosition = (TTNeedlePosition)Enum.Parse(typeof(TTNeedlePosition), NeedlePosition.ToString());
      switch (aliasPositionType)
      {
        case TTAliasPositionType.VialFromSequence:
        case TTAliasPositionType.VialFromSequencePlusOne:
        case TTAliasPositionType.NextVialFromSequence:
          // Depth is printed only at Work. For example, a sequence vial with the needle at Work
          // and Depth 2.5 gets the resource text followed by ", Needle position=Work, Depth=2.5
          // mm", with the decimal separator following the current culture.
          if (needlePosition == TTNeedlePosition.Work)
          {
            parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithOneParameter,
                aliasPositionType.ToString() ?? "");
            parameter += string.Format(", Needle position={0}", needlePosition);
            parameter += string.Format(", Depth={0} mm", Depth);
          }
          else
          {
            parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithOneParameter,
                                  aliasPositionType.ToString() ?? "");
            parameter += string.Format(", Needle position={0}", needlePosition);
          }
          break;
        case TTAliasPositionType.Rack:
          // RackPosition is parsed only in this case, so rack text appears only for the Rack
          // position type.
          TTRackPosition rackPos = (TTRackPosition)Enum.Parse(typeof(TTRackPosition), RackPosition.ToString());
          // Two resource formats are used here: the Depth one takes six arguments, and the other
          // takes five, ending at the needle position.
          if (needlePosition == TTNeedlePosition.Work)
          {
            parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithParametersAndDepth,
                aliasPositionType.ToString() ?? "",
                string.Format("{0}", rackPos),
                Row ?? "",
                string.Format("{0}", Column),
                string.Format("{0}", needlePosition),
                string.Format("{0} mm", Depth));
          }
          else
          {
            parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithParameters,
                aliasPositionType.ToString() ?? "",
                string.Format("{0}", rackPos),
                Row ?? "",
                string.Format("{0}", Column),
                string.Format("{0}", needlePosition));
          }
          break;
        // Wash and Waste print only the position type name; their rack, row, column, needle and
        // depth values are kept but not shown.
        case TTAliasPositionType.Wash:
          parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithOneParameter,
                                  aliasPositionType.ToString() ?? "");
          break;
        case TTAliasPositionType.Waste:
          parameter = string.Format(FlexCubeMethodResources.String_TTAliasMoveWithOneParameter,
                                  aliasPositionType.ToString() ?? "");
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      return parameter;
    }

    protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // The base copy runs first. The cast throws InvalidCastException if src is not an AliasMove,
      // and because each value goes through its setter, only fields that differ raise
      // notifications.
      AliasMove bo = (AliasMove)src;

      NeedlePosition = bo.NeedlePosition;
      RackPosition = bo.RackPosition;
      Row = bo.Row;
      Column = bo.Column;
      Depth = bo.Depth;
      PositionType = bo.PositionType;
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      SerializerAliasMove ser = (SerializerAliasMove)serObj;

      // With infrastructure data, the numbers pass through FromSerInt and FromSerDouble instead of
      // being taken as stored. Depth is widened to double for that call and narrowed back to
      // float, and Row is copied unchanged.
      if (ContainsInfrastructureData)
      {
        NeedlePosition = FromSerInt(ser.NeedlePosition);
        Depth = (float)FromSerDouble(ser.Depth);
        PositionType = FromSerInt(ser.PositionType);
        Column = FromSerInt(ser.Column);
        Row = ser.Row;
        RackPosition = FromSerInt(ser.RackPosition);
      }
      else
      {
        // Otherwise every value is taken straight from the carrier, and a null Row still becomes
        // "" through the setter.
        NeedlePosition = ser.NeedlePosition;
        RackPosition = ser.RackPosition;
        Depth = ser.Depth;
        Column = ser.Column;
        PositionType = ser.PositionType;
        Row = ser.Row;
      }
    }

    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);

      SerializerAliasMove ser = (SerializerAliasMove)serObj;

      // Writes the six values unchanged, whichever read path filled them; Row is null here only if
      // its setter never ran.
      ser.NeedlePosition = NeedlePosition;
      ser.Depth = Depth;
      ser.PositionType = PositionType;
      ser.Column = Column;
      ser.Row = Row;
      ser.RackPosition = RackPosition;
    }
    #endregion
  }

  /// <summary>
  /// Flat carrier for AliasMove's values, keeping the same ints, float and string, settable without
  /// change checks or Row normalization.
  /// </summary>
  [Serializable]
  public class SerializerAliasMove : SerializerTimeTableEntryBaseType
  {
    #region Private members

    private int column;
    private float depth;
    private int maxVial;
    private int needlePosition;
    private int positionType;
    private int rackPosition;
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

    public int MaxVial
    {
      get
      {
        return maxVial;
      }
      set
      {
        maxVial = value;
      }
    }

    public int NeedlePosition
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

    public int PositionType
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

    public int RackPosition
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
