/*
 * Holds one remote box's settings as bindable properties and can write them as typed fields into
 * an Empower XML element. Each setter stores a new value and raises a property-changed
 * notification only when it differs from the current one. The factory methods fill instances
 * through these setters, and ToEmpowerXml reads the stored values to append one field per setting.
 */
using System;
using System.Globalization;
using System.Xml;
using log4net;

namespace Velvivel.IC.Method.InstrumentConfiguration
{
    public class RemoteBoxConfig : PropertyBindingBase
    {
        private string mType;
        private string mSerial;
        private int mInstrumentID;
        private int mDeviceID;
        private int mIndex;
        private string mDescription;

        /// <summary>
        /// Assigns through the setters, so each value differing from its field's default raises a
        /// change notification during construction.
        /// </summary>
        public static RemoteBoxConfig CreateNew(string type, string serial, int instrumentID, int deviceID, int index, string description)
        {
            return new RemoteBoxConfig { Type = type, Serial = serial, InstrumentID = instrumentID, DeviceID = deviceID, Index = index, Description = description };
        }

        /// <summary>
        /// Builds a placeholder entry: Type is "None", Description is empty and Serial stays null.
        /// The ints are set to 0, which equals their defaults, so those setters raise nothing.
        /// </summary>
        public static RemoteBoxConfig CreateNew()
        {
            return new RemoteBoxConfig { Type = "None", InstrumentID = 0, DeviceID = 0, Index = 0, Description = string.Empty };
        }

        public string Type
        {
            get
            {
                return mType;
            }
            set
            {
                // String inequality compares by value, so an equal string does not notify, while
                // null and empty count as different.
                if (value != mType)
                {
                    mType = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        public string Serial
        {
            get
            {
                return mSerial;
            }
            set
            {
                if (value != mSerial)
                {
                    mSerial = value;
                    RaisePropertyChanged("Serial");
                }
            }
        }

        public int InstrumentID
        {
            get
            {
                return mInstrumentID;
            }
            set
            {
                if (value != mInstrumentID)
                {
                    mInstrumentID = value;
                    RaisePropertyChanged("InstrumentID");
                }
            }
        }

        public int DeviceID
        {
            get
            {
                return mDeviceID;
            }
            set
            {
                if (value != mDeviceID)
                {
                    mDeviceID = value;
                    RaisePropertyChanged("DeviceID");
                }
            }
        }

        public int Index
        {
            get
            {
                return mIndex;
            }
            set
            {
                if (value != mIndex)
                {
                    mIndex = value;
                    RaisePropertyChanged("Index");
                }
            }
        }

        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                if (value != mDescription)
                {
                    mDescription = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Appends the settings under parent, formatting the numbers with the current culture. If
        /// parent has no owner document, nothing is appended, but the start and end log calls still
        /// run.
        /// </summary>
        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            XmlDocument doc = parent.OwnerDocument;
            if (doc != null)
            {
                // Reads the backing fields directly, so a null Serial or Description is passed on
                // as null.
                EmpowerXml.AppendFieldNameType(parent, "Type", this.mType, ReportValueType.String, "");
                EmpowerXml.AppendFieldNameType(parent, "Serial", this.mSerial, ReportValueType.String, "");
                EmpowerXml.AppendFieldNameType(parent, "DeviceID", this.DeviceID.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, "");
                EmpowerXml.AppendFieldNameType(parent, "Index", this.Index.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, "");
                EmpowerXml.AppendFieldNameType(parent, "Description", this.mDescription, ReportValueType.String, "");
            }
            Debug.GetInstance().Log(1, "end");
        }
    }
}
