/*
 * Builds RemoteBox modules from a system configuration and holds one box's command settings, with
 * change notification and range checks for data binding. CreateNew(SystemConfiguration) walks the
 * IC remote-box entries first and then the sample-processor entries. It sends each usable entry
 * through the overloads to SetDefaultValues, so every box starts with the same command defaults.
 * Property setters log, ignore equal values and raise PropertyChanged, and the IDataErrorInfo
 * indexer runs the static predicate arrays for PulseLength and TimeOut. ToEmpowerXml appends
 * report fields to an element supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.Method.InstrumentConfiguration;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    public class RemoteBox : PropertyBindingBase, IDataErrorInfo, IModule, IMSBDevice
    {
        private RemoteBoxCommandType commandType;

        private string inputSignal;

        private string outputSignal;

        private int level;

        private int mask;

        private int pulseLength;

        private int timeOut;
        
        /// <summary>
        /// Both predicates must hold for PulseLength to be valid; ValidatePulseLength runs them
        /// with All.
        /// </summary>
        private static readonly Predicate<RemoteBox>[] CheckPulseLength =
        {
            IsAtLeastMinPulseLength,
            IsAtMostMaxPulseLength,
        };

        /// <summary>
        /// Same pattern for TimeOut, used by ValidateTimeOut.
        /// </summary>
        private static readonly Predicate<RemoteBox>[] CheckTimeOut =
        {
            IsAtLeastMinTimeOut,
            IsAtMostMaxTimeOut,
        };

        #region constructors
        public RemoteBox()
        {
        }
        #endregion 

        #region Methods (static)
        /// <summary>
        /// The result keeps configuration order: all IC boxes, then all sample-processor boxes, and
        /// an empty configuration gives an empty list. Null entries and entries with an empty Type
        /// are skipped, because for a null entry the lifted comparison with null is false.
        /// </summary>
        public static List<RemoteBox> CreateNew(SystemConfiguration config)
        {
            var list = new List<RemoteBox>();

            Debug.GetInstance().LogFormat("remoteBoxConfigList.Count: {0}", config.IcConfig.RemoteBoxes.Count);
            Debug.GetInstance().LogFormat("remoteBoxConfigList.Count: {0}", config.SampleProcessorConfig.RemoteBoxes.Count);

            foreach (RemoteBoxConfig remoteBoxConfig in config.IcConfig.RemoteBoxes)
            {
                if (remoteBoxConfig?.Type.Length > 0)
                {
                    Debug.GetInstance().LogFormat("remoteBoxConfig.Type: {0}", remoteBoxConfig.Type);
                    var remoteBox = CreateNew(remoteBoxConfig.InstrumentID, remoteBoxConfig.DeviceID, remoteBoxConfig.Index, remoteBoxConfig.Description, remoteBoxConfig.Type);
                    list.Add(remoteBox);
                }
            }

            foreach (RemoteBoxConfig remoteBoxConfig in config.SampleProcessorConfig.RemoteBoxes)
            {
                if (remoteBoxConfig?.Type.Length > 0)
                {
                    Debug.GetInstance().LogFormat("remoteBoxConfig.Type: {0}", remoteBoxConfig.Type);
                    var remoteBox = CreateNew(remoteBoxConfig.InstrumentID, remoteBoxConfig.DeviceID, remoteBoxConfig.Index, remoteBoxConfig.Description, remoteBoxConfig.Type);
                    list.Add(remoteBox);
                }
            }

            return list;
        }

        /// <summary>
        /// Passes an empty Name, so boxes created from the configuration have Name set to
        /// string.Empty.
        /// </summary>
        public static RemoteBox CreateNew(int instrumentID, int deviceID, int index, string description, string type)
        {
            return CreateNew(instrumentID, deviceID, index, description, string.Empty, type);
        }

        public static RemoteBox CreateNew(int instrumentID, int deviceID, int index, string description, string name, string type)
        {
            var remoteBox = new RemoteBox();

            SetDefaultValues(remoteBox, instrumentID, deviceID, index, description, name, type);

            return remoteBox;
        }

        /// <summary>
        /// Command values go through the property setters, so each one that differs from the
        /// field's current value raises PropertyChanged; Level, Mask and TimeOut are set to 0,
        /// which equals a new object's field value, so they raise nothing. PulseLength 200 lies
        /// inside 100 to 1000 and TimeOut 0 inside 0 to 3600, so a new box passes both checks.
        /// </summary>
        private static void SetDefaultValues(RemoteBox remoteBox, int instrumentID, int deviceID, int index, string description, string name, string type)
        {
            Debug.GetInstance().Log("start");
            remoteBox.InstrumentID = instrumentID;
            remoteBox.DeviceID = deviceID;
            remoteBox.Index = index;
            remoteBox.Description = description;
            remoteBox.Name = name;
            remoteBox.Type = type;
            remoteBox.Active = true;

            remoteBox.CommandType = RemoteBoxCommandType.ScanLines;
            remoteBox.InputSignal = "********";
            remoteBox.OutputSignal = "**************";
            remoteBox.Level = 0;
            remoteBox.Mask = 0;
            remoteBox.PulseLength = 200;
            remoteBox.TimeOut = 0;
            Debug.GetInstance().Log("end");
        }
        #endregion

        #region Properties
        [XmlAttribute("active")]
        public bool Active { get; set; }

        [XmlAttribute("instrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("deviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// The XML attribute is named "Serial" with a capital S, unlike the lower-case names above;
        /// SetDefaultValues leaves this property null.
        /// </summary>
        [XmlAttribute("Serial")]
        public string SerialNumber { get; set; }

        #endregion

        #region commands

        /// <summary>
        /// The command properties carry no XmlAttribute, so XmlSerializer writes them as child
        /// elements named after the properties.
        /// </summary>
        public RemoteBoxCommandType CommandType
        {
            get
            {
                return this.commandType;
            }

            set
            {
                // Logging happens before the equality check, so an unchanged assignment is still
                // logged but raises no PropertyChanged.
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.commandType, value);
                if (value == this.commandType)
                {
                    return;
                }

                this.commandType = value;
                this.RaisePropertyChanged("CommandType");
            }
        }

        public string InputSignal
        {
            get
            {
                return this.inputSignal;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.inputSignal, value);
                if (value == this.inputSignal)
                {
                    return;
                }

                this.inputSignal = value;
                this.RaisePropertyChanged("InputSignal");
            }
        }

        public string OutputSignal
        {
            get
            {
                return this.outputSignal;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.outputSignal, value);
                if (value == this.outputSignal)
                {
                    return;
                }

                this.outputSignal = value;
                this.RaisePropertyChanged("OutputSignal");
            }
        }

        public int Level
        {
            get
            {
                return this.level;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.level, value);
                if (value == this.level)
                {
                    return;
                }

                this.level = value;
                this.RaisePropertyChanged("Level");
            }
        }

        public int Mask
        {
            get
            {
                return this.mask;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.mask, value);
                if (value == this.mask)
                {
                    return;
                }

                this.mask = value;
                this.RaisePropertyChanged("Mask");
            }
        }

        public int PulseLength
        {
            get
            {
                return this.pulseLength;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.pulseLength, value);
                if (value == this.pulseLength)
                {
                    return;
                }

                this.pulseLength = value;
                this.RaisePropertyChanged("PulseLength");
            }
        }

        /// <summary>
        /// Zero is accepted as a separate value, so valid pulse lengths are 0 or 100 to 1000; for
        /// example 50 fails this predicate and 1200 fails the next one.
        /// </summary>
        private static bool IsAtLeastMinPulseLength(RemoteBox remoteBox)
            => remoteBox.PulseLength >= 100 || remoteBox.PulseLength == 0;

        private static bool IsAtMostMaxPulseLength(RemoteBox remoteBox)
            => remoteBox.PulseLength <= 1000;

        private static string ValidatePulseLength(RemoteBox remoteBox)
            => !CheckPulseLength.All(f => f(remoteBox)) ? "Pulse Length range: 100 – 1000 or 0" : string.Empty;

        public int TimeOut
        {
            get
            {
                return this.timeOut;
            }

            set
            {
                Debug.GetInstance().LogFormat("old: {0}, new: {1}", this.timeOut, value);
                if (value == this.timeOut)
                {
                    return;
                }

                this.timeOut = value;
                this.RaisePropertyChanged("TimeOut");
            }
        }

        /// <summary>
        /// Reads the field directly, which holds the same value that TimeOut returns.
        /// </summary>
        private static bool IsAtLeastMinTimeOut(RemoteBox remoteBox)
            => remoteBox.timeOut >= 0;

        private static bool IsAtMostMaxTimeOut(RemoteBox remoteBox)
            => remoteBox.timeOut <= 3600;

        /// <summary>
        /// An empty string means valid; for example -1 or 3601 yields the range message.
        /// </summary>
        private static string ValidateTimeOut(RemoteBox remoteBox)
            => !CheckTimeOut.All(f => f(remoteBox)) ? "TimeOut range: 0 – 3600 sec" : string.Empty;

        #endregion 

        #region IDataErrorInfo Members

        /// <summary>
        /// Binding calls this with a property name. Only PulseLength and TimeOut are checked, and
        /// any other name returns null, which IDataErrorInfo consumers treat as no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat("{0}", propertyName);
                switch (propertyName)
                {
                    case "PulseLength":
                        return ValidatePulseLength(this);
                    case "TimeOut":
                        return ValidateTimeOut(this);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// There is no object-level error; validation happens per property only.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        #endregion

        /// <summary>
        /// Writes Active as "Yes" or "No" and then the output signal text. The Pulse Length field,
        /// typed Int with unit ms and formatted in the current culture, is added only when
        /// OutputSignal contains the letter P in either case. So a signal such as "**p**" gets the
        /// field, and the default all-asterisk signal does not.
        /// </summary>
        public void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log("start");
            EmpowerXml.AppendFieldNameType(parent, "Active", this.Active ? "Yes" : "No", ReportValueType.String, string.Empty);
            EmpowerXml.AppendFieldNameType(parent, "Output Signal", this.OutputSignal, ReportValueType.String, string.Empty);
            if (this.OutputSignal.ToUpper().Contains("P"))
            {
                EmpowerXml.AppendFieldNameTypeUnit(parent, "Pulse Length", this.PulseLength.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, ReportUnit.ms, string.Empty, string.Empty); 
            }

            Debug.GetInstance().Log("end");
        }
    }
}
