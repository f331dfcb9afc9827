/*
 * Describes one absorbance detector channel as three integers: channel number, wavelength and
 * bandwidth. Their defaults and ranges are declared by attributes and read back by property name
 * through the inherited GetDefault, GetMinValue and GetMaxValue helpers. The static constructor
 * registers this type's public instance properties in the dictionary shared through
 * BaseDataObject.PropertyInfos. Each setter stores only changed values and raises PropertyChanged.
 * The IDataErrorInfo indexer runs a property's predicate array and turns any failure into a range
 * message for the bound UI.
 */
namespace Velvivel.IC.RCNet.Lumen.Method
{
    using Velvivel.IC.RCNet.Attributes;
    using Velvivel.IC.RCNet.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;
    using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
    using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

    [Description("Channel")]
    [XmlType("ChannelDataObject")]
    [CollectionValidation(true)]
    public class ChannelDataObject : BaseDataObject, IDataErrorInfo
    {
        #region Data members

        private int    channelNumber;
        /// <summary>
        /// Each property has an array of range predicates, and a property counts as valid only when
        /// every predicate in its array returns true.
        /// </summary>
        private static readonly Predicate<ChannelDataObject>[] CheckChannelChannelNumber =
        {
            IsAtLeastMinChannelNumber,
            IsAtMostMaxChannelNumber
        };

        private int    wavelength;
        private static readonly Predicate<ChannelDataObject>[] CheckChannelWavelength =
        {
            IsAtLeastMinWavelength,
            IsAtMostMaxWavelength
        };

        private int bandwidth;
        private static readonly Predicate<ChannelDataObject>[] CheckChannelBandwidth =
        {
            IsAtLeastMinBandwidth,
            IsAtMostMaxBandwidth
        };
        #endregion

        #region Constructor

        /// <summary>
        /// Reuses the shared dictionary if another data object type already created it, so this
        /// type's entries sit beside theirs. Properties marked DriverResourceIgnore, such as the
        /// validation indexer and Error, are left out.
        /// </summary>
        static ChannelDataObject()
        {
            if (BaseDataObject.PropertyInfos == null) BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var property in typeof(ChannelDataObject).GetPublicInstProperties())
            {
                var attrs = property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true);
                if (attrs.Length == 0)
                    BaseDataObject.PropertyInfos.Add(property.Name, property);
            }
        }

        /// <summary>
        /// Starts from the same values the DefaultValue attributes declare (1, 254, 5) and marks
        /// the channel active. The fields start at zero, so each setter stores its value and raises
        /// PropertyChanged.
        /// </summary>
        public ChannelDataObject()
        {
            ChannelNumber = 1;
            Wavelength = 254;
            Bandwidth = 5;
            Active = true;
        }
        #endregion
        #region To string

        /// <summary>
        /// The channel number is not part of the text, so a channel with wavelength 254 and
        /// bandwidth 5 prints as "Wavelength=254, Bandwidth=5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Wavelength={0}, Bandwidth={1}", this.wavelength, this.bandwidth);
        }
        #endregion



        #region Channel Number

        [Name("Attribute_Name_Method_ChannelNumber")]
        [Description("Channel Number")]
        [DefaultValue(1)]
        [Limit(1, 8)]
        [Formatting(1)]
        public int ChannelNumber
        {
            get => this.channelNumber;

            set
            {
                // For int operands the difference is below 0.01 only when the values are equal, so
                // assigning the current value neither stores nor notifies.
                if (Math.Abs(value - this.channelNumber) < 0.01) return;

                this.channelNumber = value;
                RaisePropertyChanged("ChannelNumber");
            }
        }

        /// <summary>
        /// The bound is looked up by property name on every call rather than cached, so validation
        /// follows whatever range the lookup reports.
        /// </summary>
        private static bool IsAtLeastMinChannelNumber(ChannelDataObject set)
        {
            return set.channelNumber >= GetMinValue<int>("ChannelNumber");
        }

        private static bool IsAtMostMaxChannelNumber(ChannelDataObject set)
        {
            return set.channelNumber <= GetMaxValue<int>("ChannelNumber");
        }

        private static string ValidateChannelNumber(ChannelDataObject set)
        {
            // An empty string means no error to IDataErrorInfo consumers. For example, if the
            // looked-up range is 1 to 8, a channel number of 9 fails the upper check and yields
            // "Channel number range:  1 - 8".
            return CheckChannelChannelNumber.All(v => v(set)) ? string.Empty : $"Channel number range:  {GetMinValue<int>("ChannelNumber")} - {GetMaxValue<int>("ChannelNumber")}";
        }
        #endregion

        #region Wavelength

        [Unit("Attribute_Unit_Wavelength")]
        [Name("Attribute_Name_Method_Wavelength")]
        [Description("Wavelength")]
        [DefaultValue(254)]
        [Limit(191, 899)]
        [Formatting(1)]
        public int Wavelength
        {
            get => this.wavelength;

            set
            {
                if (Math.Abs(value - this.wavelength) < 0.01) return;

                this.wavelength = value;
                RaisePropertyChanged("Wavelength");
            }
        }

        private static bool IsAtLeastMinWavelength(ChannelDataObject set)
        {
            return set.wavelength >= GetMinValue<int>("Wavelength");
        }

        private static bool IsAtMostMaxWavelength(ChannelDataObject set)
        {
            return set.wavelength <= GetMaxValue<int>("Wavelength");
        }

        private static string ValidateWavelength(ChannelDataObject set)
        {
            // Works like the channel number check with nm appended. If the looked-up range is 191
            // to 899, a wavelength of 150 fails the lower check and gives "Wavelength range: 191 -
            // 899 nm".
            return CheckChannelWavelength.All(v => v(set)) ? string.Empty : $"Wavelength range: {GetMinValue<int>("Wavelength")} - {GetMaxValue<int>("Wavelength")} nm";
        }
        #endregion

        #region Bandwidth
        [Unit("Attribute_Unit_Wavelength")]
        [Name("Attribute_Name_Method_Bandwidth")]
        [Description("Bandwidth")]
        [DefaultValue(5)]
        [Limit(1, 50)]
        [Formatting(1)]
        public int Bandwidth
        {
            get => this.bandwidth;

            set
            {
                if (Math.Abs(value - this.bandwidth) < 0.01) return;

                this.bandwidth = value;
                RaisePropertyChanged("Bandwidth");
            }
        }

        private static bool IsAtLeastMinBandwidth(ChannelDataObject set)
        {
            return set.bandwidth >= GetMinValue<int>("Bandwidth");
        }

        private static bool IsAtMostMaxBandwidth(ChannelDataObject set)
        {
            return set.bandwidth <= GetMaxValue<int>("Bandwidth");
        }

        private static string ValidateBandwidth(ChannelDataObject set)
        {
            // Bandwidth failures are reported with the same nm suffix as wavelength.
            return CheckChannelBandwidth.All(v => v(set)) ? string.Empty : $"Bandwidth range: {GetMinValue<int>("Bandwidth")} - {GetMaxValue<int>("Bandwidth")} nm";
        }

        /// <summary>
        /// Takes its values from the attribute defaults rather than the constructor's literals, so
        /// editing a DefaultValue attribute changes what this returns.
        /// </summary>
        public static ChannelDataObject GetDefaultModule()
        {
            return new ChannelDataObject
            {
                Wavelength = GetDefault<int>("Wavelength"),
                Bandwidth = GetDefault<int>("Bandwidth"),
                ChannelNumber = GetDefault<int>("ChannelNumber"),
                Active = true,
            };
        }

        /// <summary>
        /// Copies only the three channel values, through their setters, so only values that differ
        /// raise PropertyChanged. Active keeps this object's own value.
        /// </summary>
        public void CopyFrom(ChannelDataObject dataObject)
        {
            this.Wavelength = dataObject.Wavelength;
            this.Bandwidth = dataObject.Bandwidth;
            this.ChannelNumber = dataObject.ChannelNumber;
        }
        #endregion
        #region Validation

        [DriverResourceIgnore]
        public string this[string propertyName]
        {
            get
            {
                // Logs every property name queried, so the log shows each time the UI asks for
                // validation.
                Debug.LogFormat(1, "{0}", propertyName);

                // Names are matched exactly and case-sensitively, and any other name, including
                // Active, reports no error.
                switch (propertyName)
                {
                    case "ChannelNumber":
                        return ValidateChannelNumber(this);

                    case "Wavelength":
                        return ValidateWavelength(this);

                    case "Bandwidth":
                        return ValidateBandwidth(this);

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The object-level error is always empty, so errors surface only per property through the
        /// indexer.
        /// </summary>
        [DriverResourceIgnore]
        public string Error => string.Empty;

        #endregion

    }
}
