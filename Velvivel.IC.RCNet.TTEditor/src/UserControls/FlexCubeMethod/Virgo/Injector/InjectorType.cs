/*
 * Holds an injector's Index and StartPosition as a method part of a FlexCubeMethod, and moves them
 * to and from other instances and SerializerInjectorType. Each setter raises PropertyChanged with
 * the property's name only when the value changes. OnCopyFrom and OnCopyFromSerializer first let
 * the base class copy its data and then assign through those setters. OnCopyToSerializer writes
 * both values into the object made by CreateSerializerObject.
 */
using System;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector
{
    /// <summary>
    /// FlexCubeMethod.Virgo.Injector.InjectorType
    /// </summary>
    public class InjectorType : MethodPart, IInjectorType
    {
        /// <summary>
        /// Typed as TTInjectorStartPosition here, while the Injector time-table entry keeps its
        /// start position as an int.
        /// </summary>
        private TTInjectorStartPosition startPosition;
        private int index;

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
                // Equal values are ignored: assigning 3 to an Index that already holds 3 raises no
                // notification, so copies that change nothing stay silent.
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        /// <summary>
        /// StartPosition
        /// </summary>
        public TTInjectorStartPosition StartPosition
        {
            get
            {
                return this.startPosition;
            }
            set
            {
                // Same change check as Index: listeners hear of StartPosition only when the stored
                // value differs.
                if (this.startPosition != value)
                {
                    this.startPosition = value;
                    OnPropertyChanged("StartPosition");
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
        public InjectorType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            // Runs after the base constructor has stored root and type.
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
        public InjectorType(FlexCubeMethod root,
                                MethodPart lower,
                                MethodPart upper,
                                MethodPart fullDefault,
                                MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerInjectorType();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            // The base data is copied first; the cast below throws InvalidCastException when src
            // is not an InjectorType.
            base.OnCopyFrom(src);

            InjectorType obj = (InjectorType)src;
            // Assigned through the properties, so each value that differs raises its own
            // PropertyChanged, StartPosition before Index.
            this.StartPosition = obj.StartPosition;
            this.Index = obj.Index;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerInjectorType ser = (SerializerInjectorType)serObj;
            // Values are taken from the serializer object as stored. Unlike the Injector entry, no
            // ContainsInfrastructureData check or FromSerInt call is made.
            this.StartPosition = ser.StartPosition;
            this.Index = ser.Index;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerInjectorType ser = (SerializerInjectorType)serObj;
            // The cast above throws when serObj is not a SerializerInjectorType; both fields are
            // written as they are.
            ser.StartPosition = this.StartPosition;
            ser.Index = this.Index;
        }
    }
}
