using System;
using Agilent.RapidControl.Types;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class DeviceCapabilityBaseType : DeviceCapabilitiesPart, IDeviceCapability, IAsyncResultCapabilitySupport
    {
        private string m_moduleType = string.Empty;

        private readonly XMLResourcesType m_xmlResources;

        private readonly BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties> m_chromTraces = new BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties>();
        private readonly BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties> m_auxTraces = new BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties>();
        private readonly BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties> m_monitorTraces = new BindingListWithReadOnlyInterface<SignalProperties, ISignalProperties>();

        private readonly BindingListWithReadOnlyInterface<ExpectedTracesProperties, IExpectedTracesProperties> m_expectedTraces = new BindingListWithReadOnlyInterface<ExpectedTracesProperties, IExpectedTracesProperties>();

        protected abstract DeviceCapabilityBaseType CreateDeviceCapability(CapabilitiesBaseType root);

        private string m_moduleShortName = string.Empty;

        private int m_maxTimeTableEntries = 0;

        public string ModuleType
        {
            get { return m_moduleType; }
            private set
            {
                if (m_moduleType != value)
                {
                    m_moduleType = value;
                    OnPropertyChanged("ModuleType");
                }
            }
        }

        public XMLResourcesType XMLResources
        {
            get { return m_xmlResources; }
        }
        IXMLResources IDeviceCapability.XMLResources
        {
            get { return m_xmlResources; }
        }

        public BindingList<SignalProperties> ChromTraces
        {
            get { return m_chromTraces.InnerList; }
        }
        IReadOnlyBindingList<ISignalProperties> IDeviceCapability.ChromTraces
        {
            get { return m_chromTraces; }
        }

        public BindingList<SignalProperties> AuxTraces
        {
            get { return m_auxTraces.InnerList; }
        }
        IReadOnlyBindingList<ISignalProperties> IDeviceCapability.AuxTraces
        {
            get { return m_auxTraces; }
        }

        public BindingList<SignalProperties> MonitorTraces
        {
            get { return m_monitorTraces.InnerList; }
        }
        IReadOnlyBindingList<ISignalProperties> IDeviceCapability.MonitorTraces
        {
            get { return m_monitorTraces; }
        }

        public BindingList<ExpectedTracesProperties> ExpectedTraces
        {
            get { return m_expectedTraces.InnerList; }
        }
        IReadOnlyBindingList<IExpectedTracesProperties> IDeviceCapability.ExpectedTraces
        {
            get { return m_expectedTraces; }
        }

        public string ModuleShortName
        {
            get { return m_moduleShortName; }
            private set
            {
                if (m_moduleShortName != value)
                {
                    m_moduleShortName = value;
                    OnPropertyChanged("ModuleShortName");
                }
            }
        }
        public int MaxTimeTableEntries
        {
            get { return m_maxTimeTableEntries; }
            private set
            {
                if (m_maxTimeTableEntries != value)
                {
                    m_maxTimeTableEntries = value;
                    OnPropertyChanged("MaxTimeTableEntries");
                }
            }
        }

        IReadOnlyBindingList<IAsyncResultCapabilityInfo> IAsyncResultCapabilitySupport.AsyncTraces
        {
            get { return m_asyncTraces; }
        }
        private BindingListWithReadOnlyInterface<AsyncResultCapabilityInfo, IAsyncResultCapabilityInfo> m_asyncTraces = new BindingListWithReadOnlyInterface<AsyncResultCapabilityInfo, IAsyncResultCapabilityInfo>();
        public BindingList<AsyncResultCapabilityInfo> AsyncTraces
        {
            get { return m_asyncTraces.InnerList; }
        }

        protected DeviceCapabilityBaseType(CapabilitiesBaseType root)
            : base(root)
        {
            m_xmlResources = new XMLResourcesType(root);
            RegisterNestedObject(m_xmlResources);

            RegisterNestedObjectList(m_chromTraces);
            RegisterNestedObjectList(m_auxTraces);
            RegisterNestedObjectList(m_monitorTraces);
            RegisterNestedObjectList(m_expectedTraces);
            RegisterNestedObjectList(m_asyncTraces);
        }

        public UnitParameter GetUnitParams(object obj, string propertyName)
        {
            return Root.GetUnitParams(obj, propertyName, m_moduleType);
        }

        internal DeviceCapabilityBaseType CreateDeepClone()
        {
            DeviceCapabilityBaseType tmp = CreateDeviceCapability(this.Root);
            tmp.CopyFrom(this);
            return tmp;
        }
        IDeviceCapability IDeviceCapability.CreateDeepClone()
        {
            return CreateDeepClone();
        }

        private SignalProperties CreateSigProp(Type type, int index)
        {
            return new SignalProperties(Root);
        }
        private ExpectedTracesProperties CreateExpTrace(Type type, int index)
        {
            return new ExpectedTracesProperties(Root);
        }
        private AsyncResultCapabilityInfo CreateAsyncTrace(Type type, int index)
        {
            return new AsyncResultCapabilityInfo(Root);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerDeviceCapabilityBaseType src = (SerializerDeviceCapabilityBaseType)serObj;

            ModuleType = src.ModuleType;
            XMLResources.FromSerializer(src.XMLResources);

            ListHelper.CopyFromSerializer<SignalProperties>(m_chromTraces.InnerList, src.ChromTraces, CreateSigProp);
            ListHelper.CopyFromSerializer<SignalProperties>(m_auxTraces.InnerList, src.AuxTraces, CreateSigProp);
            ListHelper.CopyFromSerializer<ExpectedTracesProperties>(m_expectedTraces.InnerList, src.ExpectedTraces, CreateExpTrace);
            ListHelper.CopyFromSerializer<SignalProperties>(m_monitorTraces.InnerList, src.MonitorTraces, CreateSigProp);
            ModuleShortName = src.ModuleShortName;
            MaxTimeTableEntries = BusinessObject.FromSerInt(src.MaxTimeTableEntries);

        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            DeviceCapabilityBaseType srcCap = (DeviceCapabilityBaseType)src;

            ModuleType = srcCap.ModuleType;
            XMLResources.CopyFrom(srcCap.XMLResources);

            ListHelper.CopyFrom<SignalProperties>(m_chromTraces.InnerList, srcCap.ChromTraces, CreateSigProp);
            ListHelper.CopyFrom<SignalProperties>(m_auxTraces.InnerList, srcCap.AuxTraces, CreateSigProp);
            ListHelper.CopyFrom<ExpectedTracesProperties>(m_expectedTraces.InnerList, srcCap.ExpectedTraces, CreateExpTrace);
            ListHelper.CopyFrom<SignalProperties>(m_monitorTraces.InnerList, srcCap.MonitorTraces, CreateSigProp);
            ListHelper.CopyFrom<AsyncResultCapabilityInfo>(m_asyncTraces.InnerList, srcCap.AsyncTraces, CreateAsyncTrace);
            ModuleShortName = srcCap.ModuleShortName;
            MaxTimeTableEntries = srcCap.MaxTimeTableEntries;
        }
    }

    #region Serializer objects
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SerializerDeviceUnitsTypeModuleUnits : SerializerUnitDictionaryType
    {
    }
    #endregion

    #region DeviceUnitsType
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerDeviceUnitsType
    {

        private SerializerUnitDictionaryType defaultUnitsField;

        private System.Collections.Generic.List<SerializerDeviceUnitsTypeModuleUnits> moduleUnitsField;

        public SerializerUnitDictionaryType DefaultUnits
        {
            get
            {
                return this.defaultUnitsField;
            }
            set
            {
                this.defaultUnitsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ModuleUnits")]
        public System.Collections.Generic.List<SerializerDeviceUnitsTypeModuleUnits> ModuleUnits
        {
            get
            {
                return this.moduleUnitsField;
            }
            set
            {
                this.moduleUnitsField = value;
            }
        }
    }

    public sealed class DeviceUnitsType : DeviceCapabilitiesPart, IDeviceUnits
    {

        private readonly UnitDictionaryType m_defaultUnits;
        private readonly BindingListWithReadOnlyInterface<UnitDictionaryType, IUnitDictionary> m_moduleUnits = new BindingListWithReadOnlyInterface<UnitDictionaryType, IUnitDictionary>();

        private static readonly object m_copyUnitDefLock = new object();

        public UnitDictionaryType DefaultUnits
        {
            get { return m_defaultUnits; }
        }
        IUnitDictionary IDeviceUnits.DefaultUnits
        {
            get { return m_defaultUnits; }
        }

        public BindingList<UnitDictionaryType> ModuleUnits
        {
            get { return m_moduleUnits.InnerList; }
        }
        IReadOnlyBindingList<IUnitDictionary> IDeviceUnits.ModuleUnits
        {
            get { return m_moduleUnits; }
        }



        public DeviceUnitsType(CapabilitiesBaseType root)
            : base(root)
        {
            m_defaultUnits = new UnitDictionaryType(root);
            RegisterNestedObject(m_defaultUnits);
            RegisterNestedObjectList(m_moduleUnits);
        }

        internal void InitFromSerializer(object serObj)
        {
            this.FromSerializer(serObj);
        }

        internal void InitFromBO(DeviceUnitsType src)
        {
            this.CopyFrom(src);
        }


        private UnitDictionaryType CreateDict(Type type, int index)
        {
            return new UnitDictionaryType(Root);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerDeviceUnitsType src = (SerializerDeviceUnitsType)serObj;

            if (src.DefaultUnits != null) DefaultUnits.FromSerializer(src.DefaultUnits);
            ListHelper.CopyFromSerializer<UnitDictionaryType>(m_moduleUnits.InnerList, src.ModuleUnits, CreateDict);
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            DeviceUnitsType srcUnits = (DeviceUnitsType)src;

            DefaultUnits.CopyFrom(srcUnits.DefaultUnits);
            ListHelper.CopyFrom<UnitDictionaryType>(m_moduleUnits.InnerList, srcUnits.ModuleUnits, CreateDict);
        }


        public UnitParameter GetUnitParams(object obj, string propertyName, string moduleType, UnitEnum targetUnit)
        {
            foreach (UnitDictionaryType unitDef in ModuleUnits)
            {
                if (unitDef.ModuleType.Equals(moduleType, StringComparison.InvariantCulture))
                {
                    UnitParameter tmpuParam = unitDef.GetUnitParams(obj, propertyName, targetUnit);
                    if (tmpuParam != null)
                    {
                        return tmpuParam;
                    }
                    return this.DefaultUnits.GetUnitParams(obj, propertyName, targetUnit);
                }
            }
            return this.DefaultUnits.GetUnitParams(obj, propertyName, targetUnit);
        }

        internal static UnitDefinitionType FindUnitDefinition(DeviceUnitsType units, Type type, string property, string moduleType)
        {
            UnitDefinitionType searchItem = null;

            foreach (UnitDictionaryType tmpDict in units.ModuleUnits)
            {
                if (tmpDict.ModuleType.Equals(moduleType, StringComparison.InvariantCulture))
                {
                    foreach (UnitDefinitionType tmpItem in tmpDict.UnitDefinition)
                    {
                        if ((tmpItem.PropertyName.Equals(property)) && (tmpItem.Type.Equals(type.FullName)))
                        {
                            searchItem = tmpItem;
                            break;
                        }
                    }
                }
            }

            if (searchItem == null)
            {
                foreach (UnitDefinitionType tmpItem in units.DefaultUnits.UnitDefinition)
                {
                    if (tmpItem.PropertyName.Equals(property) && (tmpItem.Type.Equals(type.FullName)))
                    {
                        searchItem = tmpItem;
                        break;
                    }
                }
            }

            return searchItem;
        }

        public static void CopyUnitDefinitionValues(DeviceUnitsType sourceUnits, Type sourceType, string sourceProperty, string sourceModuleType,
            DeviceUnitsType targetUnits, Type targetType, string targetProperty, string targetModuleType)
        {
            lock (m_copyUnitDefLock)
            {
                UnitDefinitionType sourceDef = FindUnitDefinition(sourceUnits, sourceType, sourceProperty, sourceModuleType);
                UnitDefinitionType targetDef = FindUnitDefinition(targetUnits, targetType, targetProperty, targetModuleType);

                if (targetDef != null && sourceDef != null)
                {
                    targetDef.BaseUnit.CopyFrom(sourceDef.BaseUnit);
                    targetDef.ConversionUnits.Clear();
                    foreach (UnitDescriptionType unitDesc in sourceDef.ConversionUnits)
                    {
                        UnitDescriptionType target = new UnitDescriptionType(targetDef.Root);
                        target.CopyFrom(unitDesc);
                        targetDef.ConversionUnits.Add(target);
                    }
                }
            }

        }

    }
    #endregion

    #region DiagTraceProperty
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerDiagTraceProperty
    {

        private int rawdataChannelField;

        private string traceNameField;

        private double yAxisMultiplierField;

        private double sampleIntervalField;

        public int RawdataChannel
        {
            get
            {
                return this.rawdataChannelField;
            }
            set
            {
                this.rawdataChannelField = value;
            }
        }

        public string TraceName
        {
            get
            {
                return this.traceNameField;
            }
            set
            {
                this.traceNameField = value;
            }
        }

        public double YAxisMultiplier
        {
            get
            {
                return this.yAxisMultiplierField;
            }
            set
            {
                this.yAxisMultiplierField = value;
            }
        }

        public double SampleInterval
        {
            get
            {
                return this.sampleIntervalField;
            }
            set
            {
                this.sampleIntervalField = value;
            }
        }
    }

    public sealed class DiagTraceProperty : ConfigPart, IConfigDiagTraceProperty
    {
        private int m_rawdataChannel;
        private string m_traceName;
        private double m_yAxisMultiplier;
        private double m_sampleInterval;

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public int RawdataChannel
        {
            get { return m_rawdataChannel; }
            set
            {
                if (value != m_rawdataChannel)
                {
                    m_rawdataChannel= value;
                    OnPropertyChanged("RawdataChannel");
                }

            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string TraceName
        {
            get { return m_traceName; }
            set
            {
                if (value != m_traceName)
                {
                    m_traceName = value;
                    OnPropertyChanged("TraceName");
                }

            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public double YAxisMultiplier
        {
            get { return m_yAxisMultiplier; }
            set
            {
                if (value != m_yAxisMultiplier)
                {
                    m_yAxisMultiplier = value;
                    OnPropertyChanged("YAxisMultiplier");
                }

            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public double SampleInterval
        {
            get { return m_sampleInterval; }
            set
            {
                if (value != m_sampleInterval)
                {
                    m_sampleInterval = value;
                    OnPropertyChanged("SampleInterval");
                }

            }
        }

        public DiagTraceProperty(bool isInfrastructure, ConfigBaseType root, ConfigPart defaultData)
            : base(isInfrastructure, root, defaultData)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new SerializerDiagTraceProperty();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            DiagTraceProperty source = (DiagTraceProperty)src;
            this.RawdataChannel = source.RawdataChannel;
            this.TraceName = source.TraceName;
            this.YAxisMultiplier = source.YAxisMultiplier;
            this.SampleInterval = source.SampleInterval;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerDiagTraceProperty src = (SerializerDiagTraceProperty)serObj;

            this.RawdataChannel = FromSerInt(src.RawdataChannel);
            this.TraceName = FromSerString(src.TraceName);
            this.YAxisMultiplier = FromSerDouble(src.YAxisMultiplier);
            this.SampleInterval = FromSerDouble(src.SampleInterval);

        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerDiagTraceProperty dest = (SerializerDiagTraceProperty)serObj;

            dest.RawdataChannel = this.RawdataChannel;
            dest.TraceName = ToSerString(this.TraceName);
            dest.YAxisMultiplier = this.YAxisMultiplier;
            dest.SampleInterval = this.SampleInterval;
        }
    }
    #endregion

    #region ExpectedTraceHandler
    public class ExpectedTraceHandler
    {
        public IMethod Method { get; set; }

        public void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime, out double[] dData)
        {
            if (IncludeExpectedTrace(expectedTrace))
            {
                OnCalculateExpectedTrace(expectedTrace, maxTime, out dTime,  out dData);
                if (dTime == null || dData == null || dTime.Length != dData.Length)
                {
                    dTime = new double[1] { 0 };
                    dData = new double[1] { 0 };
                }
            }
            else
            {
                dTime = new double[1] {0};
                dData = new double[1] {0};
            }
        }

        protected virtual bool IncludeTTEntryInExpectedTrace(IConfigExpectedTracesProperties expectedTrace, ITimetableEntry tte)
        {
            return true;
        }

        protected virtual bool IncludeExpectedTrace(IConfigExpectedTracesProperties expectedTrace)
        {
            return true;
        }

        protected virtual void OnCalculateExpectedTrace(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime, out double[] dData)
        {
            
            List<TimeTableEntryBaseType> tteList = new List<TimeTableEntryBaseType>();
            tteList.AddRange(Method.Timetable.TimetableEntries.Cast<TimeTableEntryBaseType>());
            tteList.Sort();
            
            List<TimeValuePair> timeValueList = new List<TimeValuePair>();

            bool addExpVal = true;
            double tmpVal;
            if (GetExpectedValue(Method, expectedTrace.MethodProperty_Home, out tmpVal))
            {
                timeValueList.Add(new TimeValuePair(0, tmpVal));
            }
            else
            {
                addExpVal = false;
            }

            foreach (TimeTableEntryBaseType tte in tteList)
            {
                double value;
                if (tte.GetType().FullName == expectedTrace.TTEntryType && IncludeTTEntryInExpectedTrace(expectedTrace, tte) && GetExpectedValue(tte, expectedTrace.TTEntryProperty, out value))
                {
                    if (!addExpVal)
                    {
                        if (timeValueList.Count == 0)
                        {
                            timeValueList.Add(new TimeValuePair(0, 0));
                        }
                        addExpVal = true;
                    }

                    if (expectedTrace.TraceRampType == ExpectedTracesRampTypeEnum.RampUp)
                    {
                        timeValueList.Add(new TimeValuePair(tte.Time, value));
                    }
                    else
                    {
                        if (timeValueList.Count > 0)
                        {
                            timeValueList.Add(new TimeValuePair(tte.Time, timeValueList[timeValueList.Count - 1].Value));
                        }
                        timeValueList.Add(new TimeValuePair(tte.Time, value));
                    }

                }

            }
            if (timeValueList.Count > 0)
            {
                if (tteList.Count > 0)
                {
                    if (tteList[tteList.Count - 1].Time >= maxTime)
                    {
                        timeValueList.Add(new TimeValuePair(tteList[tteList.Count - 1].Time, timeValueList[timeValueList.Count - 1].Value));
                        if (tteList[tteList.Count - 1].Time >= 5)
                        {
                            timeValueList.Add(new TimeValuePair(tteList[tteList.Count - 1].Time + 1, timeValueList[timeValueList.Count - 1].Value));
                        }
                        else
                        {
                            timeValueList.Add(new TimeValuePair(5, timeValueList[timeValueList.Count - 1].Value));
                        }
                    }
                    else
                    {

                        timeValueList.Add(new TimeValuePair(maxTime, timeValueList[timeValueList.Count - 1].Value));
                    }
                }
                else
                {
                    if (maxTime.CompareTo(0) == 0)
                    {
                        timeValueList.Add(new TimeValuePair(5, timeValueList[timeValueList.Count - 1].Value));
                    }
                    else
                    {
                        timeValueList.Add(new TimeValuePair(maxTime, timeValueList[timeValueList.Count - 1].Value));
                    }
                }
                dTime = new double[timeValueList.Count];
                dData = new double[timeValueList.Count];

                for(int n=0 ; n<timeValueList.Count ; n++)
                {
                    dTime[n] = timeValueList[n].Time * 60.0;
                    dData[n] = timeValueList[n].Value;
                }
            }
            else
            {
                dTime = new double[1] { 0 };
                dData = new double[1] { 0 };
            }

        }

        internal class TimeValuePair : IComparer<TimeValuePair>
        {
            public double Time { get; private set; }
            public double Value { get; private set; }

            public TimeValuePair(double time, double value)
            {
                this.Time = time;
                this.Value = value;
            }

            public int Compare(TimeValuePair x, TimeValuePair y)
            {
                return (int)(y.Time - x.Time);
            }
        }


        private static bool GetExpectedValue(object obj, string propertyName, out double value)
        {
            bool returnVal = true;
 
            string[] tmpStrArr = propertyName.Split(new char[] { '.' });
            value = 0.0;
            object tmpObj = obj;
            for (int n = 0; n < tmpStrArr.Length - 1; n++)
            {
                if (tmpStrArr[n].EndsWith("]"))
                {
                    string propName = tmpStrArr[n].Substring(0, tmpStrArr[n].IndexOf('['));
                    int arrayPos = Convert.ToInt32(tmpStrArr[n].Split(new char[]{'[' , ']'})[1]);
                    System.Reflection.PropertyInfo prop = tmpObj.GetType().GetProperty(propName);
                    if (prop == null) throw new RCDriverException(String.Format("Property {1} not found for type {0}", obj.GetType(), propertyName));
                    tmpObj = prop.GetValue(tmpObj, null);
                    IList objList = tmpObj as IList;
                    if (!(tmpObj is IList))
                    {
                        throw new RCDriverException(String.Format("Property {1} not found for type {0}", obj.GetType(), propertyName));
                    }
                    tmpObj = objList[arrayPos];
                }
                else
                {
                    System.Reflection.PropertyInfo prop = tmpObj.GetType().GetProperty(tmpStrArr[n]);
                    if (prop == null) throw new RCDriverException(String.Format("Property {1} not found for type {0}", obj.GetType(), propertyName));
                    tmpObj = prop.GetValue(tmpObj, null);
                }
            }
            if (tmpStrArr.Length > 0)
            {
                Type type = tmpObj.GetType();
                System.Reflection.PropertyInfo prop = type.GetProperty(tmpStrArr[tmpStrArr.Length - 1] + "Specified");
                if (prop != null)
                {
                    returnVal = (bool)prop.GetValue(tmpObj, null);
                }
                if (returnVal)
                {
                    type = tmpObj.GetType();
                    prop = type.GetProperty(tmpStrArr[tmpStrArr.Length - 1]);
                    if (prop == null) throw new RCDriverException(String.Format("Property {1} not found for type {0}", obj.GetType(), propertyName));
                    tmpObj = prop.GetValue(tmpObj, null);
                    value = Convert.ToDouble(tmpObj);
                }
                return returnVal;
            }
            throw new RCDriverException(String.Format("Property {1} not found for type {0}", obj.GetType(), propertyName));
        }

    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerExpectedTracesProperties
    {

        private string tTEntryTypeField;

        private string tTEntryPropertyField;

        private string methodProperty_HomeField;

        private SerializerExpectedTracesPropertiesTraceRampType traceRampTypeField;

        private string traceNameField;

        private UnitEnum yAxisUnitField;

        private double yAxisMultiplierField;

        public string TTEntryType
        {
            get
            {
                return this.tTEntryTypeField;
            }
            set
            {
                this.tTEntryTypeField = value;
            }
        }

        public string TTEntryProperty
        {
            get
            {
                return this.tTEntryPropertyField;
            }
            set
            {
                this.tTEntryPropertyField = value;
            }
        }

        public string MethodProperty_Home
        {
            get
            {
                return this.methodProperty_HomeField;
            }
            set
            {
                this.methodProperty_HomeField = value;
            }
        }

        public SerializerExpectedTracesPropertiesTraceRampType TraceRampType
        {
            get
            {
                return this.traceRampTypeField;
            }
            set
            {
                this.traceRampTypeField = value;
            }
        }

        public string TraceName
        {
            get
            {
                return this.traceNameField;
            }
            set
            {
                this.traceNameField = value;
            }
        }

        public UnitEnum YAxisUnit
        {
            get
            {
                return this.yAxisUnitField;
            }
            set
            {
                this.yAxisUnitField = value;
            }
        }

        public double YAxisMultiplier
        {
            get
            {
                return this.yAxisMultiplierField;
            }
            set
            {
                this.yAxisMultiplierField = value;
            }
        }
    }
    #endregion
}
