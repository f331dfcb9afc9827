/*
 * Holds the settings of one dosing unit in a method, checks them for a user interface and writes
 * them into the report XML. The cylinder volume drives the rest: setting Volume picks MaxRate,
 * which bounds the four prepare rates that the IDataErrorInfo indexer checks, and passes the
 * volume on to tubings that have none yet. The rate and valve setters raise PropertyChanged only
 * on a real change, PrepDosingPort raises it on every set, and Volume never raises it. Ic calls
 * Validate to test the port layout and ToEmpowerXml to write a tubing table and the valve
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    /// <summary>
    /// Settings of one dosing unit (MSB type "800") in a method: cylinder volume, the tubing on its
    /// four ports, the prepare rates per port and the valve movement. The rates must lie within
    /// 0.01 and the maximum rate of the cylinder; Validate checks that no port is used twice.
    /// </summary>
    public class Dosino : PropertyBindingBase, IDataErrorInfo, IModule, IMSBDevice
    {
        /// <summary>
        /// Backing field of Volume; its setter derives MaxRate and the missing tubing cylinder
        /// volumes from this value.
        /// </summary>
        private int volume;
        private PrepDosingPort prepDosingPort;
        /// <summary>
        /// Prepare rates in mL/min for the four ports. They are stored as given, even when out of
        /// range; the indexer reports range errors instead of clamping the values.
        /// </summary>
        private float prepDosingRateDosingPort1;
        private float prepDosingRateDosingPort2;
        private float prepDosingRateFillPort;
        private float prepDosingRateSpecialPort;
        private CockMove valveRotatingDirection;
        private TubingPort valveNotOverPort;

        /// <summary>
        /// A unit with default settings: tubings on ports 1, 3, 2 and 4 (all different), every
        /// prepare rate at the cylinder's maximum rate and the valve turning the shortest way.
        /// </summary>
        public static Dosino CreateNew(int instrumentID, string instrumentType, int deviceID, int index, string description, string serialNumber, string type, int volume)
        {
            // Volume is set in the initializer before the tubings, so its setter finds all four
            // tubings still null and skips them; each tubing gets the cylinder volume from its own
            // CreateNew call instead. A volume other than 2, 5, 10, 20 or 50 leaves MaxRate at 0
            // here.
            var dosino = new Dosino
            {
                Active = true,
                InstrumentID = instrumentID,
                InstrumentType = instrumentType,
                DeviceID = deviceID,
                Index = index,
                Description = description,
                SerialNumber = serialNumber,
                Type = type,
                Volume = volume,
                PrepDosingPort = PrepDosingPort.DosingPort1,
                TubingDosingPort1 = TubingParameters.CreateNew(TubingPort.Port1, 40.0f, 2.0f, volume),
                TubingDosingPort2 = TubingParameters.CreateNew(TubingPort.Port3, 0.0f, 2.0f, volume),
                TubingFillPort = TubingParameters.CreateNew(TubingPort.Port2, 25.0f, 2.0f, volume),
                TubingSpecialPort = TubingParameters.CreateNew(TubingPort.Port4, 0.0f, 2.0f, volume),
                ValveRotatingDirection = CockMove.ShortestWay,
                ValveNotOverPort = TubingPort.Port4
            };
            // The rates are set only after the initializer because MaxRate is known only once
            // Volume has been set; for 10 mL each rate becomes 33.3. For an unlisted volume
            // MaxRate is 0, SetRate sees no change, and the rates stay 0, which the indexer then
            // reports as out of range.
            dosino.PrepDosingRateDosingPort1 = dosino.MaxRate;
            dosino.PrepDosingRateDosingPort2 = dosino.MaxRate;
            dosino.PrepDosingRateFillPort = dosino.MaxRate;
            dosino.PrepDosingRateSpecialPort = dosino.MaxRate;
            return dosino;
        }

        [XmlAttribute("active")]
        public bool Active { get; set; }

        [XmlAttribute("instrumentID")]
        public int InstrumentID { get; set; }

        /// <summary>
        /// Firmware reply type of the instrument the unit hangs off.
        /// </summary>
        [XmlAttribute("instrumentType")]
        public string InstrumentType { get; set; }

        [XmlAttribute("deviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("SerialNumber")]
        public string SerialNumber { get; set; }

        public PartOfEnum PartOf { get; set; }

        /// <summary>
        /// Cylinder volume in mL; it sets MaxRate (2 mL: 6.67, 5: 16.67, 10: 33.3, 20: 66.6,
        /// 50: 166 mL/min) and the cylinder volume of tubings that have none yet.
        /// </summary>
        public int Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                // A volume other than the five listed leaves MaxRate at its previous value:
                // setting 10 and then 7 keeps 33.3, while a new unit set to 7 keeps 0.
                switch (volume)
                {
                    case 2:
                        MaxRate = 6.67f;
                        break;
                    case 5:
                        MaxRate = 16.67f;
                        break;
                    case 10:
                        MaxRate = 33.3f;
                        break;
                    case 20:
                        MaxRate = 66.6f;
                        break;
                    case 50:
                        MaxRate = 166.0f;
                        break;
                }
                // Only tubings with an unknown cylinder volume take the new one. A tubing already
                // at 10 stays at 10 when Volume changes to 20, so its length limit keeps following
                // 10 mL. Null tubings are skipped, as happens while CreateNew is still building
                // the unit.
                foreach (var tubing in Tubings.Where(t => t != null && t.CylinderVolume == 0))
                {
                    tubing.CylinderVolume = volume;
                }
            }
        }

        /// <summary>
        /// Not serialised; set again by Volume when a method is read back.
        /// </summary>
        [XmlIgnore]
        public float MaxRate { get; private set; }

        /// <summary>
        /// Only DosingPort1 can be chosen; any other value is stored as DosingPort1.
        /// </summary>
        public PrepDosingPort PrepDosingPort
        {
            get { return prepDosingPort; }
            set
            {
                // The incoming value is dropped, and PropertyChanged is raised on every set even
                // when nothing changed, so a bound control is told to read the value again and
                // gets DosingPort1.
                prepDosingPort = PrepDosingPort.DosingPort1;
                RaisePropertyChanged("PrepDosingPort");
            }
        }

        public float PrepDosingRateDosingPort1
        {
            get { return prepDosingRateDosingPort1; }
            set { SetRate(ref prepDosingRateDosingPort1, value, "PrepDosingRateDosingPort1"); }
        }

        public float PrepDosingRateDosingPort2
        {
            get { return prepDosingRateDosingPort2; }
            set { SetRate(ref prepDosingRateDosingPort2, value, "PrepDosingRateDosingPort2"); }
        }

        public float PrepDosingRateFillPort
        {
            get { return prepDosingRateFillPort; }
            set { SetRate(ref prepDosingRateFillPort, value, "PrepDosingRateFillPort"); }
        }

        public float PrepDosingRateSpecialPort
        {
            get { return prepDosingRateSpecialPort; }
            set { SetRate(ref prepDosingRateSpecialPort, value, "PrepDosingRateSpecialPort"); }
        }

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingDosingPort1 { get; set; }

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingDosingPort2 { get; set; }

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingFillPort { get; set; }

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingSpecialPort { get; set; }

        public CockMove ValveRotatingDirection
        {
            get { return valveRotatingDirection; }
            set
            {
                if (value == valveRotatingDirection) return;
                valveRotatingDirection = value;
                RaisePropertyChanged("ValveRotatingDirection");
            }
        }

        public TubingPort ValveNotOverPort
        {
            get { return valveNotOverPort; }
            set
            {
                if (value == valveNotOverPort) return;
                valveNotOverPort = value;
                RaisePropertyChanged("ValveNotOverPort");
            }
        }

        private IEnumerable<TubingParameters> Tubings
        {
            // Builds a new array on every read, always in the order dosing port 1, dosing port 2,
            // fill, special; entries may be null.
            get { return new[] { TubingDosingPort1, TubingDosingPort2, TubingFillPort, TubingSpecialPort }; }
        }

        /// <summary>
        /// Copies the settings of other into this unit through the setters, so bindings see the
        /// changes; identity and serial number stay.
        /// </summary>
        public void UpdateFromDosino(Dosino other)
        {
            // Volume is copied first, while this unit still holds its old tubings, so only those
            // old tubings without a cylinder volume are filled. The four tubing objects are then
            // taken over by reference, so both units share them and a later change to a tubing
            // shows in both.
            Volume = other.Volume;
            TubingDosingPort1 = other.TubingDosingPort1;
            TubingDosingPort2 = other.TubingDosingPort2;
            TubingFillPort = other.TubingFillPort;
            TubingSpecialPort = other.TubingSpecialPort;
            PrepDosingPort = other.PrepDosingPort;
            PrepDosingRateDosingPort1 = other.PrepDosingRateDosingPort1;
            PrepDosingRateDosingPort2 = other.PrepDosingRateDosingPort2;
            PrepDosingRateFillPort = other.PrepDosingRateFillPort;
            PrepDosingRateSpecialPort = other.PrepDosingRateSpecialPort;
            ValveRotatingDirection = other.ValveRotatingDirection;
            ValveNotOverPort = other.ValveNotOverPort;
        }

        /// <summary>
        /// True only when the four tubings sit on four different ports.
        /// </summary>
        internal bool Validate()
        {
            // Reads Port from each tubing, so all four tubings must be set. Ports 1, 3, 2, 4 give
            // four distinct values and the result is true; ports 1, 3, 1, 4 leave only three
            // distinct values and give false.
            var ports = Tubings.Select(tubing => tubing.Port).ToList();
            var result = ports.Distinct().Count() == ports.Count;
            Debug.GetInstance().LogFormat(1, "result: {0}", result);
            return result;
        }

        public string this[string propertyName]
        {
            get
            {
                // An empty string means the property is valid. Only the four rates are checked
                // here; tubing length and diameter are checked by TubingParameters.
                switch (propertyName)
                {
                    case "PrepDosingRateDosingPort1":
                        return ValidateRate(PrepDosingRateDosingPort1);
                    case "PrepDosingRateDosingPort2":
                        return ValidateRate(PrepDosingRateDosingPort2);
                    case "PrepDosingRateFillPort":
                        return ValidateRate(PrepDosingRateFillPort);
                    case "PrepDosingRateSpecialPort":
                        return ValidateRate(PrepDosingRateSpecialPort);
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error => string.Empty;

        private string ValidateRate(float rate)
        {
            // Both ends of the range are inclusive, and MaxRate comes from Volume. With 10 mL,
            // 33.3 passes and 33.4 gives "Range: 0.01 – 33.3". When MaxRate is 0, no rate can
            // pass, because 0.01 already exceeds it.
            return rate >= 0.01f && rate <= MaxRate ? string.Empty : "Range: 0.01 – " + MaxRate;
        }

        private void SetRate(ref float field, float value, string propertyName)
        {
            Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", field, value);
            // A difference below 0.001 counts as no change, so a change from 16.67 to 16.6705
            // neither stores the value nor raises an event.
            if (Math.Abs(value - field) < 0.001) return;
            field = value;
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Writes the tubing table beside parent (into its parent) and the valve settings into
        /// parent; the tubings must be set.
        /// </summary>
        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            // The table goes into the element that holds parent, next to the field list Ic created
            // for this unit, not inside it. The serial number appears in the title and is also
            // passed as the third argument.
            var table = EmpowerXml.AppendTableWithTitle(parent.ParentNode as XmlElement, "Tubing Parameters (serial: " + SerialNumber + ")", SerialNumber);
            // The column order must match the cell order in AppendTubingRow: port label, port,
            // diameter, length, rate.
            var columns = EmpowerXml.AppendTableColumns(table);
            EmpowerXml.AppendTableColumn(columns, "Dosing Port", ReportValueType.String);
            EmpowerXml.AppendTableColumn(columns, "Port", ReportValueType.String);
            EmpowerXml.AppendTableColumnUnit(columns, "Diameter", ReportValueType.Float, ReportUnit.mm, "1");
            EmpowerXml.AppendTableColumnUnit(columns, "Length", ReportValueType.Float, ReportUnit.cm, "1");
            EmpowerXml.AppendTableColumnUnit(columns, "Dosing Rate", ReportValueType.Float, ReportUnit.mlPerMin, "2");
            var rows = EmpowerXml.AppendTableRows(table);
            AppendTubingRow(rows, "1", TubingDosingPort1, PrepDosingRateDosingPort1);
            AppendTubingRow(rows, "2", TubingDosingPort2, PrepDosingRateDosingPort2);
            AppendTubingRow(rows, "Fill", TubingFillPort, PrepDosingRateFillPort);
            AppendTubingRow(rows, "Special", TubingSpecialPort, PrepDosingRateSpecialPort);

            // The valve fields go into parent itself, after the table has been placed beside it;
            // each enum value is handed to EnumHelper by its member name.
            EmpowerXml.AppendFieldNameType(parent, "Dosing Port for Prepare/Empty", EnumHelper<PrepDosingPort>.GetEnumDescription(PrepDosingPort.ToString()), ReportValueType.String);
            EmpowerXml.AppendFieldNameType(parent, "Valve Rotation Direction", EnumHelper<CockMove>.GetEnumDescription(ValveRotatingDirection.ToString()), ReportValueType.String);
            EmpowerXml.AppendFieldNameType(parent, "Valve Not Over", EnumHelper<TubingPort>.GetEnumDescription(ValveNotOverPort.ToString()), ReportValueType.String);
            Debug.GetInstance().Log(1, "end");
        }

        private static void AppendTubingRow(XmlElement rows, string dosingPort, TubingParameters tubing, float rate)
        {
            var row = EmpowerXml.AppendTableRow(rows);
            EmpowerXml.AppendTableCell(row, dosingPort);
            EmpowerXml.AppendTableCell(row, EnumHelper<TubingPort>.GetEnumDescription(tubing.Port.ToString()));
            // Numbers are formatted with the current culture, so 2.5 may be written as "2,5"
            // depending on the machine's settings. A null tubing throws at the Port access in the
            // line above.
            EmpowerXml.AppendTableCell(row, tubing.Diameter.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, tubing.Length.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, rate.ToString(CultureInfo.CurrentCulture));
        }
    }
}
