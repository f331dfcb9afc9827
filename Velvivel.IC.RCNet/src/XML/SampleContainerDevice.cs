// XML classes of the sample container device description (the tray of the sample changer with the
// places that take sample containers) exchanged with the host: Alias/ControlIF.WashAndSampleContainers.cs serializes one
// for UploadSampleContainerDevice and 2Plates10VialsSampleContainerDevice.xml holds the default one.
namespace Velvivel.IC.RCNet.XML.SampleContainerDevice
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// A sample container device: common data, rendering, its size, the locations that take
    /// containers and how their address blocks map onto the device.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SampleContainerDevice
    {
        private static XmlSerializer serializer;

        public CommonType Common { get; set; }

        public SampleContainerDeviceRendering Rendering { get; set; }

        public CartesianGeometryType CartesianGeometry { get; set; }

        [XmlArrayItem("ContainerLocation", IsNullable = false)]
        public List<ContainerLocationType> CartesianContainerLocations { get; set; }

        public AddressingType Addressing { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializerFactory().CreateSerializer(typeof(SampleContainerDevice));
                }
                return serializer;
            }
        }

        public virtual string Serialize()
        {
            using (var writer = new System.IO.StringWriter())
            {
                Serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public class CommonType
    {
        public string DisplayName { get; set; }

        public int NumContainerLocation { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class SampleContainerDeviceRendering
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public class CartesianGeometryType
    {
        public DimensionType Dimension { get; set; }
    }

    /// <summary>
    /// A size in mm.
    /// </summary>
    [System.SerializableAttribute()]
    public class DimensionType
    {
        [XmlAttribute]
        public double XDimension { get; set; }

        [XmlAttribute]
        public double YDimension { get; set; }
    }

    /// <summary>
    /// A position in mm from the device's origin.
    /// </summary>
    [System.SerializableAttribute()]
    public class PositionType
    {
        [XmlAttribute]
        public double XPosition { get; set; }

        [XmlAttribute]
        public double YPosition { get; set; }
    }

    /// <summary>
    /// A place on the device that takes a sample container: the container put there, the
    /// containers that fit, its geometry and the address block its locations are numbered by.
    /// </summary>
    [System.SerializableAttribute()]
    public class ContainerLocationType
    {
        public ContainerLocationTypeContainer Container { get; set; }

        public ContainerLocationTypeCompatibleContainers CompatibleContainers { get; set; } = new ContainerLocationTypeCompatibleContainers();

        public ContainerLocationTypeGeometry Geometry { get; set; }

        [XmlAttribute]
        public string AddressBlockID { get; set; }

        [XmlAttribute]
        public bool Exchangeable { get; set; }

        [XmlAttribute]
        public bool Definable { get; set; }
    }

    /// <summary>
    /// The container placed at a location, turned by Rotation degrees.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class ContainerLocationTypeContainer
    {
        [XmlAttribute]
        public string Identifier { get; set; }

        [XmlAttribute]
        public double Rotation { get; set; }
    }

    /// <summary>
    /// Identifiers of the sample containers that fit a location.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class ContainerLocationTypeCompatibleContainers
    {
        [XmlElement("Container")]
        public List<string> Containers { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class ContainerLocationTypeGeometry
    {
        public DimensionType Dimension { get; set; }

        public PositionType Position { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public class AddressingType
    {
        [XmlElement("AddressBlock")]
        public List<AddressingTypeAddressBlock> AddressBlock { get; set; }
    }

    /// <summary>
    /// Maps the address block ID of a container location onto the device's location Index.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class AddressingTypeAddressBlock
    {
        public LocationMappingType LocationMapping { get; set; }

        [XmlAttribute]
        public string ID { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public class LocationMappingType
    {
        [XmlAttribute]
        public int Index { get; set; }
    }
}
