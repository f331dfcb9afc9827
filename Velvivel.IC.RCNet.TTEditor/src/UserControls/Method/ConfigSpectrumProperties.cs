using System;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public sealed class ConfigSpectrumProperties : ConfigSignalPropertiesBase, IConfigSpectrumProperties
    {
        /// <summary>
        /// The setters in this class are private, so these axis and spectrum values can only change
        /// through the copy methods below.
        /// </summary>
        private UnitEnum m_xAxisUnit;
        private double m_xAxisMultiplier;
        private UnitEnum m_x2AxisUnit;
        private bool m_x2AxisUnitFieldSpecified;
        private double m_x2AxisMultiplier;
        private bool m_x2AxisMultiplierFieldSpecified;
        private SpectrumTypeEnum m_spectrumType;
        private bool m_spectrumTypeFieldSpecified;


        /// <summary>
        /// Specifies the X axis unit type. This is also the unit of the X values in the time table.
        /// </summary>
        public UnitEnum XAxisUnit
        {
            get
            {
                return m_xAxisUnit;
            }
            private set
            {
                if (m_xAxisUnit != value)
                {
                    m_xAxisUnit = value;
                    OnPropertyChanged("XAxisUnit");
                }
            }
        }

        /// <summary>
        /// Supplies a multiplier to be applied to the X axis units
        /// </summary>
        public double XAxisMultiplier
        {
            get
            {
                return m_xAxisMultiplier;
            }
            private set
            {
                if (m_xAxisMultiplier != value)
                {
                    m_xAxisMultiplier = value;
                    OnPropertyChanged("XAxisMultiplier");
                }
            }
        }

        /// <summary>
        /// Specifies the X "derived" axis unit type.
        /// </summary>
        public UnitEnum X2AxisUnit
        {
            get
            {
                return m_x2AxisUnit;
            }
            private set
            {
                if (m_x2AxisUnit != value)
                {
                    m_x2AxisUnit = value;
                    OnPropertyChanged("X2AxisUnit");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for X2AxisUnit.
        /// </summary>
        public bool X2AxisUnitSpecified
        {
            get
            {
                return m_x2AxisUnitFieldSpecified;
            }
            private set
            {
                if (m_x2AxisUnitFieldSpecified != value)
                {
                    m_x2AxisUnitFieldSpecified = value;
                    OnPropertyChanged("X2AxisUnitSpecified");
                }
            }
        }

        /// <summary>
        /// Supplies a multiplier to be applied to the X "derived" axis units.
        /// </summary>
        public double X2AxisMultiplier
        {
            get
            {
                return m_x2AxisMultiplier;
            }
            private set
            {
                if (m_x2AxisMultiplier != value)
                {
                    m_x2AxisMultiplier = value;
                    OnPropertyChanged("X2AxisMultiplier");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for X2AxisMultiplier.
        /// </summary>
        public bool X2AxisMultiplierSpecified
        {
            get
            {
                return m_x2AxisMultiplierFieldSpecified;
            }
            private set
            {
                if (m_x2AxisMultiplierFieldSpecified != value)
                {
                    m_x2AxisMultiplierFieldSpecified = value;
                    OnPropertyChanged("X2AxisMultiplierSpecified");
                }
            }
        }

        /// <summary>
        /// Indicates what type of PDA/ADC data is stored in the raw data file.
        /// </summary>
        public SpectrumTypeEnum SpectrumType
        {
            get
            {
                return m_spectrumType;
            }
            private set
            {
                if (m_spectrumType != value)
                {
                    m_spectrumType = value;
                    OnPropertyChanged("SpectrumType");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for SpectrumType.
        /// </summary>
        public bool SpectrumTypeSpecified
        {
            get
            {
                return m_spectrumTypeFieldSpecified;
            }
            private set
            {
                if (m_spectrumTypeFieldSpecified != value)
                {
                    m_spectrumTypeFieldSpecified = value;
                    OnPropertyChanged("SpectrumTypeSpecified");
                }
            }
        }



        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="root">Needed by the propertygrid for the list property units</param>
        public ConfigSpectrumProperties(ConfigBaseType root)
            : base(root)
        {
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CreateSerializerObject"/>
        /// </summary>
        protected override object CreateSerializerObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CopyFromSerializer"/>
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CopyToSerializer"/>
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyToSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }



        /// <summary>
        /// Implements the copy operation
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast requires the source to be a ConfigSpectrumProperties; a plain
            // ConfigSignalProperties source passes the base copy and then throws here.
            ConfigSpectrumProperties csp = (ConfigSpectrumProperties)src;
            // Multipliers are assigned before their units, and each X2 value is assigned before
            // its Specified flag, which is the reverse of the base class order.
            this.XAxisMultiplier = csp.XAxisMultiplier;
            this.XAxisUnit = csp.XAxisUnit;
            this.X2AxisMultiplier = csp.X2AxisMultiplier;
            this.X2AxisMultiplierSpecified = csp.X2AxisMultiplierSpecified;
            this.X2AxisUnit = csp.X2AxisUnit;
            this.X2AxisUnitSpecified = csp.X2AxisUnitSpecified;
            this.SpectrumType = csp.SpectrumType;
            this.SpectrumTypeSpecified = csp.SpectrumTypeSpecified;
        }

        /// <summary>
        /// The base class copies the shared signal fields first, including clearing the diagnostic
        /// flag, before the spectrum fields are added.
        /// </summary>
        protected override void OnCopyFromDeviceCapabilities(ISignalProperties source)
        {
            base.OnCopyFromDeviceCapabilities(source);
            // The source must also implement ISpectrumProperties; otherwise the cast throws after
            // the base fields have already been overwritten.
            ISpectrumProperties sp = (ISpectrumProperties)source;
            this.XAxisMultiplier = sp.XAxisMultiplier;
            this.XAxisUnit = sp.XAxisUnit;
            this.X2AxisMultiplier = sp.X2AxisMultiplier;
            this.X2AxisMultiplierSpecified = sp.X2AxisMultiplierSpecified;
            this.X2AxisUnit = sp.X2AxisUnit;
            this.X2AxisUnitSpecified = sp.X2AxisUnitSpecified;
            this.SpectrumType = sp.SpectrumType;
            this.SpectrumTypeSpecified = sp.SpectrumTypeSpecified;
        }
    }
}
