/*
 * A method part with no values of its own. Both constructors pass their arguments to MethodPart
 * and then call SetupUnits, and Root exposes the parent as a FlexCubeMethod. Serialization uses
 * the empty SerializerStartGradientType, and no copy method is overridden, so only the base
 * class's data is carried.
 */
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient
{
    /// <summary>
    /// FlexCubeMethod.Virgo.Gradient.StartGradientType
    /// </summary>
    public class StartGradientType : MethodPart
    {
        /// <summary>
        /// Root method
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public FlexCubeMethod Root
        {
            // The cast throws InvalidCastException when the base root is not a FlexCubeMethod; a
            // null base root returns null.
            get { return (FlexCubeMethod)base.Root; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="type"></param>
        public StartGradientType(FlexCubeMethod root, DataType type)
            : base(root, type)
        {
            // SetupUnits runs only after the MethodPart constructor has finished with root and
            // type.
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
        public StartGradientType(FlexCubeMethod root,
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
            // SerializerStartGradientType declares no members.
            return new SerializerStartGradientType();
        }
    }
}
