using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  [Serializable]
  [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
  [DesignerCategory("code")]
  public class SerializerXMLResourcesType
  {
    private string methodDefaultField;

    public string MethodDefault {
      get {
        return methodDefaultField;
      }
      set {
        methodDefaultField = value;
      }
    }

    private string methodLowerField;

    public string MethodLower {
      get {
        return methodLowerField;
      }
      set {
        methodLowerField = value;
      }
    }

    private string methodUpperField;

    public string MethodUpper {
      get {
        return methodUpperField;
      }
      set {
        methodUpperField = value;
      }
    }

    private string configDefaultField;

    /// <remarks/>
    public string ConfigDefault {
      get {
        return configDefaultField;
      }
      set {
        configDefaultField = value;
      }
    }

    private string statusDefaultField;

    /// <remarks/>
    public string StatusDefault {
      get {
        return statusDefaultField;
      }
      set {
        statusDefaultField = value;
      }
    }

    private string configDriverItemsField;

    /// <remarks/>
    public string ConfigDriverItems {
      get {
        return configDriverItemsField;
      }
      set {
        configDriverItemsField = value;
      }
    }

    private string deviceCapabilityDriverItemsField;

    /// <remarks/>
    public string DeviceCapabilityDriverItems {
      get {
        return deviceCapabilityDriverItemsField;
      }
      set {
        deviceCapabilityDriverItemsField = value;
      }
    }

    private string statusDriverItemsField;

    /// <remarks/>
    public string StatusDriverItems {
      get {
        return statusDriverItemsField;
      }
      set {
        statusDriverItemsField = value;
      }
    }

    private string diagDriverItemsField;

    /// <remarks/>
    public string DiagDriverItems {
      get {
        return diagDriverItemsField;
      }
      set {
        diagDriverItemsField = value;
      }
    }

    private string methodDriverItemsField;

    /// <remarks/>
    public string MethodDriverItems {
      get {
        return methodDriverItemsField;
      }
      set {
        methodDriverItemsField = value;
      }
    }
  }

  public sealed class XMLResourcesType : DeviceCapabilitiesPart, IXMLResources
  {
    public string MethodDefault {
      get { return m_methodDefault; }
      private set {
        if (m_methodDefault != value) {
          m_methodDefault = value;
          OnPropertyChanged("MethodDefault");
        }
      }
    }

    public string MethodLower {
      get { return m_methodLower; }
      private set {
        if (m_methodLower != value) {
          m_methodLower = value;
          OnPropertyChanged("MethodLower");
        }
      }
    }

    public string MethodUpper {
      get { return m_methodUpper; }
      private set {
        if (m_methodUpper != value) {
          m_methodUpper = value;
          OnPropertyChanged("MethodUpper");
        }
      }
    }

    public string ConfigDefault {
      get { return m_configDefault; }
      private set {
        if (m_configDefault != value) {
          m_configDefault = value;
          OnPropertyChanged("ConfigDefault");
        }
      }
    }

    public string StatusDefault {
      get { return m_statusDefault; }
      private set {
        if (m_statusDefault != value) {
          m_statusDefault = value;
          OnPropertyChanged("StatusDefault");
        }
      }
    }

    public string ConfigDriverItems {
      get { return m_configDriverItems; }
      private set {
        if (m_configDriverItems != value) {
          m_configDriverItems = value;
          OnPropertyChanged("ConfigDriverItems");
        }
      }
    }

    public string DeviceCapabilityDriverItems {
      get { return m_deviceCapabilityDriverItems; }
      private set {
        if (m_deviceCapabilityDriverItems != value) {
          m_deviceCapabilityDriverItems = value;
          OnPropertyChanged("DeviceCapabilityDriverItems");
        }
      }
    }

    public string StatusDriverItems {
      get { return m_statusDriverItems; }
      private set {
        if (m_statusDriverItems != value) {
          m_statusDriverItems = value;
          OnPropertyChanged("StatusDriverItems");
        }
      }
    }

    public string DiagDriverItems {
      get { return m_diagDriverItems; }
      private set {
        if (m_diagDriverItems != value) {
          m_diagDriverItems = value;
          OnPropertyChanged("DiagDriverItems");
        }
      }
    }

    public string MethodDriverItems {
      get { return m_methodDriverItems; }
      private set {
        if (m_methodDriverItems != value) {
          m_methodDriverItems = value;
          OnPropertyChanged("MethodDriverItems");
        }
      }
    }

    private string m_methodDefault;
    private string m_methodLower;
    private string m_methodUpper;
    private string m_configDefault;
    private string m_statusDefault;
    private string m_configDriverItems;
    private string m_deviceCapabilityDriverItems;
    private string m_statusDriverItems;
    private string m_diagDriverItems;
    private string m_methodDriverItems;

    /// <summary>
    /// constructor
    /// </summary>
    internal XMLResourcesType(CapabilitiesBaseType root)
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
    internal void InitFromBO(XMLResourcesType src)
    {
      CopyFrom(src);
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFromSerializer" />
    protected override void OnCopyFromSerializer(object serObj)
    {
      SerializerXMLResourcesType ser = (SerializerXMLResourcesType)serObj;

      MethodDefault = ser.MethodDefault;
      MethodLower = ser.MethodLower;
      MethodUpper = ser.MethodUpper;
      ConfigDefault = ser.ConfigDefault;
      StatusDefault = ser.StatusDefault;
      ConfigDriverItems = ser.ConfigDriverItems;
      DeviceCapabilityDriverItems = ser.DeviceCapabilityDriverItems;
      StatusDriverItems = ser.StatusDriverItems;
      DiagDriverItems = ser.DiagDriverItems;
      MethodDriverItems = ser.MethodDriverItems;
    }

    /// <see cref="DeviceCapabilitiesPart.OnCopyFrom" />
    protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
    {
      XMLResourcesType bo = (XMLResourcesType)src;

      MethodDefault = bo.MethodDefault;
      MethodLower = bo.MethodLower;
      MethodUpper = bo.MethodUpper;
      ConfigDefault = bo.ConfigDefault;
      StatusDefault = bo.StatusDefault;
      ConfigDriverItems = bo.ConfigDriverItems;
      DeviceCapabilityDriverItems = bo.DeviceCapabilityDriverItems;
      StatusDriverItems = bo.StatusDriverItems;
      DiagDriverItems = bo.DiagDriverItems;
      MethodDriverItems = bo.MethodDriverItems;
    }
  }
}
