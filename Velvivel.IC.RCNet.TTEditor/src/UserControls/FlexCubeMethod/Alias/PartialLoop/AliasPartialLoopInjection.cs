/*
 * Represents a partial-loop injection step of a time table with eight settings: volume input mode,
 * injection and rinsing volumes, needle height, syringe speed, and switches for air segment,
 * head-space pressure and wash after injection. Volume input and syringe speed are kept as ints
 * and are parsed into TTAliasInjectionVolumeInput and TTAliasSyringeSpeed only when GetParameter
 * builds the step's text. Setters notify only on change, and OnCopyFrom copies another entry
 * through them. The serializer overrides move the values to and from
 * SerializerAliasPartialLoopInjection, with a converted read path for infrastructure data.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop
{
  using System;
  using DriverBaseBO;
  using Method;
  using Properties;
  using TimeTable.UserControls.Alias;

  public sealed class AliasPartialLoopInjection : TimeTableEntryBaseType, ITTAliasPartialLoopInjection
  {
    #region Members

    private bool airSegment;
    private bool headSpacePressure;
    /// <summary>
    /// Volumes are printed with a µL suffix and NeedleHeight with mm.
    /// </summary>
    private int injectionVolume;
    private float needleHeight;
    private int rinsingVolume;
    private int syringeSpeed;
    /// <summary>
    /// Decides in GetParameter whether InjectionVolume is printed or replaced by the volume input
    /// name.
    /// </summary>
    private int volumeInput;
    private bool washAfterInjection;

    #endregion

    #region Constructor / Destructor

    public AliasPartialLoopInjection(MethodBaseType root, MethodPart.DataType type) : base(root, type) { }

    public AliasPartialLoopInjection(MethodBaseType root, TimeTableEntryBaseType lower,
                                     TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault,
                                     TimeTableEntryBaseType defaultData) : base(root, lower, upper, fullDefault,
                                                                                defaultData) { }

    #endregion

    #region Public properties

    public bool AirSegment
    {
      get
      {
        return airSegment;
      }
      set
      {
        // The change check keeps repeated assignments, including those made by the copy methods,
        // from raising notifications.
        if (airSegment != value)
        {
          airSegment = value;
          OnPropertyChanged("AirSegment");
        }
      }
    }

    public bool HeadSpacePressure
    {
      get
      {
        return headSpacePressure;
      }
      set
      {
        if (headSpacePressure != value)
        {
          headSpacePressure = value;
          OnPropertyChanged("HeadSpacePressure");
        }
      }
    }

    public int InjectionVolume
    {
      get
      {
        return injectionVolume;
      }
      set
      {
        if (injectionVolume != value)
        {
          injectionVolume = value;
          OnPropertyChanged("InjectionVolume");
        }
      }
    }

    public float NeedleHeight
    {
      get
      {
        return needleHeight;
      }
      set
      {
        // Exact float comparison, so any bitwise-different height notifies.
        if (needleHeight != value)
        {
          needleHeight = value;
          OnPropertyChanged("NeedleHeight");
        }
      }
    }

    public int RinsingVolume
    {
      get
      {
        return rinsingVolume;
      }
      set
      {
        if (rinsingVolume != value)
        {
          rinsingVolume = value;
          OnPropertyChanged("RinsingVolume");
        }
      }
    }

    public int SyringeSpeed
    {
      get
      {
        return syringeSpeed;
      }
      set
      {
        if (syringeSpeed != value)
        {
          syringeSpeed = value;
          OnPropertyChanged("SyringeSpeed");
        }
      }
    }

    public int VolumeInput
    {
      get
      {
        return volumeInput;
      }
      set
      {
        if (volumeInput != value)
        {
          volumeInput = value;
          OnPropertyChanged("VolumeInput");
        }
      }
    }

    public bool WashAfterInjection
    {
      get
      {
        return washAfterInjection;
      }
      set
      {
        if (washAfterInjection != value)
        {
          washAfterInjection = value;
          OnPropertyChanged("WashAfterInjection");
        }
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Must create the type that both serializer overrides cast to.
    /// </summary>
    protected override object CreateSerializerObject()
    {
      return new SerializerAliasPartialLoopInjection();
    }

    /// <summary>
    /// The switch has no default. If VolumeInput parses to a number that neither case matches, the
    /// method returns this initial empty string, whereas AliasMove.GetParameter throws in the same
    /// situation.
    /// </summary>
    protected override string GetParameter()
    {
      string parameter = string.Empty;

      // Enum.Parse on the decimal text also accepts numbers that no member defines, so parsing
      // itself does not fail for an unknown SyringeSpeed or VolumeInput.
      TTAliasSyringeSpeed aliasSpeed = (TTAliasSyringeSpeed)Enum.Parse(typeof(TTAliasSyringeSpeed), SyringeSpeed.ToString());
      TTAliasInjectionVolumeInput aliasVolumeInput = (TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), VolumeInput.ToString());
      switch (aliasVolumeInput)
      {
        // Puts the volume input name in the first slot instead of a volume. For example,
        // RinsingVolume 100, NeedleHeight 2 and AirSegment true give "FromSampleData", "100 µL",
        // "2 mm", the speed name, "Yes" and then the other two switches.
        case TTAliasInjectionVolumeInput.FromSampleData:
          parameter = string.Format(FlexCubeMethodResources.String_TTAliasPartialLoopInjectionWithParametersInjectionVolumeFromSampleData,
                                  aliasVolumeInput.ToString() ?? "",
                                  string.Format("{0} µL", RinsingVolume),
                                  string.Format("{0} mm", NeedleHeight),
                                  string.Format("{0}", aliasSpeed),
                                  AirSegment ? "Yes" : "No",
                                  HeadSpacePressure ? "Yes" : "No",
                                  WashAfterInjection ? "Yes" : "No");
          break;
        // Here the first argument is the entered volume, so InjectionVolume 20 gives "20 µL"; the
        // other six arguments match the FromSampleData case.
        case TTAliasInjectionVolumeInput.InjectionVolume:
          parameter = string.Format(FlexCubeMethodResources.String_TTAliasPartialLoopInjectionWithParameters,
                                    string.Format("{0} µL", InjectionVolume),
                                    string.Format("{0} µL", RinsingVolume),
                                    string.Format("{0} mm", NeedleHeight),
                                    string.Format("{0}", aliasSpeed),
                                    AirSegment ? "Yes" : "No",
                                    HeadSpacePressure ? "Yes" : "No",
                                    WashAfterInjection ? "Yes" : "No");
          break;
      }

      return parameter;
    }

    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // Throws InvalidCastException if src is not an AliasPartialLoopInjection; the base copy has
      // already run by then.
      AliasPartialLoopInjection bo = (AliasPartialLoopInjection) src;

      VolumeInput = bo.VolumeInput;
      RinsingVolume = bo.RinsingVolume;
      InjectionVolume = bo.InjectionVolume;
      NeedleHeight = bo.NeedleHeight;
      SyringeSpeed = bo.SyringeSpeed;
      AirSegment = bo.AirSegment;
      HeadSpacePressure = bo.HeadSpacePressure;
      WashAfterInjection = bo.WashAfterInjection;
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      SerializerAliasPartialLoopInjection ser = (SerializerAliasPartialLoopInjection) serObj;

      // With infrastructure data, the ints, the float and the bools pass through FromSerInt,
      // FromSerDouble and FromSerBool, with NeedleHeight widened to double and narrowed back to
      // float. SyringeSpeed is assigned as stored in both branches.
      if (ContainsInfrastructureData)
      {
        RinsingVolume = FromSerInt(ser.RinsingVolume);
        InjectionVolume = FromSerInt(ser.InjectionVolume);
        VolumeInput = FromSerInt(ser.VolumeInput);
        NeedleHeight = (float) FromSerDouble(ser.NeedleHeight);
        AirSegment = FromSerBool(ser.AirSegment);
        HeadSpacePressure = FromSerBool(ser.HeadSpacePressure);
        WashAfterInjection = FromSerBool(ser.WashAfterInjection);
        SyringeSpeed = ser.SyringeSpeed;
      }
      else
      {
        // Otherwise every value is taken exactly as stored.
        VolumeInput = ser.VolumeInput;
        InjectionVolume = ser.InjectionVolume;
        RinsingVolume = ser.RinsingVolume;
        NeedleHeight = ser.NeedleHeight;
        SyringeSpeed = ser.SyringeSpeed;
        AirSegment = ser.AirSegment;
        HeadSpacePressure = ser.HeadSpacePressure;
        WashAfterInjection = ser.WashAfterInjection;
      }
    }

    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);

      SerializerAliasPartialLoopInjection ser = (SerializerAliasPartialLoopInjection) serObj;

      // Writes all eight values unchanged, whichever read path filled them.
      ser.InjectionVolume = InjectionVolume;
      ser.VolumeInput = VolumeInput;
      ser.RinsingVolume = RinsingVolume;
      ser.NeedleHeight = NeedleHeight;
      ser.SyringeSpeed = SyringeSpeed;
      ser.AirSegment = AirSegment;
      ser.HeadSpacePressure = HeadSpacePressure;
      ser.WashAfterInjection = WashAfterInjection;
    }

    #endregion
  }

  /// <summary>
  /// Serializable carrier whose auto-properties mirror the entry's eight settings, including the
  /// int forms of VolumeInput and SyringeSpeed, with no change checks.
  /// </summary>
  [Serializable]
  public class SerializerAliasPartialLoopInjection : SerializerTimeTableEntryBaseType
  {
    #region Public properties

    public bool AirSegment { get; set; }
    public bool HeadSpacePressure { get; set; }
    public float NeedleHeight { get; set; }
    public int RinsingVolume { get; set; }
    public int InjectionVolume { get; set; }
    public int SyringeSpeed { get; set; }
    public int VolumeInput { get; set; }
    public bool WashAfterInjection { get; set; }

    #endregion
  }
}
