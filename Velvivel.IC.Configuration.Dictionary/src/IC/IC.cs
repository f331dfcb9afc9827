/*
 * Roots the whole instrument configuration. The constructor allocates each single block and fills
 * each fixed-size array slot, and Xml and FromXml hand the tree to Serializer using the runtime
 * type. The array lengths give the slot counts: four each for Pump, Suppressor, Injector,
 * Multiport, PerPump, ColumnId and PCRReactorPlate, two for Detector and VADetector, three for
 * Co2Suppressor and Degasser, and twenty for MSB. Members are written by their Order values, from
 * Ident at 1 to MSB at 24.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    /// <summary>
    /// XmlRoot gives the document element the namespace IC when this class is serialized at the
    /// top. The nested classes' own XmlRoot namespaces take effect only when they are serialized
    /// alone.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "IC")]
    public class IC
    {
        public IC()
        {
            this.Ident=new Ident();
            // The arrays are only allocated here and every slot is null until the loops below fill
            // it.
            this.Pump= new Pump[4];
            this.PumpBase=new PumpBase();
            this.Suppressor= new Suppressor[4];
            this.Injector= new Injector[4];
            this.Multiport= new Multiport[4];
            this.PerPump= new PerPump[4];
            this.DetectorBase=new DetectorBase();
            this.Detector= new Detector[2];
            this.VADetector= new VADetector[2];
            this.LeakDetector=new LeakDetector();
            this.ColumnIdBase=new ColumnIdBase();
            this.ColumnId= new ColumnId[4];
            this.ColumnHeater=new ColumnHeater();
            this.PCRReactorPlateBase=new PCRReactorPlateBase();
            this.PCRReactorPlate= new PCRReactorPlate[4];
            this.PCRHeater=new PCRHeater();
            this.AnalogOut=new AnalogOut();
            this.PowerSupply=new PowerSupply();
            this.Co2Suppressor= new Co2Suppressor[3];
            this.Degasser= new Degasser[3];
            this.Debug=new Debug();
            this.Info=new Info();
            this.MSB= new MSB[20];
            // Each loop bound must match its array length above. A larger bound throws
            // IndexOutOfRangeException, and a smaller one leaves trailing slots null.
            for (int i = 0; i < 4; i++)
            {
                Pump[i] = new Pump();
                Suppressor[i] = new Suppressor();
                Injector[i] = new Injector();
                Multiport[i] = new Multiport();
                PerPump[i] = new PerPump();
                ColumnId[i] = new ColumnId();
                PCRReactorPlate[i] = new PCRReactorPlate();
            }
            for (int i = 0; i < 2; i++)
            {
                Detector[i] = new Detector();
                VADetector[i] = new VADetector();
            }
            for (int i = 0; i < 3; i++)
            {
                Co2Suppressor[i]=new Co2Suppressor();
                Degasser[i]=new Degasser();
            }
            for (int i = 0; i < 20; i++)
            {
                MSB[i]=new MSB();
            }
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public Ident Ident { get; set; }
    
        [XmlElement("Pump", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Pump[] Pump { get; set; }
    
        [XmlElement("PumpBase", Order = 3)]
        public PumpBase PumpBase { get; set; }
    
        [XmlElement("Suppressor", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Suppressor[] Suppressor { get; set; }
    
        [XmlElement("Injector", Order = 5)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Injector[] Injector { get; set; }
    
        [XmlElement("Multiport", Order = 6)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Multiport[] Multiport { get; set; }
    
        [XmlElement("PerPump", Order = 7)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public PerPump[] PerPump { get; set; }
    
        [XmlElement("DetectorBase", Order = 8)]
        public DetectorBase DetectorBase { get; set; }
    
        [XmlElement("Detector", Order = 9)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Detector[] Detector { get; set; }
    
        [XmlElement("VADetector", Order = 10)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public VADetector[] VADetector { get; set; }
    
        [XmlElement("LeakDetector", Order = 11)]
        public LeakDetector LeakDetector { get; set; }
    
        [XmlElement("ColumnIdBase", Order = 12)]
        public ColumnIdBase ColumnIdBase { get; set; }
    
        [XmlElement("ColumnId", Order = 13)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public ColumnId[] ColumnId { get; set; }
    
        [XmlElement("ColumnHeater", Order = 14)]
        public ColumnHeater ColumnHeater { get; set; }
    
        [XmlElement("PCRReactorPlateBase", Order = 15)]
        public PCRReactorPlateBase PCRReactorPlateBase { get; set; }
    
        [XmlElement("PCRReactorPlate", Order = 16)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public PCRReactorPlate[] PCRReactorPlate { get; set; }
    
        [XmlElement("PCRHeater", Order = 17)]
        public PCRHeater PCRHeater { get; set; }
    
        [XmlElement("AnalogOut", Order = 18)]
        public AnalogOut AnalogOut { get; set; }
    
        [XmlElement("PowerSupply", Order = 19)]
        public PowerSupply PowerSupply { get; set; }
    
        [XmlElement("Co2Suppressor", Order = 20)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Co2Suppressor[] Co2Suppressor { get; set; }
    
        [XmlElement("Degasser", Order = 21)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Degasser[] Degasser { get; set; }
    
        [XmlElement("Debug", Order = 22)]
        public Debug Debug { get; set; }
    
        [XmlElement("Info", Order = 23)]
        public Info Info { get; set; }
    
        /// <summary>
        /// MSB is last at Order 24 even though the constructor creates it after Info, because the
        /// XML order follows Order, not constructor order.
        /// </summary>
        [XmlElement("MSB", Order = 24)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public MSB[] MSB { get; set; }
    
        #endregion Properties
    

        #region Overrides

        /// <summary>
        /// Returning an empty string makes the collapsed row beside each expandable property show
        /// blank text instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides

        #region Serialization

        /// <summary>
        /// Returns this tree as an XML string. GetType() passes the runtime type, so a subclass
        /// instance is serialized as that subclass.
        /// </summary>
        public string Xml()
        {
            return Serializer.ToXml(this, GetType());
        }

        /// <summary>
        /// Parses xml into a tree and returns it. Nothing is assigned to this instance, so callers
        /// must use the return value, for example config = config.FromXml(text). The cast throws
        /// InvalidCastException if Serializer returns an object that is not an IC.
        /// </summary>
        public IC FromXml(string xml)
        {
            return (IC)Serializer.FromXml(xml, GetType());
        }

        #endregion Serialization
    }
}
