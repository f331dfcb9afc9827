using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  /// <summary>
  /// This class represent the business layer type for the "UnitDefinitionType".
  /// </summary>
  public sealed class UnitDefinitionType : DeviceCapabilitiesPart, IUnitDefinition
  {
    /// <summary>
    /// Gets the type this unit definition refers to (class + namespace).
    /// </summary>
    public string Type
    {
      // Read-only to callers; only the copy methods below assign it.
      get { return m_type; }
      private set
      {
        // Justification for Disable CA1062, CA1820: The string comparison is much more readable this way
#pragma warning disable 1062,1820
        if (m_type != value)
        {
          m_type = value;
          // Raised only when the value actually changes, so repeated copies of equal data stay
          // silent.
          OnPropertyChanged("Type");
        }
#pragma warning restore 1062,1820
      }
    }

    /// <summary>
    /// Gets the name of the property this unit definition refers to (e.g. "Length").
    /// </summary>
    public string PropertyName
    {
      get { return m_propertyName; }
      private set
      {
        // Justification for Disable CA1062, CA1820: The string comparison is much more readable this way
#pragma warning disable 1062,1820
        if (m_propertyName != value)
        {
          m_propertyName = value;
          OnPropertyChanged("PropertyName");
        }
#pragma warning restore 1062,1820
      }
    }

    /// <summary>
    /// Gets the base unit, in which the property values are saved in the device.
    /// I.e. pump_parameter.flow.firmware_format_string returns the value in this unit.
    /// </summary>
    public UnitDescriptionType BaseUnit
    {
      get { return m_baseUnit; }
    }

    /// <summary>
    /// Explicit interface members return the same instances as the public properties, so changes
    /// through either view are seen by both.
    /// </summary>
    IUnitDescription IUnitDefinition.BaseUnit
    {
      get { return m_baseUnit; }
    }

    /// <summary>
    /// Gets the conversion units list defined for the property.
    /// </summary>
    public BindingList<UnitDescriptionType> ConversionUnits
    {
      get { return m_conversionUnits.InnerList; }
    }

    IReadOnlyBindingList<IUnitDescription> IUnitDefinition.ConversionUnits
    {
      get { return m_conversionUnits; }
    }

    /// <summary>
    /// Type of this unit definition (class + namespace).
    /// </summary>
    private string m_type;

    /// <summary>
    /// Name of the property this unit definition is about.
    /// </summary>
    private string m_propertyName;

    /// <summary>
    /// The base unit for this property.
    /// </summary>
    private readonly UnitDescriptionType m_baseUnit;

    /// <summary>
    /// The conversion units for this property.
    /// </summary>
    private readonly BindingListWithReadOnlyInterface<UnitDescriptionType, IUnitDescription> m_conversionUnits =
      new BindingListWithReadOnlyInterface<UnitDescriptionType, IUnitDescription>();

    /// <summary>
    /// constructor
    /// </summary>
    internal UnitDefinitionType(CapabilitiesBaseType root)
      : base(root)
    {
      // The base unit is created once and never replaced; copies overwrite its fields in place, so
      // references held by binding code stay valid.
      m_baseUnit = new UnitDescriptionType(root);
      RegisterNestedObject(m_baseUnit);

      // Registering the list lets the base class treat its elements as nested parts of this
      // object.
      RegisterNestedObjectList(m_conversionUnits);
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
    internal void InitFromBO(UnitDefinitionType src)
    {
      CopyFrom(src);
    }

    /// <summary>
    /// Type and index are ignored: every list element is a plain UnitDescriptionType bound to the
    /// same Root as this definition.
    /// </summary>
    private UnitDescriptionType CreateUnitDesc(System.Type type, int index)
    {
      return new UnitDescriptionType(Root);
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFromSerializer" />
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);

      // don't use type cast in production code to be able to detect program logic errors!
      Debug.Assert((serObj is SerializerUnitDefinitionType) || (serObj == null), "Wrong input data type!");
      // A wrong type passes the assert only in release builds and then fails at the cast; a null
      // input passes both and fails at the first member access.
      SerializerUnitDefinitionType ser = (SerializerUnitDefinitionType)serObj;

      // define Business Fields init logic...
      BaseUnit.FromSerializer(ser.BaseUnit);
      // Reuses the existing list through the helper instead of assigning a new one, so the
      // InnerList binding and the read-only wrapper stay the same object.
      ListHelper.CopyFromSerializer(m_conversionUnits.InnerList, ser.ConversionUnits, CreateUnitDesc);

      // These two are the match keys for GetUnitParams lookups, compared by ordinal
      // culture-invariant equality against the full type name.
      PropertyName = ser.PropertyName;
      Type = ser.Type;
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFrom" />
    protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
    {
      base.OnCopyFrom(src);

      // don't use type cast in production code to be able to detect program logic errors!
      Debug.Assert((src is UnitDefinitionType) || (src == null), "Wrong input data type!");
      UnitDefinitionType bo = (UnitDefinitionType)src;

      // define Business Fields init logic...

      BaseUnit.CopyFrom(bo.BaseUnit);
      ListHelper.CopyFrom(m_conversionUnits.InnerList, bo.ConversionUnits, CreateUnitDesc);

      PropertyName = bo.PropertyName;
      Type = bo.Type;
    }
  }
}
