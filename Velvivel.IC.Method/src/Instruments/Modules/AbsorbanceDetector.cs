/*
 * Holds the method settings for an absorbance detector module and its list of measurement
 * channels, and checks each numeric setting against a fixed inclusive range. Both the detector and
 * its nested Channel class report those checks through IDataErrorInfo. The indexer maps a property
 * name to a static validator, which runs a pair of min/max predicates on the backing field and
 * returns a range message or an empty string. Setters store a value only when it differs, then
 * call RaisePropertyChanged with the property's name. CreateNew builds a detector with one default
 * channel, and ToEmpowerXml writes the settings and a channel table into a report XML tree.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Velvivel.IC.Configuration;
using System.Xml;

namespace Velvivel.IC.Method.Instruments.Modules
{
    public class AbsorbanceDetector : PropertyBindingBase, IDataErrorInfo, IModule
    {
        /// <summary>
        /// A single detector channel. Each of its three int settings has a backing field, a setter
        /// that skips unchanged values, and a static validator built from two range predicates; the
        /// indexer below dispatches to those validators by property name.
        /// </summary>
        [Serializable]
        public class Channel : PropertyBindingBase, IDataErrorInfo
        {
            /// <summary>
            /// The defaults of 254 nm and 5 nm fall inside the Wavelength (191–899) and Bandwidth
            /// (1–50) ranges. ChannelNumber 0 equals the field's starting value, so that assignment
            /// returns early and raises no change.
            /// </summary>
            public Channel()
            {
                ChannelNumber = 0;
                Bandwidth = 5;
                Wavelength = 254;
            }

            #region Channel number

            private int myChannelNumber;

            public int ChannelNumber
            {
                get => myChannelNumber;
                set
                {
                    // Both operands are int, so the difference is a whole number and the 0.01
                    // tolerance acts as an equality test: only an unchanged value returns early.
                    if (Math.Abs(value - myChannelNumber) < 0.01) return;
                    myChannelNumber = value;
                    RaisePropertyChanged("ChannelNumber");
                }
            }

            /// <summary>
            /// Every predicate in the array must hold. Enumerable.All stops at the first one that
            /// fails, and ValidateChannelNumber turns any failure into the range message.
            /// </summary>
            static readonly Predicate<Channel>[] CheckChannelChannelNumber = {IsAtLeastMinChannelNumber, IsAtMostMaxChannelNumber};

            static bool IsAtLeastMinChannelNumber(Channel set)
            {
                return set.myChannelNumber >= 1;
            }

            static bool IsAtMostMaxChannelNumber(Channel set)
            {
                return set.myChannelNumber <= 8;
            }

            static string ValidateChannelNumber(Channel set)
            {
                // For example, ChannelNumber 9 passes the minimum check but fails the maximum, so
                // the message is returned; values 1 through 8 give an empty string, which
                // IDataErrorInfo treats as no error.
                return !CheckChannelChannelNumber.All(v => v(set)) ? "Channel number range:  1 - 8" : String.Empty;
            }
            #endregion
            #region Wavelength

            private int myWavelength;

            public int Wavelength
            {
                get => myWavelength;
                set
                {
                    if (Math.Abs(value - myWavelength) < 0.01) return;
                    myWavelength = value;
                    RaisePropertyChanged("Wavelength");
                }
            }

            static readonly Predicate<Channel>[] CheckChannelWavelength = {IsAtLeastMinWavelength, IsAtMostMaxWavelength};

            static bool IsAtLeastMinWavelength(Channel set)
            {
                return set.myWavelength >= 191;
            }

            static bool IsAtMostMaxWavelength(Channel set)
            {
                return set.myWavelength <= 899;
            }

            static string ValidateWavelength(Channel set)
            {
                return !CheckChannelWavelength.All(v => v(set)) ? "Wavelength range: 191 - 899 nm" : String.Empty;
            }
            #endregion
            #region Bandwidth

            private int myBandwidth;

            public int Bandwidth
            {
                get => myBandwidth;
                set
                {
                    if (Math.Abs(value - myBandwidth) < 0.01) return;
                    myBandwidth = value;
                    RaisePropertyChanged("Bandwidth");
                }
            }

            static readonly Predicate<Channel>[] CheckChannelBandwidth = {IsAtLeastMinBandwidth, IsAtMostMaxBandwidth};

            static bool IsAtLeastMinBandwidth(Channel set)
            {
                return set.myBandwidth >= 1;
            }

            static bool IsAtMostMaxBandwidth(Channel set)
            {
                return set.myBandwidth <= 50;
            }

            static string ValidateBandwidth(Channel set)
            {
                return !CheckChannelBandwidth.All(v => v(set)) ? "Bandwidth range: 1 - 50 nm" : String.Empty;
            }
            #endregion

            /// <summary>
            /// This is the IDataErrorInfo indexer for a channel. Only ChannelNumber, Wavelength and
            /// Bandwidth are checked, and any other name gives an empty string. The validators read
            /// the backing fields, so the result reflects the last value the setter stored.
            /// </summary>
            public string this[string propertyName]
            {
                get
                {
                    Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                    switch (propertyName)
                    {
                        case "ChannelNumber":
                            return ValidateChannelNumber(this);
                        case "Wavelength":
                            return ValidateWavelength(this);
                        case "Bandwidth":
                            return ValidateBandwidth(this);
                        default:
                            return String.Empty;
                    }
                }
            }

            /// <summary>
            /// No object-level error is reported; errors come only per property through the
            /// indexer.
            /// </summary>
            public string Error => String.Empty;
        }
        /// <summary>
        /// Every overload ends in the six-argument CreateNew; this one passes zero IDs and index
        /// and an empty description, name and type.
        /// </summary>
        public static AbsorbanceDetector CreateNew()
        {
            return CreateNew(0, 0, 0, String.Empty, String.Empty);
        }

        /// <summary>
        /// Name is left empty.
        /// </summary>
        public static AbsorbanceDetector CreateNew(int instrumentID, int deviceID, int index, string description, string type)
        {
            return CreateNew(instrumentID, deviceID, index, description, String.Empty, type);
        }

        /// <summary>
        /// Builds the detector with an object initializer, so each property setter runs; the
        /// backing fields start at zero, so each nonzero default is stored. The single default
        /// channel is number 1 at 254 nm with 5 nm bandwidth. IntegrationDuration 247 sits exactly
        /// on the upper bound of its 10–247 range. UseReferenceChannel starts false, so
        /// ToEmpowerXml leaves out the reference wavelength and bandwidth until it is switched on.
        /// </summary>
        public static AbsorbanceDetector CreateNew(int instrumentID, int deviceID, int index, string description,string name, string type)
        {
            return new AbsorbanceDetector
            {
                InstrumentID = instrumentID,
                DeviceID = deviceID,
                Index = index,
                Description = description,
                Type = type,
                Name = name,
                Active = true,
                Channels = new BindingList<Channel>
                {
                    new Channel { ChannelNumber = 1, Wavelength = 254, Bandwidth = 5 },
                },
                UseReferenceChannel = false,
                MeasuringDuration = 300,
                ReferenceChannelBandwidth = 5,
                ReferenceChannelWavelength = 254,
                IntensityLevel = 1f,
                IntegrationDuration = 247f
            };
        }

        /// <summary>
        /// This is the detector-level IDataErrorInfo indexer, which dispatches five settings to
        /// their range validators. UseReferenceChannel is not consulted, so the reference
        /// wavelength and bandwidth are checked even while the reference channel is off. Channel
        /// settings are checked by each Channel's own indexer, not here.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {
                    case "MeasuringDuration":
                        return ValidateMeasuringDuration(this);
                    case "ReferenceChannelWavelength":
                        return ValidateReferenceChannelWavelength(this);
                    case "ReferenceChannelBandwidth":
                        return ValidateReferenceChannelBandwidth(this);
                    case "IntensityLevel":
                        return ValidateIntensityLevel(this);
                    case "IntegrationDuration":
                        return ValidateIntegrationDuration(this);
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error => string.Empty;

        #region Properties

        /// <summary>
        /// Properties marked with XmlAttribute serialize as attributes. Channels and the settings
        /// below have no such mark, so XmlSerializer writes them as child elements by default.
        /// </summary>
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
        /// ToEmpowerXml loops over this list, so it must be non-null there; CreateNew fills it with
        /// one channel. BindingList raises list-change events when channels are added or removed.
        /// </summary>
        public BindingList<Channel> Channels { get; set; }

        private bool useReferenceChannel;

        public bool UseReferenceChannel
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return useReferenceChannel;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", useReferenceChannel, value);
                // Plain bool equality is used, so an unchanged value raises no notification.
                if (value == useReferenceChannel) return;
                useReferenceChannel = value;
                RaisePropertyChanged("UseReferenceChannel");
            }
        }
        #region Reference Channel Wavelength

        private int myReferenceChannelWavelength;

        public int ReferenceChannelWavelength
        {
            get => myReferenceChannelWavelength;
            set
            {
                if (Math.Abs(value - myReferenceChannelWavelength) < 0.01) return;
                myReferenceChannelWavelength = value;
                RaisePropertyChanged("ReferenceChannelWavelength");
            }
        }

        /// <summary>
        /// The range is 191–899 nm inclusive, the same bounds as a channel's Wavelength.
        /// </summary>
        static readonly Predicate<AbsorbanceDetector>[] CheckChannelReferenceChannelWavelength = { IsAtLeastMinReferenceChannelWavelength, IsAtMostMaxReferenceChannelWavelength };

        static bool IsAtLeastMinReferenceChannelWavelength(AbsorbanceDetector set)
        {
            return set.myReferenceChannelWavelength >= 191;
        }

        static bool IsAtMostMaxReferenceChannelWavelength(AbsorbanceDetector set)
        {
            return set.myReferenceChannelWavelength <= 899;
        }

        static string ValidateReferenceChannelWavelength(AbsorbanceDetector set)
        {
            return !CheckChannelReferenceChannelWavelength.All(v => v(set)) ? "Reference Channel Wavelength range: 191 - 899 nm" : String.Empty;
        }
        #endregion
        #region Reference Channel Bandwidth

        private int myReferenceChannelBandwidth;

        public int ReferenceChannelBandwidth
        {
            get => myReferenceChannelBandwidth;
            set
            {
                if (Math.Abs(value - myReferenceChannelBandwidth) < 0.01) return;
                myReferenceChannelBandwidth = value;
                RaisePropertyChanged("ReferenceChannelBandwidth");
            }
        }

        static readonly Predicate<AbsorbanceDetector>[] CheckChannelReferenceChannelBandwidth = { IsAtLeastMinReferenceChannelBandwidth, IsAtMostMaxReferenceChannelBandwidth };

        static bool IsAtLeastMinReferenceChannelBandwidth(AbsorbanceDetector set)
        {
            return set.myReferenceChannelBandwidth >= 1;
        }

        static bool IsAtMostMaxReferenceChannelBandwidth(AbsorbanceDetector set)
        {
            return set.myReferenceChannelBandwidth <= 50;
        }

        static string ValidateReferenceChannelBandwidth(AbsorbanceDetector set)
        {
            return !CheckChannelReferenceChannelBandwidth.All(v => v(set)) ? "Reference Channel Bandwidth range: 1 - 50 nm" : String.Empty;
        }
        #endregion
        #region Measuring duration

        private int myMeasuringDuration;

        public int MeasuringDuration
        {
            get => myMeasuringDuration;
            set
            {
                if (Math.Abs(value - myMeasuringDuration) < 0.01) return;
                myMeasuringDuration = value;
                RaisePropertyChanged("MeasuringDuration");
            }
        }

        /// <summary>
        /// The range is 50–2000 inclusive; the CreateNew default of 300 lies inside it.
        /// </summary>
        static readonly Predicate<AbsorbanceDetector>[] CheckChannelMeasuringDuration = {IsAtLeastMinMeasuringDuration, IsAtMostMaxMeasuringDuration};

        static bool IsAtLeastMinMeasuringDuration(AbsorbanceDetector set)
        {
            return set.myMeasuringDuration >= 50;
        }

        static bool IsAtMostMaxMeasuringDuration(AbsorbanceDetector set)
        {
            return set.myMeasuringDuration <= 2000;
        }

        static string ValidateMeasuringDuration(AbsorbanceDetector set)
        {
            return !CheckChannelMeasuringDuration.All(v => v(set)) ? "Measuring duration range:  50 - 2000 ms" : String.Empty;
        }
        #endregion
        #region Intensity level

        private float myIntensityLevel;

        public float IntensityLevel
        {
            get => myIntensityLevel;
            set
            {
                // Here the value is a float, so the 0.01 tolerance matters. Changing 1.0 to 1.005
                // is ignored and the old value is kept, while changing 1.0 to 1.02 is stored and
                // notified.
                if (Math.Abs(value - myIntensityLevel) < 0.01) return;
                myIntensityLevel = value;
                RaisePropertyChanged("IntensityLevel");
            }
        }

        /// <summary>
        /// The range is 1–8 inclusive and is compared as a float, so a fractional level such as 2.5
        /// passes.
        /// </summary>
        static readonly Predicate<AbsorbanceDetector>[] CheckChannelIntensityLevel = { IsAtLeastMinIntensityLevel, IsAtMostMaxIntensityLevel };

        static bool IsAtLeastMinIntensityLevel(AbsorbanceDetector set)
        {
            return set.myIntensityLevel >= 1;
        }

        static bool IsAtMostMaxIntensityLevel(AbsorbanceDetector set)
        {
            return set.myIntensityLevel <= 8;
        }

        static string ValidateIntensityLevel(AbsorbanceDetector set)
        {
            return !CheckChannelIntensityLevel.All(v => v(set)) ? "Intensity level range:  1 - 8" : String.Empty;
        }
        #endregion
        #region Integration duration

        private float myIntegrationDuration;

        public float IntegrationDuration
        {
            get => myIntegrationDuration;
            set
            {
                // As with IntensityLevel, a float change smaller than 0.01 is dropped.
                if (Math.Abs(value - myIntegrationDuration) < 0.01) return;
                myIntegrationDuration = value;
                RaisePropertyChanged("IntegrationDuration");
            }
        }

        static readonly Predicate<AbsorbanceDetector>[] CheckChannelIntegrationDuration = { IsAtLeastMinIntegrationDuration, IsAtMostMaxIntegrationDuration };

        static bool IsAtLeastMinIntegrationDuration(AbsorbanceDetector set)
        {
            return set.myIntegrationDuration >= 10f;
        }

        static bool IsAtMostMaxIntegrationDuration(AbsorbanceDetector set)
        {
            return set.myIntegrationDuration <= 247f;
        }

        static string ValidateIntegrationDuration(AbsorbanceDetector set)
        {
            // For example, 247.5 fails IsAtMostMaxIntegrationDuration and gets this message, while
            // 10 and 247 themselves pass.
            return !CheckChannelIntegrationDuration.All(v => v(set)) ? "Integration duration range:  10 - 247" : String.Empty;
        }
        #endregion

        #endregion
        #region EmpowerXml

        /// <summary>
        /// Writes the settings into an Empower report tree. Scalar fields go into parent, but the
        /// channel table goes into parent's parent, obtained with an 'as' cast. If parent is not
        /// attached under an XmlElement, parentReport is null.
        /// </summary>
        public void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            var parentReport = parent.ParentNode as XmlElement;


            // Booleans are written as the strings Yes and No, and numbers use the current
            // culture's formatting.
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");

            EmpowerXml.AppendFieldNameType(parent, "Measuring Duration", MeasuringDuration.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, ReportUnit.ms);
            EmpowerXml.AppendFieldNameType(parent, "Use Reference Channel", UseReferenceChannel ? "Yes" : "No", ReportValueType.String, "");
            // The reference wavelength and bandwidth appear only when the reference channel is
            // enabled.
            if (UseReferenceChannel)
            {
                EmpowerXml.AppendFieldNameType(parent, "Reference Channel Wavelength", ReferenceChannelWavelength.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, ReportUnit.nm);
                EmpowerXml.AppendFieldNameType(parent, "Reference Channel Bandwidth", ReferenceChannelBandwidth.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, ReportUnit.nm);
            }
            #region Channels


            // The table has only Wavelength and Bandwidth columns; ChannelNumber is not written,
            // so rows simply follow the order of the Channels list.
            var channelTable = EmpowerXml.AppendTableWithTitle(parentReport, "Channels", Type);
            var channelCols = EmpowerXml.AppendTableColumns(channelTable);
            EmpowerXml.AppendTableColumnUnit(channelCols, "Wavelength", ReportValueType.Int, ReportUnit.nm, "");
            EmpowerXml.AppendTableColumnUnit(channelCols, "Bandwidth", ReportValueType.Int, ReportUnit.nm, "");
            var channelRows = EmpowerXml.AppendTableRows(channelTable);
            foreach (var c in Channels)
            {
                // Cells are appended in the same order as the columns declared above.
                var channelRow = EmpowerXml.AppendTableRow(channelRows);
                EmpowerXml.AppendTableCell(channelRow, c.Wavelength.ToString(CultureInfo.CurrentCulture));
                EmpowerXml.AppendTableCell(channelRow, c.Bandwidth.ToString(CultureInfo.CurrentCulture));
            }
            #endregion
            Debug.GetInstance().Log(1, "end");
        }

        #endregion

    }
}
