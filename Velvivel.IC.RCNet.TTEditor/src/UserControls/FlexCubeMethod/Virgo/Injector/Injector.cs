using System;
using System.Linq;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector
{
    /// <summary>
    /// Defines the time table entry to handle the Injector start/stop.
    /// </summary>
    public sealed class Injector : TimeTableEntryBaseType, ITTInjectorStartPosition
    {
        /// <summary>
        /// The start position is held here as a plain int, while InjectorType keeps it as
        /// TTInjectorStartPosition.
        /// </summary>
        private int startPosition;
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="Injector"/> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="type">A <see cref="MethodPart.DataType"/> that states what type of method part to create.</param>
        public Injector(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Injector"/> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="lower">Method part of lower data type.</param>
        /// <param name="upper">Method part of upper data type.</param>
        /// <param name="fullDefault">The predefined value at time of instance creation.</param>
        /// <param name="defaultData">The device instrument.</param>
        public Injector(MethodBaseType root,
                        TimeTableEntryBaseType lower,
                        TimeTableEntryBaseType upper,
                        TimeTableEntryBaseType fullDefault,
                        TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }
        /// <summary>
        /// Created an instance of the serializer object.
        /// </summary>
        /// <returns>Serializer object.</returns>
        protected override object CreateSerializerObject()
        {
            return new SerializerInjector();
        }
        /// <summary>
        /// Copies from source.
        /// </summary>
        /// <param name="src">The object to copy data from.</param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast throws if the source is not an Injector, so copying only works between
            // entries of this type.
            Injector obj = (Injector)src;
            this.StartPosition = obj.StartPosition;
            this.Index = obj.Index;
        }
        /// <summary>
        /// Copies from the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerInjector ser = (SerializerInjector)serObj;

            // With infrastructure data, both integers go through FromSerInt; without it they are
            // copied unchanged.
            if (ContainsInfrastructureData)
            {
                this.StartPosition = DriverBaseBO.BusinessObject.FromSerInt(ser.StartPosition);
                this.Index = DriverBaseBO.BusinessObject.FromSerInt(ser.Index);
            }
            else
            {
                this.StartPosition = ser.StartPosition;
                this.Index = ser.Index;
            }
        }
        /// <summary>
        /// Copies to the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // Base data is written before the injector values; the object must be a
            // SerializerInjector.
            base.OnCopyToSerializer(serObj);
            SerializerInjector ser = (SerializerInjector)serObj;

            ser.StartPosition = this.StartPosition;
            ser.Index = this.Index;
        }


        #region ITTDataType Properties

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <returns>The parameter of the current entry.</returns>
        protected override string GetParameter()
        {
            // Only the helper text goes into the format string; the index is not passed in
            // separately as it is for MsmStep.
            return String.Format(FlexCubeMethodResources.String_TTInjectorWithParameters, TTInjectorHelper.GetParameter(this));
        }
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
                // PropertyChanged fires only on a real change, so setting the same index again is
                // silent.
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
        public int StartPosition
        {
            get
            {
                return this.startPosition;
            }
            set
            {
                // Same guard for the start position: equal values raise no notification.
                if (this.startPosition != value)
                {
                    this.startPosition = value;
                    OnPropertyChanged("StartPosition");
                }
            }
        }
        #endregion

    }
}
