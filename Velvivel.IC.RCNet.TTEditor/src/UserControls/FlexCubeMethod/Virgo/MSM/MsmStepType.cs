/*
 * Holds an MSM step's index, regeneration time and execution condition as a sealed method part of
 * a FlexCubeMethod. Each setter stores a new value and raises PropertyChanged with its name only
 * on change. Copying from another instance or from SerializerMsmStepType goes through those
 * setters after the base class has copied its share. Reading from the serializer passes every
 * value through a FromSer helper, while writing to it copies the raw values.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM
{
    /// <summary>
    /// FlexCubeMethod.Virgo.MSM.MsmStepType
    /// </summary>
    public sealed class MsmStepType : MethodPart, IMsmStepType
    {
        private int index;
        private double regenerationTime;
        private bool executionCondition;

        /// <summary>
        /// Index
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        /// <summary>
        /// RegenerationTime
        /// </summary>
        public double RegenerationTime
        {
            get
            {
                return this.regenerationTime;
            }
            set
            {
                // Uses double inequality. Assigning 2.5 over 2.5 raises nothing, and 2.5 to 3.0
                // raises RegenerationTime. Because NaN never equals itself, assigning NaN over NaN
                // raises the notification every time.
                if (this.regenerationTime != value)
                {
                    this.regenerationTime = value;
                    OnPropertyChanged("RegenerationTime");
                }
            }
        }
        /// <summary>
        /// ExecutionCondition
        /// </summary>
        public bool ExecutionCondition
        {
            get
            {
                return this.executionCondition;
            }
            set
            {
                // A bool can only flip, so each assignment that differs toggles the value and
                // raises ExecutionCondition.
                if (this.executionCondition != value)
                {
                    this.executionCondition = value;
                    OnPropertyChanged("ExecutionCondition");
                }
            }
        }
        /// <summary>
        /// Root method
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public FlexCubeMethod Root
        {
            // The cast throws InvalidCastException when the base root is not a FlexCubeMethod.
            get { return (FlexCubeMethod)base.Root; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="type"></param>
        public MsmStepType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            // Runs after MethodPart's constructor, so the base state exists when units are set up.
            SetupUnits();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="fullDefault"></param>
        /// <param name="defaultData"></param>
        public MsmStepType(FlexCubeMethod root,
                                MethodPart lower,
                                MethodPart upper,
                                MethodPart fullDefault,
                                MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            // The same setup follows the five-argument base constructor, so both ways of building
            // an instance end in the same state.
            SetupUnits();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerMsmStepType();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            // The base data is copied first; the cast below throws InvalidCastException when src
            // is not an MsmStepType.
            base.OnCopyFrom(src);

            MsmStepType s = (MsmStepType)src;
            // Copied through the setters, so a listener sees one notification per property that
            // actually differs, in the order Index, RegenerationTime, ExecutionCondition.
            this.Index = s.Index;
            this.RegenerationTime = s.RegenerationTime;
            this.ExecutionCondition = s.ExecutionCondition;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMsmStepType ser = (SerializerMsmStepType)serObj;
            // Unlike the MsmStep entry, which converts only when ContainsInfrastructureData is
            // set, every value here always goes through FromSerInt, FromSerDouble or FromSerBool
            // before reaching its setter.
            this.Index = DriverBaseBO.BusinessObject.FromSerInt(ser.Index);
            this.RegenerationTime = DriverBaseBO.BusinessObject.FromSerDouble(ser.RegenerationTime);
            this.ExecutionCondition = DriverBaseBO.BusinessObject.FromSerBool(ser.ExecutionCondition);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerMsmStepType ser = (SerializerMsmStepType)serObj;
            // Raw field values are written without any FromSer conversion; the cast above throws
            // when serObj is not a SerializerMsmStepType.
            ser.Index = this.Index;
            ser.RegenerationTime = this.RegenerationTime;
            ser.ExecutionCondition = this.ExecutionCondition;
        }
    }
}
