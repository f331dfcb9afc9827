namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop
{
  using System;
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using DriverBaseBO;
  using Method;
  using TimeTable.UserControls.Alias;

public class AliasPartialLoopInjectionType : MethodPart, IAliasPartialLoopInjectionType
  {
    #region Members

    private bool airSegment;
    private bool headSpacePressure;
    private float needleHeight;
    private int rinsingVolume;
    private int injectionVolume;
    private TTAliasInjectionVolumeInput volumeInput;
    private TTAliasSyringeSpeed syringeSpeed;
    private bool washAfterInjection;

    #endregion

    #region Constructor / Destructor

    public AliasPartialLoopInjectionType(MethodBaseType root, DataType type) : base(root, type) { }

    public AliasPartialLoopInjectionType(MethodBaseType root, MethodPart lower,
                                         MethodPart upper, MethodPart fullDefault,
                                         MethodPart defaultData) : base(root, lower, upper, fullDefault, defaultData)
    {
    }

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

    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public new FlexCubeMethod Root
    {
      get
      {
        return (FlexCubeMethod) base.Root;
      }
    }

    public TTAliasSyringeSpeed SyringeSpeed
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

    public TTAliasInjectionVolumeInput VolumeInput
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

    protected override object CreateSerializerObject()
    {
      return new SerializerAliasPartialLoopInjectionType();
    }

    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);

      AliasPartialLoopInjectionType bo = (AliasPartialLoopInjectionType)src;

      VolumeInput = bo.VolumeInput;
      InjectionVolume = bo.InjectionVolume;
      RinsingVolume = bo.RinsingVolume;
      NeedleHeight = bo.NeedleHeight;
      SyringeSpeed = bo.SyringeSpeed;
      AirSegment = bo.AirSegment;
      HeadSpacePressure = bo.HeadSpacePressure;
      WashAfterInjection = bo.WashAfterInjection;
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      SerializerAliasPartialLoopInjectionType ser = (SerializerAliasPartialLoopInjectionType)serObj;

      VolumeInput = ser.VolumeInput;
      InjectionVolume = ser.InjectionVolume;
      RinsingVolume = ser.RinsingVolume;
      NeedleHeight = ser.NeedleHeight;
      SyringeSpeed = ser.SyringeSpeed;
      AirSegment = ser.AirSegment;
      HeadSpacePressure = ser.HeadSpacePressure;
      WashAfterInjection = ser.WashAfterInjection;
    }

    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);

      SerializerAliasPartialLoopInjectionType ser = (SerializerAliasPartialLoopInjectionType)serObj;

      ser.InjectionVolume = InjectionVolume;
      ser.RinsingVolume = RinsingVolume;
      ser.NeedleHeight = NeedleHeight;
      ser.SyringeSpeed = SyringeSpeed;
      ser.AirSegment = AirSegment;
      ser.HeadSpacePressure = HeadSpacePressure;
      ser.WashAfterInjection = WashAfterInjection;
      ser.VolumeInput = VolumeInput;
    }
    #endregion
  }

  [Serializable]
  [DesignerCategory("code")]
  [DebuggerStepThrough]
  [GeneratedCode("TallalorCodeGen", "1.0.5847.25581")]
  public class SerializerAliasPartialLoopInjectionType
  {
    public bool AirSegment { get; set; }
    public TTAliasInjectionVolumeInput VolumeInput { get; set; }
    public bool HeadSpacePressure { get; set; }
    public int InjectionVolume { get; set; }
    public float NeedleHeight { get; set; }
    public int RinsingVolume { get; set; }
    public TTAliasSyringeSpeed SyringeSpeed { get; set; }
    public bool WashAfterInjection { get; set; }
  }
}
