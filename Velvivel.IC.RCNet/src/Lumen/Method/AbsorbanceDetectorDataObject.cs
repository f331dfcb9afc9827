/*
 * Holds the settings of an absorbance detector (reference channel use, reference wavelength and
 * bandwidth, measuring duration and a list of channels) and reports range errors through
 * IDataErrorInfo. The static constructor registers this type's public properties in the
 * PropertyInfos dictionary it shares with BaseDataObject. That lets the base helpers GetMinValue,
 * GetMaxValue and GetDefault read each property's Limit and DefaultValue attributes by name. Each
 * range-checked property has a pair of lower and upper bound predicates. Its Validate method runs
 * both and builds the message from the same limits, and the indexer routes a property name to that
 * method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Attributes;
using M = Velvivel.IC.RCNet.Attributes;


namespace Velvivel.IC.RCNet.Lumen.Method
{
    /// <summary>
    /// Members marked DriverResourceIgnore, here the indexer and Error, are kept out of
    /// PropertyInfos by the static constructor, so the limit and default lookups see only the
    /// setting properties.
    /// </summary>
    [XmlRoot("AbsorbanceDetectorDataObject")]
    [XmlType("AbsorbanceDetectorDataObject")]
    [Description("Absorbance Detector")]
    public class AbsorbanceDetectorDataObject : BaseDataObject, IDataErrorInfo
    {
        #region constructor

        #region static constructor

        /// <summary>
        /// Runs once, before the type is first used, so the predicate arrays exist before any
        /// Validate method reads them. Touching PropertyInfos first runs BaseDataObject's static
        /// constructor, so the dictionary already holds the base entries and the null check does
        /// not replace it. Dictionary.Add throws on a name that is already present, so each name
        /// may be registered only once across both static constructors.
        /// </summary>
        static AbsorbanceDetectorDataObject()
        {
            // Each array holds a lower-bound check and an upper-bound check, and a value counts as
            // valid only when both return true.
            CheckChannelReferenceChannelWavelength = new[]
                            {
                                (Predicate<AbsorbanceDetectorDataObject>) IsAtLeastMinReferenceChannelWavelength,
                                IsAtMostMaxReferenceChannelWavelength
                            };

            CheckChannelReferenceChannelBandwidth = new[]
                            {
                                (Predicate<AbsorbanceDetectorDataObject>) IsAtLeastMinReferenceChannelBandwidth,
                                IsAtMostMaxReferenceChannelBandwidth
                            };

            CheckChannelMeasuringDuration = new[]
                            {
                                (Predicate<AbsorbanceDetectorDataObject>) IsAtLeastMinMeasuringDuration,
                                IsAtMostMaxMeasuringDuration
                            };

            // The dictionary is static and shared with BaseDataObject, so entries added here
            // become visible to its GetMinValue, GetMaxValue, GetDefault and GetDescription
            // lookups.
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var Property in typeof(AbsorbanceDetectorDataObject).GetPublicInstProperties())
            {
                if (Property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true).Length == 0)
                {
                    PropertyInfos.Add(Property.Name, Property);
                }
            }
        }

        #endregion static constructor

        #region standard constructor

        /// <summary>
        /// The values mirror the DefaultValue attributes. The int fields start at 0, so each of the
        /// three int setters sees a change and raises PropertyChanged during construction.
        /// UseReferenceChannel is already false, so it raises nothing. Channels starts empty, and
        /// GetDefaultModule adds one channel.
        /// </summary>
        public AbsorbanceDetectorDataObject()
        {
            UseReferenceChannel = false;
            ReferenceChannelWavelength = 254;
            ReferenceChannelBandwidth = 5;
            MeasuringDuration = 300;
            Channels = new BindingList<ChannelDataObject>();
        }
        #endregion standard constructor

        #endregion constructor

        #region property

        [Description("Channels")]
        public BindingList<ChannelDataObject> Channels { get; set; }

        private bool useReferenceChannel;
        [Name("Attribute_Name_Method_AbsorbanceDetector_UseReferenceChannel")]
        [Description("Use Reference Channel")]
        [M.DefaultValue(false)]
        public bool UseReferenceChannel
        {
            get { return useReferenceChannel; }
            set
            {
                // Logging and change notification happen only when the value differs, so assigning
                // the current value is silent.
                if (value != useReferenceChannel)
                {
                    Debug.LogFormat(Debug.Level.Verbose, String.Format("old: {0}, new: {1}", useReferenceChannel, value));
                    useReferenceChannel = value;
                    RaisePropertyChanged("UseReferenceChannel");
                }
            }
        }

        private int referenceChannelWavelength;
        [Unit("Attribute_Unit_Wavelength")]
        [Name("Attribute_Name_Method_ReferenceChannelWavelength")]
        [Description("Reference Channel Wavelength")]
        [M.DefaultValue(254)]
        [Limit(191, 899)]
        [Formatting(1)]
        public int ReferenceChannelWavelength
        {
            get { return referenceChannelWavelength; }
            set
            {
                // Both sides are ints, so any real change differs by at least 1 and passes this
                // test: 254 to 255 notifies, while 254 to 254 does nothing. The same holds for the
                // other two int setters.
                if (Math.Abs(value - referenceChannelWavelength) >= 0.01)
                {
                    referenceChannelWavelength = value;
                    RaisePropertyChanged("ReferenceChannelWavelength");
                }
            }
        }
        /// <summary>
        /// Filled by the static constructor with the lower and upper bound predicates below.
        /// </summary>
        private static readonly Predicate<AbsorbanceDetectorDataObject>[] CheckChannelReferenceChannelWavelength;

        private static bool IsAtLeastMinReferenceChannelWavelength(AbsorbanceDetectorDataObject set)
        {
            // Reads the backing field directly, so no notification is involved. If the name were
            // not registered, GetMinValue would return 0.
            return set.referenceChannelWavelength >= GetMinValue<int>("ReferenceChannelWavelength");
        }

        private static bool IsAtMostMaxReferenceChannelWavelength(AbsorbanceDetectorDataObject set)
        {
            return set.referenceChannelWavelength <= GetMaxValue<int>("ReferenceChannelWavelength");
        }

        private static string ValidateReferenceChannelWavelength(AbsorbanceDetectorDataObject set)
        {
            // With the Limit(191, 899) on the property, a wavelength of 150 fails the lower check,
            // so the result is "Reference Channel Wavelength range: 191 - 899 nm". An empty string
            // means valid.
            if (CheckChannelReferenceChannelWavelength.All(v => v.Invoke(set)))
            {
                return string.Empty;
            }
            return string.Format("Reference Channel Wavelength range: {0} - {1} nm",
                                 GetMinValue<int>("ReferenceChannelWavelength"),
                                 GetMaxValue<int>("ReferenceChannelWavelength"));

        }

        private int referenceChannelBandwidth;
        [Unit("Attribute_Unit_Wavelength")]
        [Name("Attribute_Name_Method_ReferenceChannelBandwidth")]
        [Description("Reference Channel Bandwidth")]
        [M.DefaultValue(5)]
        [Limit(1, 50)]
        [Formatting(1)]
        public int ReferenceChannelBandwidth
        {
            get { return referenceChannelBandwidth; }
            set
            {
                if (Math.Abs(value - referenceChannelBandwidth) >= 0.01)
                {
                    referenceChannelBandwidth = value;
                    RaisePropertyChanged("ReferenceChannelBandwidth");
                }
            }
        }
        private static readonly Predicate<AbsorbanceDetectorDataObject>[] CheckChannelReferenceChannelBandwidth;

        private static bool IsAtLeastMinReferenceChannelBandwidth(AbsorbanceDetectorDataObject set)
        {
            return set.referenceChannelBandwidth >= GetMinValue<int>("ReferenceChannelBandwidth");
        }

        private static bool IsAtMostMaxReferenceChannelBandwidth(AbsorbanceDetectorDataObject set)
        {
            return set.referenceChannelBandwidth <= GetMaxValue<int>("ReferenceChannelBandwidth");
        }

        private static string ValidateReferenceChannelBandwidth(AbsorbanceDetectorDataObject set)
        {
            // With Limit(1, 50), a bandwidth of 60 fails the upper check and the message reads "1
            // - 50 nm". The message reuses the wavelength unit text.
            if (CheckChannelReferenceChannelBandwidth.All(v => v.Invoke(set)))
            {
                return string.Empty;
            }
            return string.Format("Reference Channel Bandwidth range: {0} - {1} nm",
                                 GetMinValue<int>("ReferenceChannelBandwidth"),
                                 GetMaxValue<int>("ReferenceChannelBandwidth"));

        }


        private int measuringDuration;
        [Unit("Attribute_Unit_Milliseconds")]
        [Name("Attribute_Name_Method_MeasuringDuration")]
        [Description("Measuring Duration")]
        [M.DefaultValue(300)]
        [Limit(50, 2000)]
        [Formatting(1)]
        public int MeasuringDuration
        {
            get { return measuringDuration; }
            set
            {
                if (Math.Abs(value - measuringDuration) >= 0.01)
                {
                    measuringDuration = value;
                    RaisePropertyChanged("MeasuringDuration");
                }
            }
        }
        private static readonly Predicate<AbsorbanceDetectorDataObject>[] CheckChannelMeasuringDuration;

        private static bool IsAtLeastMinMeasuringDuration(AbsorbanceDetectorDataObject set)
        {
            return set.measuringDuration >= GetMinValue<int>("MeasuringDuration");
        }

        private static bool IsAtMostMaxMeasuringDuration(AbsorbanceDetectorDataObject set)
        {
            return set.measuringDuration <= GetMaxValue<int>("MeasuringDuration");
        }

        private static string ValidateMeasuringDuration(AbsorbanceDetectorDataObject set)
        {
            // With Limit(50, 2000), a duration of 40 ms gives "Measuring duration range:  50 -
            // 2000 ms", while 300 gives an empty string.
            if (CheckChannelMeasuringDuration.All(v => v.Invoke(set)))
            {
                return string.Empty;
            }
            return string.Format("Measuring duration range:  {0} - {1} ms",
                                 GetMinValue<int>("MeasuringDuration"),
                                 GetMaxValue<int>("MeasuringDuration"));

        }

        #endregion property

        /// <summary>
        /// Takes the four settings from the DefaultValue attributes via GetDefault and adds one
        /// active channel 1 at 254 with bandwidth 5. Active and PartOfTimeProgram are not set here,
        /// so they keep the false given by the base constructor.
        /// </summary>
        public static AbsorbanceDetectorDataObject GetDefaultModule()
        {
            return new AbsorbanceDetectorDataObject
            {
                UseReferenceChannel = GetDefault<bool>("UseReferenceChannel"),
                ReferenceChannelWavelength = GetDefault<int>("ReferenceChannelWavelength"),
                ReferenceChannelBandwidth = GetDefault<int>("ReferenceChannelBandwidth"),
                MeasuringDuration = GetDefault<int>("MeasuringDuration"),
                Channels = new BindingList<ChannelDataObject>
                       {
                           new ChannelDataObject
                               {
                                   ChannelNumber = 1,
                                   Wavelength = 254,
                                   Bandwidth = 5,
                                   Active = true
                               }
                       }
            };
        }

        /// <summary>
        /// Copies only this type's five settings. Active and PartOfTimeProgram are handled by the
        /// base CopyFrom, which this method does not call. Each setter raises PropertyChanged only
        /// for values that actually differ.
        /// </summary>
        public void CopyFrom(AbsorbanceDetectorDataObject dataObject)
        {
            UseReferenceChannel = dataObject.UseReferenceChannel;
            ReferenceChannelWavelength = dataObject.ReferenceChannelWavelength;
            ReferenceChannelBandwidth = dataObject.ReferenceChannelBandwidth;
            MeasuringDuration = dataObject.MeasuringDuration;
            // Assigns the list reference, so both objects then share one BindingList, and adding
            // or removing a channel through either object shows in the other.
            Channels = dataObject.Channels;
        }
        #region IDataErrorInfo

        /// <summary>
        /// IDataErrorInfo per-property error. It returns the range message for the three checked
        /// properties and an empty string for any other name, including null.
        /// </summary>
        [DriverResourceIgnore]
        public string this[string propertyName]
        {
            get
            {
                Debug.Log(Debug.Level.Verbose, propertyName ?? "");
                switch (propertyName)
                {
                    case "MeasuringDuration":
                        return ValidateMeasuringDuration(this);

                    case "ReferenceChannelWavelength":
                        return ValidateReferenceChannelWavelength(this);

                    case "ReferenceChannelBandwidth":
                        return ValidateReferenceChannelBandwidth(this);
                }
                return string.Empty;
            }
        }

        [DriverResourceIgnore]
        public string Error
        {
            // No object-level error is reported, so only the per-property indexer carries
            // messages.
            get { return string.Empty; }
        }

        #endregion IDataErrorInfo
    }
}
