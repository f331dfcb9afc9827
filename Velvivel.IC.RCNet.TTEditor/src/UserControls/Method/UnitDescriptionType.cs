using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  /// <summary>
  /// This class represent the business layer type for the "UnitDescriptionType".
  /// </summary>
  public sealed class UnitDescriptionType : DeviceCapabilitiesPart, IUnitDescription
  {
    /// <summary>
    /// Unit in which the property is available. (enum)
    /// </summary>
    public UnitEnum Unit { get { return m_unit; } private set { if (m_unit != value) { m_unit = value; OnPropertyChanged("Unit"); } } }

    /// <summary>
    /// String that shows how to format the value of a property when displaying it.
    /// </summary>
    public string FormatString { get { return m_formatString; } private set { if (m_formatString != value) { m_formatString = value; OnPropertyChanged("FormatString"); } } }

    /// <summary>
    /// Input mask to be performed when displaying the value of a property.
    /// </summary>
    public string MaskString { get { return m_maskString; } private set { if (m_maskString != value) { m_maskString = value; OnPropertyChanged("MaskString"); } } }

    /// <summary>
    /// String that shows how to format the value of a property when asking the firmware.
    /// </summary>
    public string FirmwareFormatString { get { return m_firmwareFormatString; } private set { if (m_firmwareFormatString != value) { m_firmwareFormatString = value; OnPropertyChanged("FirmwareFormatString"); } } }

    /// <summary>
    /// Specifies whether the firmware format string is specified or not.
    /// </summary>
    public bool FirmwareFormatStringSpecified { get { return m_firmwareFormatStringSpecified; } private set { if (m_firmwareFormatStringSpecified != value) { m_firmwareFormatStringSpecified = value; OnPropertyChanged("FirmwareFormatStringSpecified"); } } }

    /// <summary>
    /// Unit of the property. (enum)
    /// </summary>
    private UnitEnum m_unit;

    /// <summary>
    /// String that shows how to format the value of a property.
    /// </summary>
    private string m_formatString;

    /// <summary>
    /// Input mask to be performed when displaying the value of a property.
    /// </summary>
    private string m_maskString;

    /// <summary>
    /// String that shows how to format the value of a property when asking the firmware.
    /// </summary>
    private string m_firmwareFormatString;

    /// <summary>
    /// Specifies whether the firmware format string is specified or not.
    /// </summary>
    private bool m_firmwareFormatStringSpecified;

    /// <summary>
    /// constructor
    /// </summary>
    internal UnitDescriptionType(CapabilitiesBaseType root)
      : base(root)
    {
    }

    /// <summary>
    /// Initializes this business object from a serializer object.
    /// </summary>
    /// <param name="serObj">Serializer object</param>
    internal void InitFromSerializer(object serObj)
    {
      FromSerializer(serObj);
    }

    /// <summary>
    /// Initializes this business object from a another business object.
    /// </summary>
    /// <param name="src">Source business object</param>
    internal void InitFromBO(UnitDescriptionType src)
    {
      CopyFrom(src);
    }

    private void UpdateFirmwareFormatStringSpecified()
    {
      // Null and empty both count as "not specified"; this flag decides whether lookups build a
      // UnitParameter with or without a firmware string.
      FirmwareFormatStringSpecified = !String.IsNullOrEmpty(FirmwareFormatString);
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFromSerializer" />
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      // don't use type cast in production code to be able to detect program logic errors!
      System.Diagnostics.Debug.Assert((serObj is SerializerUnitDescriptionType) || (serObj == null), "Wrong input data type!");
      SerializerUnitDescriptionType ser = (SerializerUnitDescriptionType)serObj;

      // define Business Fields init logic...
      FormatString = ser.FormatString;
      MaskString = ser.MaskString;
      // Unit is set through MapUnit rather than copied directly from the serializer value.
      Unit = MapUnit(ser.Unit);
      // An empty or null firmware string in the source clears the value, and with it the
      // Specified flag.
      FirmwareFormatString = ser.FirmwareFormatString;
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFrom" />
    protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // don't use type cast in production code to be able to detect program logic errors!
      System.Diagnostics.Debug.Assert((src is UnitDescriptionType) || (src == null), "Wrong input data type!");
      UnitDescriptionType bo = (UnitDescriptionType)src;

      // define Business Fields init logic...
      FormatString = bo.FormatString;
      MaskString = bo.MaskString;
      Unit = bo.Unit;
      // Mirrors the serializer path: an unspecified source firmware string clears the value held
      // here.
      FirmwareFormatString = bo.FirmwareFormatString;
    }

    /// <summary>
    /// Keeps FirmwareFormatStringSpecified derived from FirmwareFormatString. Because setters raise
    /// this only on real changes, the flag is recomputed exactly when the string changes, never set
    /// independently.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);

      // The nested call raises a second notification for FirmwareFormatStringSpecified, only if
      // the flag flips, e.g. "" to "F2".
      if ((propertyName == "FirmwareFormatString"))
      {
        UpdateFirmwareFormatStringSpecified();
      }
    }
  }
}
