/*
 * Holds one expected-trace entry as seven plain values, each behind a setter that raises
 * PropertyChanged only when the stored value differs. ConfigBaseType.OnUpdateConfigCapabilities
 * fills new instances with CopyFromDeviceCapabilities, and ListHelper.CopyFrom then brings the
 * live list in step through OnCopyFrom. The serializer hooks all throw, and ConfigBaseType's own
 * serializer output carries only diagnostic traces, never these entries.
 */
#region

using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Expected-trace entry copied from the device capability. It is never serialized on its own,
    /// because it is rebuilt from the capability on every update.
    /// </summary>
    public sealed class ConfigExpectedTracesProperties : ConfigPart, IConfigExpectedTracesProperties
    {
        #region fields

        private string m_tTEntryType;

        private string m_tTEntryProperty;

        private string m_methodPropertyHome;

        /// <summary>
        /// Until a value is assigned, this holds the enum's zero value, and YAxisUnit below does
        /// the same.
        /// </summary>
        private ExpectedTracesRampTypeEnum m_traceRampType;

        private string m_traceName;

        private UnitEnum m_yAxisUnit;

        /// <summary>
        /// Starts at 0.0, so an entry that was never filled has a zero multiplier.
        /// </summary>
        private double m_yAxisMultiplier;

        #endregion

        #region properties

        public string TTEntryType
        {
            get { return m_tTEntryType; }
            set
            {
                // String != compares text, not references, so assigning equal text, or null over
                // null, raises no event.
                if (m_tTEntryType != value)
                {
                    m_tTEntryType = value;
                    OnPropertyChanged("TTEntryType");
                }
            }
        }

        public string TTEntryProperty
        {
            get { return m_tTEntryProperty; }
            set
            {
                if (m_tTEntryProperty != value)
                {
                    m_tTEntryProperty = value;
                    OnPropertyChanged("TTEntryProperty");
                }
            }
        }

        public string MethodProperty_Home
        {
            get { return m_methodPropertyHome; }
            set
            {
                if (m_methodPropertyHome != value)
                {
                    m_methodPropertyHome = value;
                    OnPropertyChanged("MethodProperty_Home");
                }
            }
        }

        public ExpectedTracesRampTypeEnum TraceRampType
        {
            get { return m_traceRampType; }
            set
            {
                if (m_traceRampType != value)
                {
                    m_traceRampType = value;
                    OnPropertyChanged("TraceRampType");
                }
            }
        }

        public string TraceName
        {
            get { return m_traceName; }
            set
            {
                if (m_traceName != value)
                {
                    m_traceName = value;
                    OnPropertyChanged("TraceName");
                }
            }
        }

        public UnitEnum YAxisUnit
        {
            get { return m_yAxisUnit; }
            set
            {
                if (m_yAxisUnit != value)
                {
                    m_yAxisUnit = value;
                    OnPropertyChanged("YAxisUnit");
                }
            }
        }

        public double YAxisMultiplier
        {
            get { return m_yAxisMultiplier; }
            set
            {
                // Under double comparison NaN never equals NaN, so assigning NaN again still
                // raises PropertyChanged every time.
                if (m_yAxisMultiplier != value)
                {
                    m_yAxisMultiplier = value;
                    OnPropertyChanged("YAxisMultiplier");
                }
            }
        }

        #endregion

        /// <summary>
        /// Passes false as the first base argument and null as the default object, so the entry is
        /// not marked as infrastructure data and has no Default copy to reset from.
        /// </summary>
        public ConfigExpectedTracesProperties(ConfigBaseType root)
            : base(false, root, null)
        {
        }

        /// <summary>
        /// Serialization is unsupported. Any attempt to serialize this object throws, so it must
        /// stay out of the serializer path.
        /// </summary>
        protected override object CreateSerializerObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Deserialization throws as well, so a reader must rebuild these entries from the
        /// capability rather than from a file.
        /// </summary>
        protected override void OnCopyFromSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This copies the same seven fields as CopyFromDeviceCapabilities. When a field is added,
        /// both methods must be kept in step.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws InvalidCastException if src is any other business object type.
            ConfigExpectedTracesProperties t = (ConfigExpectedTracesProperties) src;

            // Each setter touches only its own field, so the order of these assignments does not
            // change the result. Only changed fields raise events.
            MethodProperty_Home = t.MethodProperty_Home;
            TraceName = t.TraceName;
            TraceRampType = t.TraceRampType;
            TTEntryProperty = t.TTEntryProperty;
            TTEntryType = t.TTEntryType;
            YAxisMultiplier = t.YAxisMultiplier;
            YAxisUnit = t.YAxisUnit;
        }

        /// <summary>
        /// Each setter raises PropertyChanged only for values that actually differ.
        /// </summary>
        public void CopyFromDeviceCapabilities(IExpectedTracesProperties source)
        {
            // A null source fails with NullReferenceException on this first read, before any field
            // is changed.
            MethodProperty_Home = source.MethodProperty_Home;
            TraceName = source.TraceName;
            TraceRampType = source.TraceRampType;
            TTEntryProperty = source.TTEntryProperty;
            TTEntryType = source.TTEntryType;
            YAxisMultiplier = source.YAxisMultiplier;
            YAxisUnit = source.YAxisUnit;
        }
    }
}
