using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  [Serializable]
  [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
  [DesignerCategory("code")]
  public class SerializerUnitDescriptionType
  {
    private UnitEnum unitField;

    /// <remarks/>
    public UnitEnum Unit {
      get {
        return unitField;
      }
      set {
        unitField = value;
      }
    }

    private string formatStringField;

    /// <remarks/>
    public string FormatString {
      get {
        return formatStringField;
      }
      set {
        formatStringField = value;
      }
    }

    private string maskStringField;

    /// <remarks/>
    public string MaskString {
      get {
        return maskStringField;
      }
      set {
        maskStringField = value;
      }
    }

    private string firmwareFormatStringField;

    /// <remarks/>
    public string FirmwareFormatString {
      get {
        return firmwareFormatStringField;
      }
      set {
        firmwareFormatStringField = value;
      }
    }
  }

  [Serializable]
  [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
  [DesignerCategory("code")]
  public class SerializerUnitDefinitionType
  {
    private string typeField;

    /// <remarks/>
    public string Type {
      get {
        return typeField;
      }
      set {
        typeField = value;
      }
    }

    private string propertyNameField;

    /// <remarks/>
    public string PropertyName {
      get {
        return propertyNameField;
      }
      set {
        propertyNameField = value;
      }
    }

    private SerializerUnitDescriptionType baseUnitField;

    /// <remarks/>
    public SerializerUnitDescriptionType BaseUnit {
      get {
        return baseUnitField;
      }
      set {
        baseUnitField = value;
      }
    }

    private System.Collections.Generic.List<SerializerUnitDescriptionType> conversionUnitsField;

    /// <remarks/>
    [XmlElement("ConversionUnits")]
    public System.Collections.Generic.List<SerializerUnitDescriptionType> ConversionUnits {
      get {
        return conversionUnitsField;
      }
      set {
        conversionUnitsField = value;
      }
    }
  }

  [Serializable]
  [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
  [DesignerCategory("code")]
  public class SerializerUnitDictionaryType
  {
    private System.Collections.Generic.List<SerializerUnitDefinitionType> unitDefinitionField;

    /// <remarks/>
    [XmlElement("UnitDefinition")]
    public System.Collections.Generic.List<SerializerUnitDefinitionType> UnitDefinition {
      get {
        return unitDefinitionField;
      }
      set {
        unitDefinitionField = value;
      }
    }

    private string moduleTypeField;

    /// <remarks/>
    public string ModuleType {
      get {
        return moduleTypeField;
      }
      set {
        moduleTypeField = value;
      }
    }
  }

  /// <summary>
  /// This class represent the business layer type for the "UnitDictionaryType".
  /// </summary>
  public sealed class UnitDictionaryType : DeviceCapabilitiesPart, IUnitDictionary
  {
    public BindingList<UnitDefinitionType> UnitDefinition
    {
      get { return m_unitDefinition.InnerList; }
    }

    IReadOnlyBindingList<IUnitDefinition> IUnitDictionary.UnitDefinitions
    {
      get { return m_unitDefinition; }
    }

    /// <summary>
    /// This string identifies the module type to which this dictionary refers.
    /// </summary>
    public string ModuleType { get { return m_moduleType; } private set { if (m_moduleType != value) { m_moduleType = value; OnPropertyChanged("ModuleType"); } } }

    private string m_moduleType;

    /// <summary>
    /// The unit definitions of this dictionary.
    /// </summary>
    private readonly BindingListWithReadOnlyInterface<UnitDefinitionType, IUnitDefinition> m_unitDefinition = new BindingListWithReadOnlyInterface<UnitDefinitionType, IUnitDefinition>();

    /// <summary>
    /// constructor
    /// </summary>
    public UnitDictionaryType(CapabilitiesBaseType root)
      : base(root)
    {
      RegisterNestedObjectList(m_unitDefinition);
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
    internal void InitFromBO(UnitDictionaryType src)
    {
      CopyFrom(src);
    }

    private UnitDefinitionType CreateUnitDef(System.Type type, int index)
    {
      return new UnitDefinitionType(Root);
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFromSerializer" />
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      // don't use type cast in production code to be able to detect program logic errors!
      Debug.Assert((serObj is SerializerUnitDictionaryType) || (serObj == null), "Wrong input data type!");
      SerializerUnitDictionaryType ser = (SerializerUnitDictionaryType)serObj;

      // define Business Fields init logic...
      ModuleType = ser.ModuleType;
      ListHelper.CopyFromSerializer(m_unitDefinition.InnerList, ser.UnitDefinition, CreateUnitDef);
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFrom" />
    protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // don't use type cast in production code to be able to detect program logic errors!
      Debug.Assert((src is UnitDictionaryType) || (src == null), "Wrong input data type!");
      UnitDictionaryType bo = (UnitDictionaryType)src;

      // define Business Fields init logic...
      ModuleType = bo.ModuleType;
      ListHelper.CopyFrom(m_unitDefinition.InnerList, bo.UnitDefinition, CreateUnitDef);
    }

    public UnitParameter GetUnitParams(object obj, string propertyName, UnitEnum targetUnit)
    {
      string type = obj.GetType().FullName;
      foreach (UnitDefinitionType unitDef in UnitDefinition)
      {
        if (unitDef.Type.Equals(type, StringComparison.InvariantCulture) && unitDef.PropertyName.Equals(propertyName, StringComparison.InvariantCulture))
        {
          if ((targetUnit == unitDef.BaseUnit.Unit) ||
              (targetUnit == UnitEnum.NoUnit))
          {
            return unitDef.BaseUnit.FirmwareFormatStringSpecified
              ? new UnitParameter(unitDef.BaseUnit.Unit, unitDef.BaseUnit.MaskString, unitDef.BaseUnit.FormatString, unitDef.BaseUnit.FirmwareFormatString)
              : new UnitParameter(unitDef.BaseUnit.Unit, unitDef.BaseUnit.MaskString, unitDef.BaseUnit.FormatString);
          }
          else
            if (unitDef.ConversionUnits != null)
            {
              foreach (UnitDescriptionType conversionUnit in unitDef.ConversionUnits)
              {
                if (conversionUnit.Unit == targetUnit)
                {
                  return conversionUnit.FirmwareFormatStringSpecified
                    ? new UnitParameter(conversionUnit.Unit, conversionUnit.MaskString, conversionUnit.FormatString, conversionUnit.FirmwareFormatString)
                    : new UnitParameter(conversionUnit.Unit, conversionUnit.MaskString, conversionUnit.FormatString);
                }
              }
            }
        }
      }
      return null;
    }
  }
}
