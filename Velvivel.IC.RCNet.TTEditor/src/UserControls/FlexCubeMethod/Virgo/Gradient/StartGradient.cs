using System;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient
{
    /// <summary>
    /// Defines the time table entry to handle the Start time of the gradient.
    /// </summary>
    public sealed class StartGradient : TimeTableEntryBaseType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartGradient" /> class.
        /// </summary>
        public StartGradient()
            : base(null, DataType.Default)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="StartGradient"/> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="type">A <see cref="MethodPart.DataType"/> that states what type of method part to create.</param>
        public StartGradient(MethodBaseType root, MethodPart.DataType type)
            : base(root, type)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="StartGradient" /> class.
        /// </summary>
        /// <param name="root">The root method where the current method part belongs to. For non method parts this argument specifies the parent.</param>
        /// <param name="lower">Method part of lower data type.</param>
        /// <param name="upper">Method part of upper data type.</param>
        /// <param name="fullDefault">The predefined value at time of instance creation.</param>
        /// <param name="defaultData">The device instrument.</param>
        public StartGradient(MethodBaseType root,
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
            // The serializer carries only base data, so this entry needs no copy overrides of its
            // own.
            return new SerializerStartGradient();
        }

        #region ITTDataType Properties

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <returns>The parameter of the current entry.</returns>
        protected override string GetParameter()
        {
            // The displayed text comes entirely from the gradient helper, wrapped in the resource
            // format string.
            return String.Format(FlexCubeMethodResources.String_TTStartGradientWithParameters, TTGradientHelper.GetParameter(this));
        }
        #endregion

    }
}
