/*
 * Defines the XML shape of the SYS settings tree as plain classes that XmlSerializer maps property
 * by property onto child elements, written in the sequence fixed by each Order value. Constructors
 * fill every reference property with a new empty object or string.Empty and every array with a
 * fixed number of fresh instances, so a newly built tree serializes with every element present.
 * XmlSerializer leaves null members out of its output, so a null member would drop its element.
 * Several namespaces reuse the same class names, so some members are namespace-qualified to pick
 * the intended type. Every class carries ExpandableObjectConverter and returns an empty ToString,
 * so a property grid shows each node as an expandable row with blank summary text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.MemoryObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.ModeObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.SetupObjects;

namespace Velvivel.IC.Configuration.Dictionary.SYS
{
    #region Classes

    #region Assembly

    /// <summary>
    /// Groups one Beep with three arrays that each default to four entries.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Assembly
    {
        [XmlElement("Beep", Order = 1)]
        public Beep Beep { get; set; }

        /// <summary>
        /// Qualified because AssemblyObjects and SetupObjects, both imported by using directives,
        /// each define a RemBox, and an unqualified name would be ambiguous; the same holds for
        /// Stirrer below.
        /// </summary>
        [XmlElement("RemBox", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public AssemblyObjects.RemBox[] RemBox { get; set; }

        [XmlElement("Stirrer", Order = 3)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public AssemblyObjects.Stirrer[] Stirrer { get; set; }

        [XmlElement("Leds", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Leds[] Leds { get; set; }

        /// <summary>
        /// The count of 4 is only the default for a new object: when XmlSerializer reads an array
        /// member it builds a new array sized by the number of matching elements found, so a
        /// document with 3 RemBox elements yields a length of 3.
        /// </summary>
        public Assembly()
        {
            Beep = new Beep();
            RemBox = new AssemblyObjects.RemBox[4];
            Stirrer = new AssemblyObjects.Stirrer[4];
            Leds = new Leds[4];
            // One loop serves all three arrays only because they share the length 4; giving one of
            // them a different size means splitting the loop, or slots go out of range or stay
            // null.
            for (int i = 0; i < 4; i++)
            {
                RemBox[i] = new AssemblyObjects.RemBox();
                Stirrer[i] = new AssemblyObjects.Stirrer();
                Leds[i] = new Leds();
            }
        }

        /// <summary>
        /// ExpandableObjectConverter shows ToString as the collapsed text of the row, so an empty
        /// string leaves the summary blank while the children can still be expanded.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Diagnose

    /// <summary>
    /// Diagnostic settings: one Simi, Debug and MSB each, plus two MeasSimi entries.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Diagnose
    {
        [XmlElement("Simi", Order = 1)]
        public Simi Simi { get; set; }

        [XmlElement("MeasSimi", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public MeasSimi[] MeasSimi { get; set; }

        [XmlElement("Debug", Order = 3)]
        public Debug Debug { get; set; }

        [XmlElement("MSB", Order = 4)]
        public MSB MSB { get; set; }

        public Diagnose()
        {
            Simi = new Simi();
            // Two slots by default; deserialized input can change the count.
            MeasSimi = new MeasSimi[2];
            for (int i = 0; i < 2; i++)
            {
                MeasSimi[i] = new MeasSimi();
            }
            Debug = new Debug();
            MSB = new MSB();
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Info

    /// <summary>
    /// Mixes plain text fields with nested objects; the text fields start as empty strings so they
    /// are written as empty elements rather than left out.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        [XmlElement("Status", Order = 1)]
        public string Status { get; set; }

        /// <summary>
        /// Qualified because an unqualified Assembly inside the SYS namespace binds to
        /// SYS.Assembly, which is a different type from the InfoObjects one.
        /// </summary>
        [XmlElement("Assembly", Order = 2)]
        public InfoObjects.Assembly Assembly { get; set; }

        [XmlElement("Processes", Order = 3)]
        public Processes Processes { get; set; }

        [XmlElement("ServiceData", Order = 4)]
        public string ServiceData { get; set; }

        public Info()
        {
            Status = string.Empty;
            Assembly = new InfoObjects.Assembly();
            Processes = new Processes();
            ServiceData = string.Empty;
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Memory

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Memory
    {
        [XmlElement("Para", Order = 1)]
        public Para Para { get; set; }

        /// <summary>
        /// Data elements go into the XML namespace SYSMemoryData, so the writer emits an xmlns
        /// declaration on them, and on reading only Data elements in that namespace bind to this
        /// property.
        /// </summary>
        [XmlElement("Data", Order = 2, Namespace = "SYSMemoryData")]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Data[] Data { get; set; }

        public Memory()
        {
            Para = new Para();
            // Five Data slots by default, filled by the loop below so none is null.
            Data = new Data[5];

            for (int i = 0; i < 5; i++)
            {
                Data[i] = new Data();
            }
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Mode

    /// <summary>
    /// Holds one Create and one Delete object, both created up front.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Mode
    {
        [XmlElement("Create", Order = 1)]
        public Create Create { get; set; }

        [XmlElement("Delete", Order = 2)]
        public Delete Delete { get; set; }

        public Mode()
        {
            Create = new Create();
            Delete = new Delete();
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Multiport

    /// <summary>
    /// Each Multiport groups one Ident, one Control and one Info; SYS keeps four of them.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Multiport
    {
        [XmlElement("Ident", Order = 1)]
        public Ident Ident { get; set; }

        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }

        /// <summary>
        /// Qualified because SYS.Info, in the enclosing namespace, would otherwise be chosen over
        /// MultiportObjects.Info.
        /// </summary>
        [XmlElement("Info", Order = 3)]
        public MultiportObjects.Info Info { get; set; }

        public Multiport()
        {
            Ident = new Ident();
            Control = new Control();
            Info = new MultiportObjects.Info();
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion
    #region Setup

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Setup
    {
        /// <summary>
        /// Placed in the XML namespace SYSSetupAux, so the Aux element must carry that namespace to
        /// be read back into this property.
        /// </summary>
        [XmlElement("Aux", Order = 1, Namespace = "SYSSetupAux")]
        public Aux Aux { get; set; }

        [XmlElement("Dos", Order = 2)]
        public Dos Dos { get; set; }

        [XmlElement("PowerMonitor", Order = 3)]
        public PowerMonitor PowerMonitor { get; set; }

        [XmlElement("WetParts", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public WetParts[] WetParts { get; set; }

        [XmlElement("Sensors", Order = 5)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Sensors[] Sensors { get; set; }

        public Setup()
        {
            Aux = new Aux();
            Dos = new Dos();
            PowerMonitor = new PowerMonitor();
            // WetParts and Sensors have different default lengths, 4 and 2, so each array gets its
            // own loop.
            WetParts = new WetParts[4];
            for (int i = 0; i < 4; i++)
            {
                WetParts[i] = new WetParts();
            }
            Sensors = new Sensors[2];
            for (int i = 0; i < 2; i++)
            {
                Sensors[i] = new Sensors();
            }
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    #endregion

    #endregion
}

namespace Velvivel.IC.Configuration.Dictionary.SYS.SetupObjects
{
    #region Classes

    #region Aux

    /// <summary>
    /// Instrument-level setup values; the single-value items are wrapped in their own classes, so
    /// each becomes an element holding a Value child rather than a bare text element.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Aux
    {
        #region Properties

        [XmlElement("pollMsbs", Order = 1)]
        public string pollMsbs { get; set; }

        [XmlElement("time", Order = 2)]
        public string time { get; set; }

        [XmlElement("InstrId", Order = 3)]
        public InstrId InstrId { get; set; }

        [XmlElement("DeviceId", Order = 4)]
        public DeviceId DeviceId { get; set; }

        [XmlElement("DeviceType", Order = 5)]
        public DeviceType DeviceType { get; set; }

        [XmlElement("PCB", Order = 6)]
        public PCB PCB { get; set; }

        /// <summary>
        /// Kept as raw text; nothing here parses or checks it.
        /// </summary>
        [XmlElement("burnInTest", Order = 7)]
        public string burnInTest { get; set; }

        [XmlElement("Lock", Order = 8)]
        public Lock Lock { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Reference members are filled so none serializes as a missing element.
        /// </summary>
        public Aux()
        {
            pollMsbs = string.Empty;
            time = string.Empty;
            InstrId = new InstrId();
            DeviceId = new DeviceId();
            DeviceType = new DeviceType();
            PCB = new PCB();
            burnInTest = string.Empty;
            Lock = new Lock();
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region InstrId

    /// <summary>
    /// Wrapper for one text value; a default instance is written as an InstrId element holding an
    /// empty Value element.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class InstrId
    {
        #region Properties

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        #endregion Properties

        #region Constructor

        public InstrId()
        {
            Value = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region DeviceId

    /// <summary>
    /// Same single Value shape as InstrId.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DeviceId
    {
        #region Properties

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        #endregion Properties

        #region Constructor

        public DeviceId()
        {
            Value = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region DeviceType

    /// <summary>
    /// Same single Value shape as InstrId.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DeviceType
    {
        #region Properties

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        #endregion Properties

        #region Constructor

        public DeviceType()
        {
            Value = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region PCB

    /// <summary>
    /// Two board identifiers, both stored as plain strings.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PCB
    {
        #region Properties

        [XmlElement("PcbSerial", Order = 1)]
        public string PcbSerial { get; set; }

        [XmlElement("BaugruppenNr", Order = 2)]
        public string BaugruppenNr { get; set; }

        #endregion Properties

        #region Constructor

        public PCB()
        {
            PcbSerial = string.Empty;
            BaugruppenNr = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Lock

    /// <summary>
    /// The unqualified Stirrer and RemBox here bind to the SetupObjects classes, because the
    /// namespace Lock is declared in is searched before the file's using directives; they are not
    /// the AssemblyObjects types that SYS.Assembly uses.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Lock
    {
        #region Properties

        [XmlElement("Meas", Order = 1)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Meas[] Meas { get; set; }

        [XmlElement("DosUnits", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public DosUnits[] DosUnits { get; set; }

        [XmlElement("Stirrer", Order = 3)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Stirrer[] Stirrer { get; set; }

        [XmlElement("RemBox", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public RemBox[] RemBox { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Meas defaults to two entries; DosUnits, Stirrer and RemBox default to four and share the
        /// loop below.
        /// </summary>
        public Lock()
        {
            Meas = new Meas[2];
            for (int i = 0; i < 2; i++)
            {
                Meas[i] = new Meas();
            }
            DosUnits = new DosUnits[4];
            Stirrer = new Stirrer[4];
            RemBox = new RemBox[4];
            // Relies on all three arrays having length 4; a different size for any one needs its
            // own loop.
            for (int i = 0; i < 4; i++)
            {
                DosUnits[i] = new DosUnits();
                Stirrer[i] = new Stirrer();
                RemBox[i] = new RemBox();
            }
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Meas

    /// <summary>
    /// Each Lock entry type holds a single Process string; Meas, DosUnits, Stirrer and RemBox share
    /// this shape.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Meas
    {
        #region Properties

        [XmlElement("Process", Order = 1)]
        public string Process { get; set; }

        #endregion Properties

        #region Constructor

        public Meas()
        {
            Process = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region DosUnits

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DosUnits
    {
        #region Properties

        [XmlElement("Process", Order = 1)]
        public string Process { get; set; }

        #endregion Properties

        #region Constructor

        public DosUnits()
        {
            Process = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Stirrer

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Stirrer
    {
        #region Properties

        [XmlElement("Process", Order = 1)]
        public string Process { get; set; }

        #endregion Properties

        #region Constructor

        public Stirrer()
        {
            Process = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region RemBox

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RemBox
    {
        #region Properties

        [XmlElement("Process", Order = 1)]
        public string Process { get; set; }

        #endregion Properties

        #region Constructor

        public RemBox()
        {
            Process = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Dos

    /// <summary>
    /// Four dosing settings, all held as unparsed strings that start empty.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Dos
    {
        #region Properties

        [XmlElement("DosInit", Order = 1)]
        public string DosInit { get; set; }

        [XmlElement("ExUnitInit", Order = 2)]
        public string ExUnitInit { get; set; }

        [XmlElement("WaitStep", Order = 3)]
        public string WaitStep { get; set; }

        [XmlElement("WaitFill", Order = 4)]
        public string WaitFill { get; set; }

        #endregion Properties

        #region Constructor

        public Dos()
        {
            DosInit = string.Empty;
            ExUnitInit = string.Empty;
            WaitStep = string.Empty;
            WaitFill = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region PowerMonitor

    /// <summary>
    /// Holds one Delay value as text; no unit or range is enforced here.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PowerMonitor
    {
        #region Properties

        [XmlElement("Delay", Order = 1)]
        public string Delay { get; set; }

        #endregion Properties

        #region Constructor

        public PowerMonitor()
        {
            Delay = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Sensors

    /// <summary>
    /// One Type and State pair per sensor; Setup keeps two by default.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Sensors
    {
        #region Properties

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("State", Order = 2)]
        public string State { get; set; }

        #endregion Properties

        #region Constructor

        public Sensors()
        {
            Type = string.Empty;
            State = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region WetParts

    /// <summary>
    /// Qualified as WetPartsObjects because that nested namespace is not imported, and an
    /// unqualified Aux would bind to SetupObjects.Aux in the enclosing namespace.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WetParts
    {
        #region Properties

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("ExV", Order = 2)]
        public string ExV { get; set; }

        [XmlElement("State", Order = 3)]
        public string State { get; set; }

        [XmlElement("Tip1", Order = 4)]
        public WetPartsObjects.Tip1 Tip1 { get; set; }

        [XmlElement("Tip2", Order = 5)]
        public WetPartsObjects.Tip2 Tip2 { get; set; }

        [XmlElement("Flask", Order = 6)]
        public WetPartsObjects.Flask Flask { get; set; }

        [XmlElement("Air", Order = 7)]
        public WetPartsObjects.Air Air { get; set; }

        [XmlElement("Cock", Order = 8)]
        public WetPartsObjects.Cock Cock { get; set; }

        [XmlElement("Aux", Order = 9)]
        public WetPartsObjects.Aux Aux { get; set; }

        [XmlElement("GlpTest", Order = 10)]
        public WetPartsObjects.GlpTest GlpTest { get; set; }

        [XmlElement("Data", Order = 11)]
        public WetPartsObjects.Data Data { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Every one of the eight nested objects is created here, so a default WetParts writes the
        /// full subtree of empty elements.
        /// </summary>
        public WetParts()
        {
            Type = string.Empty;
            ExV = string.Empty;
            State = string.Empty;
            Tip1 = new WetPartsObjects.Tip1();
            Tip2 = new WetPartsObjects.Tip2();
            Flask = new WetPartsObjects.Flask();
            Air = new WetPartsObjects.Air();
            Cock = new WetPartsObjects.Cock();
            Aux = new WetPartsObjects.Aux();
            GlpTest = new WetPartsObjects.GlpTest();
            Data = new WetPartsObjects.Data();
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion

    #endregion
}

namespace Velvivel.IC.Configuration.Dictionary.SYS.SetupObjects.WetPartsObjects
{
    #region Classes

    #region Air

    /// <summary>
    /// Air, Flask, Tip1 and Tip2 share the same three text fields: Length, Diam and Cock.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Air
    {
        #region Properties

        [XmlElement("Length", Order = 1)]
        public string Length { get; set; }

        [XmlElement("Diam", Order = 2)]
        public string Diam { get; set; }

        [XmlElement("Cock", Order = 3)]
        public string Cock { get; set; }

        #endregion Properties

        #region Constructor

        public Air()
        {
            Length = string.Empty;
            Diam = string.Empty;
            Cock = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Aux

    /// <summary>
    /// Three adjustment values, each stored as text.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Aux
    {
        #region Properties

        [XmlElement("Adjust", Order = 1)]
        public string Adjust { get; set; }

        [XmlElement("Adjust1", Order = 2)]
        public string Adjust1 { get; set; }

        [XmlElement("Adjust2", Order = 3)]
        public string Adjust2 { get; set; }

        #endregion Properties

        #region Constructor

        public Aux()
        {
            Adjust = string.Empty;
            Adjust1 = string.Empty;
            Adjust2 = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Cock

    /// <summary>
    /// Move, NotOver and End are held as strings with no validation.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Cock
    {
        #region Properties

        [XmlElement("Move", Order = 1)]
        public string Move { get; set; }

        [XmlElement("NotOver", Order = 2)]
        public string NotOver { get; set; }

        [XmlElement("End", Order = 3)]
        public string End { get; set; }

        #endregion Properties

        #region Constructor

        public Cock()
        {
            Move = string.Empty;
            NotOver = string.Empty;
            End = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Data

    /// <summary>
    /// The property is lowercase data because C# forbids a member with the same name as its
    /// enclosing type; the XmlElement name restores the element name Data.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Data
    {
        #region Properties

        /// <summary>
        /// The lowercase from and max names are written as-is as element names, so renaming either
        /// property without keeping the XmlElement string changes the XML.
        /// </summary>
        [XmlElement("from", Order = 1)]
        public string from { get; set; }

        [XmlElement("max", Order = 2)]
        public string max { get; set; }

        [XmlElement("Data", Order = 3)]
        public string data { get; set; }

        #endregion Properties

        #region Constructor

        public Data()
        {
            from = string.Empty;
            max = string.Empty;
            data = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Flask

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Flask
    {
        #region Properties

        [XmlElement("Length", Order = 1)]
        public string Length { get; set; }

        [XmlElement("Diam", Order = 2)]
        public string Diam { get; set; }

        [XmlElement("Cock", Order = 3)]
        public string Cock { get; set; }

        #endregion Properties

        #region Constructor

        public Flask()
        {
            Length = string.Empty;
            Diam = string.Empty;
            Cock = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region GlpTest

    /// <summary>
    /// Test bookkeeping fields kept as raw strings; no date or interval parsing happens here.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GlpTest
    {
        #region Properties

        [XmlElement("LastPrep", Order = 1)]
        public string LastPrep { get; set; }

        [XmlElement("Interval", Order = 2)]
        public string Interval { get; set; }

        [XmlElement("Action", Order = 3)]
        public string Action { get; set; }

        #endregion Properties

        #region Constructor

        public GlpTest()
        {
            LastPrep = string.Empty;
            Interval = string.Empty;
            Action = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Tip1

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tip1
    {
        #region Properties

        [XmlElement("Length", Order = 1)]
        public string Length { get; set; }

        [XmlElement("Diam", Order = 2)]
        public string Diam { get; set; }

        [XmlElement("Cock", Order = 3)]
        public string Cock { get; set; }

        #endregion Properties

        #region Constructor

        public Tip1()
        {
            Length = string.Empty;
            Diam = string.Empty;
            Cock = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion
    #region Tip2

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tip2
    {
        #region Properties

        [XmlElement("Length", Order = 1)]
        public string Length { get; set; }

        [XmlElement("Diam", Order = 2)]
        public string Diam { get; set; }

        [XmlElement("Cock", Order = 3)]
        public string Cock { get; set; }

        #endregion Properties

        #region Constructor

        public Tip2()
        {
            Length = string.Empty;
            Diam = string.Empty;
            Cock = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion

    #endregion
}

namespace Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects
{
    #region Classes

    #region Control

    /// <summary>
    /// Position, blocked positions and direction for one Multiport, all stored as unchecked
    /// strings.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Control
    {
        #region Properties

        [XmlElement("Position", Order = 1)]
        public string Position { get; set; }

        [XmlElement("BlockedPositions", Order = 2)]
        public string BlockedPositions { get; set; }

        [XmlElement("Direction", Order = 3)]
        public string Direction { get; set; }

        #endregion Properties

        #region Constructor

        public Control()
        {
            Position = string.Empty;
            BlockedPositions = string.Empty;
            Direction = string.Empty;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion ToString
    }

    #endregion

    #endregion
}
