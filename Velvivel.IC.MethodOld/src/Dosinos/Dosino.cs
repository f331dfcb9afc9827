/*
 * Builds and holds the settings of one dosing unit. CreateNew makes one instance for each
 * configured unit that has a serial number. SetDefaultValues then fills it in an order that
 * matters: setting Volume derives MaxRate, and the four preparation dosing rates copy that value.
 * Four TubingParameters objects describe the tubing on the unit's ports. Each gets the cylinder
 * volume from whichever of the Volume setter or its own tubing setter runs second. The indexer
 * gives IDataErrorInfo range checks for the rates, Validate checks that no two tubings share a
 * port, and ToEmpowerXml writes the settings as a table plus single fields into an XML element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.Method;
using Velvivel.IC.Method.InstrumentConfiguration;
using Velvivel.IC.MethodOld.InstrumentConfigration;

namespace Velvivel.IC.MethodOld.Dosinos
{
    /// <summary>
    /// Most settings raise change notifications through PropertyBindingBase, but SerialNumber,
    /// Volume and the four tubing properties are set without raising one.
    /// </summary>
    public class Dosino : PropertyBindingBase, IDataErrorInfo

    {
        /// <summary>
        /// Returns one Dosino per usable entry, IC entries first and then sample processor entries,
        /// each group in configuration order. An entry that is null or whose serial number is empty
        /// is skipped, so the list can be empty. Example: two IC entries, one with an empty serial,
        /// plus one sample processor entry give a list of two.
        /// </summary>
        public static List<Dosino> CreateNew(SystemConfiguration config)
        {
            var retval = new List<Dosino>();
            var configDosinos = new List<DosinoConfig>();
            configDosinos.AddRange(config.IcConfig.Dosinos);
            configDosinos.AddRange(config.SampleProcessorConfig.Dosinos);

            Debug.GetInstance().LogFormat(Debug.LogContent.Method, "configDosinos.Count: {0}", configDosinos.Count);

            foreach (var configDosino in configDosinos)
            {
                // The null-conditional turns a null entry into the comparison null > 0, which is
                // false, so that entry is skipped instead of throwing.
                if (configDosino?.SerialNumber.Length > 0)
                {
                    Debug.GetInstance().LogFormat(Debug.LogContent.Method, "configDosino.SerialNumber: {0}", configDosino.SerialNumber);
                    var dosino = new Dosino();
                    SetDefaultValues(configDosino, dosino);
                    retval.Add(dosino);
                }
            } 
            return retval;
        }

        /// <summary>
        /// Volume must be set before the rates because the Volume setter computes MaxRate. The
        /// tubings are still null when that setter runs, so it changes none of them, and each
        /// tubing gets its cylinder volume from CreateNew instead.
        /// </summary>
        private static void SetDefaultValues(DosinoConfig cfg, Dosino dosino)
        {
            Debug.GetInstance().Log(Debug.LogContent.Method, "start");

            dosino.SerialNumber = cfg.SerialNumber;
            dosino.Volume = cfg.Volume;

            Debug.GetInstance().LogFormat(Debug.LogContent.Method, "dosino.SerialNumber: {0},  dosino.Volume: {1}", dosino.SerialNumber, dosino.Volume);

            dosino.PrepDosingPort = PrepDosingPort.DosingPort1;

            // Default tubing has lengths 40, 0, 25 and 0 with diameter 2.0 on four different ports
            // (dosing port 2 on Port3, fill port on Port2), so a fresh instance passes Validate.
            dosino.TubingDosingPort1 = TubingParameters.CreateNew(TubingPort.Port1, 40.0f, 2.0f, "TubingDosingPort1", cfg.Volume);
            dosino.TubingDosingPort2 = TubingParameters.CreateNew(TubingPort.Port3, 0.0f, 2.0f, "TubingDosingPort2", cfg.Volume);
            dosino.TubingFillPort = TubingParameters.CreateNew(TubingPort.Port2, 25.0f, 2.0f, "TubingFillPort", cfg.Volume);
            dosino.TubingSpecialPort = TubingParameters.CreateNew(TubingPort.Port4, 0.0f, 2.0f, "TubingSpecialPort", cfg.Volume);

            // Each rate starts at the maximum for the cylinder, e.g. 33.3 for a volume of 10. For
            // a volume the switch does not list, MaxRate stays 0 on a new instance, so the setters
            // see no change, and the rates stay at 0, below the 0.01 lower bound the indexer
            // reports.
            dosino.PrepDosingRateDosingPort1 = dosino.MaxRate;
            dosino.PrepDosingRateDosingPort2 = dosino.MaxRate;
            dosino.PrepDosingRateFillPort = dosino.MaxRate;
            dosino.PrepDosingRateSpecialPort = dosino.MaxRate;

            dosino.ValveRotatingDirection = CockMove.Automatic;
            dosino.ValveNotOverPort = TubingPort.Port4;

            Debug.GetInstance().Log(Debug.LogContent.Method, "end");
        }

        /// <summary>
        /// Returns true only when the four tubings use four different ports. If, for example, the
        /// fill port tubing were moved to Port1, Distinct leaves three ports against a list of four
        /// and the result is false. All four tubings must be set, since their Port is read
        /// directly.
        /// </summary>
        internal bool Validate()
        {
            Debug.GetInstance().Log(Debug.LogContent.Method, "start");
            var ports = new List<TubingPort> { TubingDosingPort1.Port, TubingDosingPort2.Port, TubingFillPort.Port, TubingSpecialPort.Port };
            var retval = ports.Distinct().Count().Equals(ports.Count);
            Debug.GetInstance().LogFormat(Debug.LogContent.Method, "result: {0}", retval);
            Debug.GetInstance().Log(Debug.LogContent.Method, "end");
            return retval;
        }

        /// <summary>
        /// Gives public access to the same port check as Validate and adds nothing to it; the rate
        /// and length ranges are reported through the indexers instead.
        /// </summary>
        public bool IsValid()
        {
            return Validate();
        }

        [XmlAttribute("SerialNumber")]
        public string SerialNumber { get; set; }

        private int volume;
        /// <summary>
        /// Setting this recomputes MaxRate and then passes the value to each tubing whose cylinder
        /// volume is still 0, so tubings assigned before Volume also receive it.
        /// </summary>
        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                volume = value;
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "Volume: {0}", volume);
                // Maps volume to maximum rate at about 3.33 times the volume, e.g. 2 gives 6.67,
                // 10 gives 33.3 and 50 gives 166.0.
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
                    // Any other volume, including 0, leaves MaxRate unchanged, so it keeps the
                    // rate from the last listed volume that was set, or 0 on a new instance.
                    default:
                        break;
                }

                UpdateOldTubing(Volume);
            }
        }

        /// <summary>
        /// Passes the cylinder volume to each of the four tubings; SetCylinderVolume skips any that
        /// are null or already have a non-zero value.
        /// </summary>
        private void UpdateOldTubing(int cylinderVolume)
        {
            SetCylinderVolume(TubingDosingPort1, cylinderVolume);
            SetCylinderVolume(TubingDosingPort2, cylinderVolume);
            SetCylinderVolume(TubingFillPort, cylinderVolume);
            SetCylinderVolume(TubingSpecialPort, cylinderVolume);
        }

        /// <summary>
        /// Only fills in a missing cylinder volume. A tubing that already holds a non-zero value
        /// keeps it, so a later Volume change does not overwrite it. Both the Volume setter and the
        /// tubing setters rely on this.
        /// </summary>
        private static void SetCylinderVolume(TubingParameters tubing, int cylinderVolume)
        {
            Debug.GetInstance().LogFormat(Debug.LogContent.Method, "cylinderVolume: {0}", cylinderVolume);

            if (tubing != null && tubing.CylinderVolume == 0)
            {
                Debug.GetInstance().Log(Debug.LogContent.Method, "cylinderVolume set");
                tubing.CylinderVolume = cylinderVolume;
            }
        }

        /// <summary>
        /// Derived from Volume and excluded from XML. It is the upper bound for all four
        /// preparation dosing rates and their starting value in SetDefaultValues.
        /// </summary>
        [XmlIgnore]
        public float MaxRate { get; private set; }

        private PrepDosingPort prepDosingPort;

        /// <summary>
        /// The setter replaces any value with DosingPort1, and the field's default is also
        /// DosingPort1, so this property always holds DosingPort1. The setter raises a change
        /// notification on every assignment, even when nothing changes.
        /// </summary>
        public PrepDosingPort PrepDosingPort
        {
            get { return prepDosingPort; }
            set
            {
                value = PrepDosingPort.DosingPort1; //Only option is Dosing Port 1.
                prepDosingPort = value;
                RaisePropertyChanged("PrepDosingPort");
            }
        }

        /// <summary>
        /// Range checks for the first dosing port rate, run in order by
        /// ValidatePrepDosingRateDosingPort1; the other three ports follow the same pattern with
        /// their own fields and predicates.
        /// </summary>
        private static readonly Predicate<Dosino>[] CheckPrepDosingRateDosingPort1 =
        {
            IsAtLeastMinPrepDosingRateDosingPort1,
            IsAtMostMaxPrepDosingRateDosingPort1
        };
        private float prepDosingRateDosingPort1;

        public float PrepDosingRateDosingPort1
        {
            get { return prepDosingRateDosingPort1; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", prepDosingRateDosingPort1, value);
                // Differences below 0.001 count as no change, so float noise neither overwrites
                // the value nor raises PropertyChanged. The other three rates follow the same
                // rule.
                if (Math.Abs(value - prepDosingRateDosingPort1) < 0.001)
                    return;

                prepDosingRateDosingPort1 = value;
                RaisePropertyChanged("PrepDosingRateDosingPort1");
            }
        }
        private static bool IsAtLeastMinPrepDosingRateDosingPort1(Dosino dosino)
        {
            return dosino.PrepDosingRateDosingPort1 >= 0.01f;
        }

        private static bool IsAtMostMaxPrepDosingRateDosingPort1(Dosino dosino)
        {
            return dosino.PrepDosingRateDosingPort1 <= dosino.MaxRate;
        }

        /// <summary>
        /// Returns an empty string when the rate lies in 0.01 to MaxRate inclusive; otherwise it
        /// returns a range message ending in MaxRate, e.g. Range: 0.01 – 6.67 for a volume of 2.
        /// The bound is read at call time, so changing Volume changes the allowed range without
        /// touching the stored rate.
        /// </summary>
        private static string ValidatePrepDosingRateDosingPort1(Dosino dosino)
        {
            return CheckPrepDosingRateDosingPort1.All(f => f.Invoke(dosino)) ? string.Empty : "Range: 0.01 – " + dosino.MaxRate;
        }

        private static readonly Predicate<Dosino>[] CheckPrepDosingRateDosingPort2 =
        {
            IsAtLeastMinPrepDosingRateDosingPort2,
            IsAtMostMaxPrepDosingRateDosingPort2
        };

        private float prepDosingRateDosingPort2;

        public float PrepDosingRateDosingPort2
        {
            get { return prepDosingRateDosingPort2; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", prepDosingRateDosingPort2, value);
                if (Math.Abs(value - prepDosingRateDosingPort2) < 0.001)
                    return;

                prepDosingRateDosingPort2 = value;
                RaisePropertyChanged("PrepDosingRateDosingPort2");
            }
        }
        private static bool IsAtLeastMinPrepDosingRateDosingPort2(Dosino dosino)
        {
            return dosino.PrepDosingRateDosingPort2 >= 0.01f;
        }

        private static bool IsAtMostMaxPrepDosingRateDosingPort2(Dosino dosino)
        {
            return dosino.PrepDosingRateDosingPort2 <= dosino.MaxRate;
        }

        private static string ValidatePrepDosingRateDosingPort2(Dosino dosino)
        {
            return CheckPrepDosingRateDosingPort2.All(f => f.Invoke(dosino)) ? string.Empty : "Range: 0.01 – " + dosino.MaxRate;
        }

        private static readonly Predicate<Dosino>[] CheckPrepDosingRateFillPort =
        {
            IsAtLeastMinPrepDosingRateFillPort,
            IsAtMostMaxPrepDosingRateFillPort
        };
        private float prepDosingRateFillPort;

        public float PrepDosingRateFillPort
        {
            get { return prepDosingRateFillPort; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", prepDosingRateFillPort, value);
                if (Math.Abs(value - prepDosingRateFillPort) < 0.001)
                    return;

                prepDosingRateFillPort = value;
                RaisePropertyChanged("PrepDosingRateFillPort");
            }
        }

        private static bool IsAtLeastMinPrepDosingRateFillPort(Dosino dosino)
        {
            return dosino.PrepDosingRateFillPort >= 0.01f;
        }

        private static bool IsAtMostMaxPrepDosingRateFillPort(Dosino dosino)
        {
            return dosino.PrepDosingRateFillPort <= dosino.MaxRate;
        }

        private static string ValidatePrepDosingRateFillPort(Dosino dosino)
        {
            return CheckPrepDosingRateFillPort.All(f => f.Invoke(dosino)) ? string.Empty : "Range: 0.01 – " + dosino.MaxRate;
        }

        private static readonly Predicate<Dosino>[] CheckPrepDosingRateSpecialPort =
        {
            IsAtLeastMinPrepDosingRateSpecialPort,
            IsAtMostMaxPrepDosingRateSpecialPort
        };
        private float prepDosingRateSpecialPort;

        public float PrepDosingRateSpecialPort
        {
            get { return prepDosingRateSpecialPort; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", prepDosingRateSpecialPort, value);
                if (Math.Abs(value - prepDosingRateSpecialPort) < 0.001)
                    return;

                prepDosingRateSpecialPort = value;
                RaisePropertyChanged("PrepDosingRateSpecialPort");
            }
        }

        private static bool IsAtLeastMinPrepDosingRateSpecialPort(Dosino dosino)
        {
            return dosino.PrepDosingRateSpecialPort >= 0.01f;
        }

        private static bool IsAtMostMaxPrepDosingRateSpecialPort(Dosino dosino)
        {
            return dosino.PrepDosingRateSpecialPort <= dosino.MaxRate;
        }

        private static string ValidatePrepDosingRateSpecialPort(Dosino dosino)
        {
            return CheckPrepDosingRateSpecialPort.All(f => f.Invoke(dosino)) ? string.Empty : "Range: 0.01 – " + dosino.MaxRate;
        }

        private TubingParameters tubingDosingPort1;

        /// <summary>
        /// Each tubing setter stores the object and, if its cylinder volume is 0, gives it the
        /// current Volume; no change notification is raised. With IsNullable false, XmlSerializer
        /// leaves the element out when the value is null instead of writing a nil element.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public TubingParameters TubingDosingPort1
        {
            get { return tubingDosingPort1; }
            set
            {
                tubingDosingPort1 = value;
                SetCylinderVolume(tubingDosingPort1, Volume);
            }
        }

        private TubingParameters tubingDosingPort2;

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingDosingPort2
        {
            get { return tubingDosingPort2; }
            set
            {
                tubingDosingPort2 = value;
                SetCylinderVolume(tubingDosingPort2, Volume);
            }
        }
        private TubingParameters tubingFillPort;

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingFillPort
        {
            get { return tubingFillPort; }
            set
            {
                tubingFillPort = value;
                SetCylinderVolume(tubingFillPort, Volume);
            }
        }
        private TubingParameters tubingSpecialPort;

        [XmlElement(IsNullable = false)]
        public TubingParameters TubingSpecialPort
        {
            get { return tubingSpecialPort; }
            set
            {
                tubingSpecialPort = value;
                SetCylinderVolume(tubingSpecialPort, Volume);
            }
        }

        private CockMove valveRotatingDirection;

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes; ValveNotOverPort below
        /// follows the same rule.
        /// </summary>
        public CockMove ValveRotatingDirection
        {
            get { return valveRotatingDirection; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", valveRotatingDirection, value);
                if (value == valveRotatingDirection)
                    return;

                valveRotatingDirection = value;
                RaisePropertyChanged("ValveRotatingDirection");
            }
        }

        private TubingPort valveNotOverPort;

        public TubingPort ValveNotOverPort
        {
            get { return valveNotOverPort; }
            set
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "old: {0}, new: {1}", valveNotOverPort, value);
                if (value == valveNotOverPort)
                    return;

                valveNotOverPort = value;
                RaisePropertyChanged("ValveNotOverPort");
            }
        }

        /// <summary>
        /// IDataErrorInfo lookup for binding. It returns a range message for any of the four rate
        /// properties that is out of range, and an empty string, meaning no error, for a valid rate
        /// or any other property name.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(Debug.LogContent.Method, "{0}", propertyName);
                switch (propertyName)
                {
                    case "PrepDosingRateDosingPort1":
                        return ValidatePrepDosingRateDosingPort1(this);
                    case "PrepDosingRateDosingPort2":
                        return ValidatePrepDosingRateDosingPort2(this);
                    case "PrepDosingRateFillPort":
                        return ValidatePrepDosingRateFillPort(this);
                    case "PrepDosingRateSpecialPort":
                        return ValidatePrepDosingRateSpecialPort(this);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// IDataErrorInfo object-level error; it returns an empty string, so errors are reported
        /// per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Writes this unit's settings for export. It builds a tubing table with one row per port,
        /// in the order 1, 2, Fill, Special. Each row holds the port label, the assigned TubingPort
        /// name, a diameter value, the length and the preparation dosing rate. Three name/value
        /// fields follow the table. Numbers are formatted with the current culture, so the decimal
        /// separator follows the machine's settings.
        /// </summary>
        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(Debug.LogContent.Method, "start");
            // The table is added under the parent's own parent element, while the three single
            // fields are added to parent itself.
            var doc = parent.ParentNode as XmlElement;

            var emTubing = EmpowerXml.AppendTableWithTitle(doc, "Tubing Parameters (serial: " + SerialNumber + ")", SerialNumber);
            var tblTubingColumns = EmpowerXml.AppendTableColumns(emTubing);
            EmpowerXml.AppendTableColumn(tblTubingColumns, "Dosing Port", "String");
            EmpowerXml.AppendTableColumn(tblTubingColumns, "Port", "String");
            EmpowerXml.AppendTableColumn(tblTubingColumns, "Diameter", "Float", "mm", "1");
            EmpowerXml.AppendTableColumn(tblTubingColumns, "Length", "Float", "cm", "1");
            EmpowerXml.AppendTableColumn(tblTubingColumns, "Dosing Rate", "Float", "ml/min", "2");
            const float precision = 2;
            var tblTubingRows = EmpowerXml.AppendTableRows(emTubing);

            var row = EmpowerXml.AppendTableRow(tblTubingRows);
            EmpowerXml.AppendTableCell(row, "1");
            // Port.ToString yields the enum name, e.g. Port3 for the default second dosing port
            // tubing.
            EmpowerXml.AppendTableCell(row, TubingDosingPort1.Port.ToString());
            EmpowerXml.AppendTableCell(row, precision.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, TubingDosingPort1.Length.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, PrepDosingRateDosingPort1.ToString(CultureInfo.CurrentCulture));

            row = EmpowerXml.AppendTableRow(tblTubingRows);
            EmpowerXml.AppendTableCell(row, "2");
            EmpowerXml.AppendTableCell(row, TubingDosingPort2.Port.ToString());
            EmpowerXml.AppendTableCell(row, precision.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, TubingDosingPort2.Length.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, PrepDosingRateDosingPort2.ToString(CultureInfo.CurrentCulture));

            row = EmpowerXml.AppendTableRow(tblTubingRows);
            EmpowerXml.AppendTableCell(row, "Fill");
            EmpowerXml.AppendTableCell(row, TubingFillPort.Port.ToString());
            EmpowerXml.AppendTableCell(row, precision.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, TubingFillPort.Length.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, PrepDosingRateFillPort.ToString(CultureInfo.CurrentCulture));

            row = EmpowerXml.AppendTableRow(tblTubingRows);
            EmpowerXml.AppendTableCell(row, "Special");
            EmpowerXml.AppendTableCell(row, TubingSpecialPort.Port.ToString());
            EmpowerXml.AppendTableCell(row, precision.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, TubingSpecialPort.Length.ToString(CultureInfo.CurrentCulture));
            EmpowerXml.AppendTableCell(row, PrepDosingRateSpecialPort.ToString(CultureInfo.CurrentCulture));

            // PrepDosingPort always holds DosingPort1, so this field always reads that enum name.
            EmpowerXml.AppendFieldNameType(parent, "Dosing Port for Prepare/Empty", PrepDosingPort.ToString(), "String");
            EmpowerXml.AppendFieldNameType(parent, "Valve Rotation Direction", ValveRotatingDirection.ToString(), "String");
            EmpowerXml.AppendFieldNameType(parent, "Valve Not Over", valveNotOverPort.ToString(), "String");
            Debug.GetInstance().Log(Debug.LogContent.Method, "end");
        }
    }

}
