// XML classes of the sample container description (a rack, plate or vial tray) exchanged with the
// host: Alias/ControlIF.WashAndSampleContainers.cs serializes one for UploadSampleContainer and 10VialSampleContainer.xml
// holds the default one.
namespace Velvivel.IC.RCNet.XML.SampleContainer
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// A sample container: common data, rendering, geometry (units of wells) and the addressing
    /// blocks that number its locations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SampleContainer
    {
        private static XmlSerializer serializer;

        public CommonType Common { get; set; }

        public SampleContainerRendering Rendering { get; set; }

        public SampleContainerGeometry Geometry { get; set; }

        [XmlArrayItem("Block", IsNullable = false)]
        public List<SampleContainerBlock> Addressing { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializerFactory().CreateSerializer(typeof(SampleContainer));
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
        public string Identifier { get; set; }

        public string DisplayName { get; set; }

        public int NumLocation { get; set; }

        public bool Readonly { get; set; }
    }

    /// <summary>
    /// Free rendering data for the host's tray view.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class SampleContainerRendering
    {
        public string XML { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]
    public class SampleContainerGeometry
    {
        public CartesianContainerType CartesianContainer { get; set; }
    }

    /// <summary>
    /// A rectangular container of XSize × YSize mm holding grid units of wells.
    /// </summary>
    [System.SerializableAttribute()]
    public class CartesianContainerType
    {
        [XmlArrayItem("Unit", IsNullable = false)]
        public List<GridUnitType> Units { get; set; }

        [XmlAttribute]
        public double XSize { get; set; }

        [XmlAttribute]
        public double YSize { get; set; }
    }

    /// <summary>
    /// A grid of NumRows × NumCols wells; offsets and distances in mm, the volume in µl. The
    /// AddressingBlockId names the block that numbers its wells.
    /// </summary>
    [System.SerializableAttribute()]
    public class GridUnitType
    {
        [XmlAttribute]
        public string Identifier { get; set; }

        public double RowOffset { get; set; }

        public double ColumnOffset { get; set; }

        public double RowDistance { get; set; }

        public double ColumnShift { get; set; }

        public int NumRows { get; set; }

        public int NumCols { get; set; }

        public double XWellDiameter { get; set; }

        public double YWellDiameter { get; set; }

        public double WellBottomSizeFactor { get; set; }

        public bool WellIsSquare { get; set; }

        public double WellHeight { get; set; }

        public double WellDepth { get; set; }

        public double WellVolume { get; set; }

        public bool IsSealed { get; set; }

        public string AddressingBlockId { get; set; }
    }

    /// <summary>
    /// Numbers NumLocations locations; Item says how (a LinearAddressingType).
    /// </summary>
    [System.SerializableAttribute()]
    public class SampleContainerBlock
    {
        [XmlElement("LinearAddressing", typeof(LinearAddressingType))]
        public object Item { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public int NumLocations { get; set; }
    }

    /// <summary>
    /// Locations numbered one after the other from Start, in the DistributionPattern, counted from
    /// the Origin11 corner (where location 1,1 is).
    /// </summary>
    [System.SerializableAttribute()]
    public class LinearAddressingType
    {
        [XmlAttribute]
        public int Start { get; set; }

        [XmlAttribute]
        public DistributionPatternType DistributionPattern { get; set; }

        [XmlAttribute]
        public Origin11Enum Origin11 { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public enum DistributionPatternType
    {
        /// <summary>Column by column.</summary>
        col_linear
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public enum Origin11Enum
    {
        LeftLowerEdge
    }
}
