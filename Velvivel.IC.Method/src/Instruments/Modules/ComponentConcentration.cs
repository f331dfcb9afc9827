/*
 * Holds one component's name, concentration and target concentration, each with a unit string, and
 * validates them for a method. The IDataErrorInfo indexer checks the name's length and each
 * concentration's range. For either concentration it also checks the dilution factor,
 * Concentration divided by TargetConcentration, which must lie between 1.25 and 50. Validate
 * applies some of the same checks to a given instance and returns a pass/fail flag. ToEmpowerXml
 * writes both concentrations with their units into a report element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.Configuration;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml;

namespace Velvivel.IC.Method.Instruments.Modules
{
    public class ComponentConcentration : PropertyBindingBase, IDataErrorInfo
    {
        /// <summary>
        /// Units[6] is "mg/L", so reordering Units would change the default unit. The defaults 1.25
        /// and 1.0 give a dilution factor of exactly 1.25, the lowest value accepted.
        /// </summary>
        public ComponentConcentration()
        {
            Name = String.Empty;
            Concentration = 1.25f; //in mg/L
            ConcentrationUnit = Units[6]; //mg/L
            TargetConcentration = 1.0f; //in mg/L 
            TargetConcentrationUnit = Units[6];
        }

        /// <summary>
        /// This list is static and shared by all instances; the constructor reads it by index.
        /// </summary>
        public static List<string> Units = new List<string>
        {
            "mol/L", "g/L", "µg/L", "µmol/L", "µmol/mL", "mEq/L", "mg/L", "mg/mL", "mmol/L", "%", "ppb", "ppm", "Custom"
        };

        /// <summary>
        /// For Concentration and TargetConcentration, a range error is reported first, and the
        /// dilution-factor check runs only when the range passes, because the ratio depends on both
        /// values. For example, Concentration 10 and TargetConcentration 0.1 are each in range, but
        /// 10 / 0.1 = 100 exceeds 50, so either property returns the dilution message.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Name": //name verification
                        var ret = ValidateComponentName(this);
                        return ret;

                    case "Concentration":
                        ret = ValidateConcentration(this);
                        if (String.IsNullOrEmpty(ret))
                            ret = ValidateDilutionFactor(this);
                        return ret;
                    case "TargetConcentration":
                        ret = ValidateTargetConcentration(this);
                        if (String.IsNullOrEmpty(ret))
                            ret = ValidateDilutionFactor(this);
                        return ret;
                    default:
                        return String.Empty;
                }
            }
        }

        public float Concentration
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return concentration;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", concentration, value);
                // AlmostEquals uses a 1e-6 tolerance; a change within that tolerance is ignored
                // and raises no notification.
                if (value.AlmostEquals(concentration, 0.000001f)) return;
                concentration = value;
                RaisePropertyChanged("Concentration");
            }
        }

        [XmlAttribute("concentrationUnit")]
        public string ConcentrationUnit
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return concentrationUnit;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", concentrationUnit, value);
                // The value is assigned and notified without an equality check, so setting the
                // same unit again still notifies.
                concentrationUnit = value;
                RaisePropertyChanged("ConcentrationUnit");
            }
        }

        public string Error => String.Empty;

        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return name;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", name, value);
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public float TargetConcentration
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return targeConcentration;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", targeConcentration, value);
                if (value.AlmostEquals(targeConcentration, 0.000001f)) return;
                targeConcentration = value;
                RaisePropertyChanged("TargetConcentration");
            }
        }

        /// <summary>
        /// This auto-property raises no change notification, unlike ConcentrationUnit.
        /// </summary>
        [XmlAttribute("targetConcentrationUnit")]
        public string TargetConcentrationUnit { get; set; }
        /// <summary>
        /// Both range predicates must hold for ValidateConcentration to return an empty string.
        /// </summary>
        static readonly Predicate<ComponentConcentration>[] CheckConcentration = { IsAtLeastMinConcentration, IsAtMostMaxConcentration };
        private float concentration;
        private string concentrationUnit;
        private string name;
        private float targeConcentration;
        static readonly Predicate<ComponentConcentration>[] CheckTargetConcentration = { IsAtLeastMinTargetConcentration, IsAtMostMaxTargetConcentration };

        #region Empower report

        /// <summary>
        /// Values use current-culture formatting, and the unit strings are passed as stored.
        /// </summary>
        public void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Concentration", Concentration.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ConcentrationUnit,"6","");
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Target concentration", TargetConcentration.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, TargetConcentrationUnit,"6","");
            Debug.GetInstance().Log(1, "end");
        }

        #endregion

        /// <summary>
        /// Checks the instance passed in, not this one. A null or empty name returns false at once.
        /// Otherwise the dilution factor must lie in 1.25–50 and Concentration must be in range.
        /// Only these checks decide the result.
        /// </summary>
        public bool Validate(ComponentConcentration componentConcentration)
        {
            if (String.IsNullOrEmpty(componentConcentration.Name))
            {
                ValidateComponentName(componentConcentration);
                return false;
            }
            bool ret = true;
            // This is float division, so a TargetConcentration of zero gives infinity or NaN
            // rather than throwing.
            var dilutionFactor = componentConcentration.Concentration/componentConcentration.TargetConcentration;
            if (dilutionFactor < 1.25f || dilutionFactor > 50.0f)
            {
                return false;
            }
            if (!String.IsNullOrEmpty(ValidateConcentration(componentConcentration)))
            {
                ret = false;
            }
            return ret;
        }

        #region validations

        static bool IsAtLeastMinConcentration(ComponentConcentration componentConcentration)
        {
            // The bounds are inclusive, from 1e-6 through 1e+6, for both concentrations.
            return componentConcentration.Concentration >= 1.0E-6f;
        }

        static bool IsAtLeastMinTargetConcentration(ComponentConcentration componentConcentration)
        {
            return componentConcentration.TargetConcentration >= 1.0E-6f;
        }

        static bool IsAtMostMaxConcentration(ComponentConcentration componentConcentration)
        {
            return componentConcentration.Concentration <= 1.0E+6f;
        }

        static bool IsAtMostMaxTargetConcentration(ComponentConcentration componentConcentration)
        {
            return componentConcentration.TargetConcentration <= 1.0E+6f;
        }

        static string ValidateConcentration(ComponentConcentration componentConcentration)
        {
            return CheckConcentration.All(f => f(componentConcentration)) ? String.Empty : "Concentration range: 1.0E–6 - 1.0E+6";
        }

        static string ValidateTargetConcentration(ComponentConcentration componentConcentration)
        {
            return CheckTargetConcentration.All(f => f(componentConcentration)) ? String.Empty : "Target concentration range: 1.0E–6 - 1.0E+6";
        }

        /// <summary>
        /// Returns an empty string for names of 1 to 24 characters; null or empty names and longer
        /// names each get their own message.
        /// </summary>
        string ValidateComponentName(ComponentConcentration componentConcentration)
        {
            var name = String.Empty;
            if (String.IsNullOrEmpty(componentConcentration.Name))
                name = "The name must contain at least 1 character.";
            else if (componentConcentration.Name.Length > 24)
                name = "The name must be no more than 24 characters ";

            return name;
        }

        string ValidateDilutionFactor(ComponentConcentration componentConcentration)
        {
            var validTarget = String.Empty;
            // For example, 5 / 2 = 2.5 lies in range and gives an empty string. By contrast, 1 / 1
            // = 1 is below 1.25, so the message is returned with the computed factor appended in
            // current-culture formatting.
            var dilutionFactor = componentConcentration.Concentration / componentConcentration.TargetConcentration;
            if (dilutionFactor < 1.25f || dilutionFactor > 50.0f)

            {
                validTarget = "The dilution factor must be between 1:1:25 and 1:50 \r\nWith the defined concentration, the dilution factor is " + dilutionFactor.ToString();
            }
            return validTarget;
        }
        #endregion



    }

}
