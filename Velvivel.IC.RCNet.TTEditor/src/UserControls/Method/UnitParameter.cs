namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  /// <summary>
  /// Container class for an unit parameter
  /// </summary>
  public class UnitParameter
  {
    /// <summary>
    /// Holds the unit
    /// </summary>
    public UnitEnum Unit { get { return m_unit; } set { m_unit = value; } }

    /// <summary>
    /// Holds the input mask
    /// </summary>
    public string InputMask { get { return m_inputMask; } set { m_inputMask = value; } }

    /// <summary>
    /// Holds the format string
    /// </summary>
    public string FormatString { get { return m_formatString; } set { m_formatString = value; } }

    /// <summary>
    /// Gets the localized name of the unit
    /// </summary>
    public string UnitString { get { return m_ResourceMapper.GetEnumValue(Unit); } }

    /// <summary>
    /// Holds the firmware format string
    /// </summary>
    public string FirmwareFormatString
    {
      // Never returns null once constructed; both constructors pass through the setter.
      get { return m_firmwareFormatString; }
      set
      {
        // The flag is derived here, its setter is private. Example: "%.3f" stores the string and
        // sets true; null or "" stores string.Empty and sets false.
        FirmwareFormatStringSpecified = !string.IsNullOrEmpty(value);
        if (FirmwareFormatStringSpecified)
        {
          m_firmwareFormatString = value;
        }
        else
        {
          m_firmwareFormatString = string.Empty;
        }
      }
    }

    /// <summary>
    /// Holds the value whether the firmware format string is specified or not.
    /// </summary>
    public bool FirmwareFormatStringSpecified { get { return m_firmwareFormatStringSpecified; } private set { m_firmwareFormatStringSpecified = value; } }

    /// <summary>
    /// Holds the unit
    /// </summary>
    private UnitEnum m_unit;

    /// <summary>
    /// Holds the input mask
    /// </summary>
    private string m_inputMask;

    /// <summary>
    /// Holds the format string
    /// </summary>
    private string m_formatString;

    /// <summary>
    /// Holds the firmware format string
    /// </summary>
    private string m_firmwareFormatString;

    /// <summary>
    /// Holds the value whether the firmware format string is specified or not.
    /// </summary>
    private bool m_firmwareFormatStringSpecified;

    /// Resource mapper for enum resources
    private ResourceMapper m_ResourceMapper = new ResourceMapper(UnitDictionaryResources.ResourceManager);
    
    /// <summary>
    /// Creates a new instance
    /// </summary>
    /// <param name="unit">Name of the unit</param>
    /// <param name="inpuMask">Mask to define the user input</param>
    /// <param name="formatString">Format string</param>
    public UnitParameter(UnitEnum unit, string inpuMask, string formatString)
    {
      Unit = unit;
      InputMask = inpuMask;
      FormatString = formatString;
      // Routed through the setter so the three-argument form ends with an empty string and
      // FirmwareFormatStringSpecified false.
      FirmwareFormatString = string.Empty;
    }

    /// <summary>
    /// Creates a new instance
    /// </summary>
    /// <param name="unit">Name of the unit</param>
    /// <param name="inpuMask">Mask to define the user input</param>
    /// <param name="formatString">Format string</param>
    /// <param name="firmwareFormatString">Firmware format string</param>
    public UnitParameter(UnitEnum unit, string inpuMask, string formatString, string firmwareFormatString)
    {
      Unit = unit;
      InputMask = inpuMask;
      FormatString = formatString;
      // A null or empty argument behaves exactly like the three-argument constructor.
      FirmwareFormatString = firmwareFormatString;
    }
  }
}
