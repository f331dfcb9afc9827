using System;
using System.Linq;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector
{
    /// <summary>
    /// Defines the timetable entry to handle the amperometric detector made in charge measurement mode.
    /// </summary>
    public sealed class MeasureCharge : TimeTableEntryBaseType, ITTAmperometricDetector
    {
        /// <summary>
        /// The only value of its own; it is written to SerializerMeasureCharge as Index.
        /// </summary>
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureCharge" /> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="type">A <see cref="MethodPart.DataType"/> that states what type of method part to create.</param>
        public MeasureCharge(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureCharge" /> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="lower">Method part of lower data type.</param>
        /// <param name="upper">Method part of upper data type.</param>
        /// <param name="fullDefault">The predefined value at time of instance creation.</param>
        /// <param name="defaultData">The device instrument.</param>
        public MeasureCharge(MethodBaseType root,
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
            // Each call returns a new, empty serializer object.
            return new SerializerMeasureCharge();
        }

        /// <summary>
        /// Copies from source.
        /// </summary>
        /// <param name="src">The object to copy data from.</param>
        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast throws unless the source is a MeasureCharge.
            MeasureCharge obj = (MeasureCharge)src;

            this.Index = obj.Index;
        }

        /// <summary>
        /// Copies from the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            SerializerMeasureCharge ser = (SerializerMeasureCharge)serObj;

            // With infrastructure data the index goes through FromSerInt; otherwise it is copied
            // unchanged.
            this.Index = (ContainsInfrastructureData) ? 
                DriverBaseBO.BusinessObject.FromSerInt(ser.Index) : ser.Index;
        }

        /// <summary>
        /// Copies to the serializer.
        /// </summary>
        /// <param name="serObj">The serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            // The base is written first; the cast throws for any other serializer type.
            base.OnCopyToSerializer(serObj);

            ((SerializerMeasureCharge)serObj).Index = this.Index;
        }


        #region ITTDataType Properties

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <returns>The parameter of the current entry.</returns>
        protected override string GetParameter()
        {
            // The parameter text comes from the VADetector helper, not from the conductivity
            // detector helper.
            return String.Format(FlexCubeMethodResources.String_TTMeasureChargeWithParameters, TTVADetectorHelper.GetParameter(this));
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
                // Setting the same index again raises no notification.
                if (this.index != value)
                {
                    this.index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        #endregion
    }
}
