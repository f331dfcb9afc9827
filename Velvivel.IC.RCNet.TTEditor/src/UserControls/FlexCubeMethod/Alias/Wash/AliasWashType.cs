using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash
{
    /// <summary>
    /// Interface for the BO storing the method part of the syringe alias wash 
    /// timetable entry
    /// </summary>
    public interface IAliasWashType : ISerializeMethodPart
    {
    }

    /// <summary>
    /// BO storing the method part of the syringe alias wash timetable entry
    /// </summary>
    public class AliasWashType : MethodPart, IAliasWashType
    {
        #region constructor / destructor

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.AliasWashType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasWashType(MethodBaseType root, DataType type)
            : base(root, type)
        {
            // Both constructors call SetupUnits, even though this part has no settings of its own.
            SetupUnits();
        }

        /// <see cref="Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.AliasWashType"/>
        /// <typeparam name="FlexCubeMethod">Parent</typeparam>
        public AliasWashType(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault,
            MethodPart defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            SetupUnits();
        }

        #endregion // constructor / destructor

        #region public methods

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.CreateSerializerObject" />
        protected override object CreateSerializerObject()
        {
            // An empty serializer, since this method part has no fields to save.
            return new SerializerAliasWashType();
        }

        #endregion // public methods

        #region protected methods

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFrom" />
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast only checks the type of the source: any source that is not an AliasWashType
            // throws here, and nothing is copied.
            _ = (AliasWashType)src;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyFromSerializer" />
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            // The object passed in is cast to SerializerAliasWashType, the type created by
            // CreateSerializerObject.
            _ = (SerializerAliasWashType)serObj;
        }

        /// <see cref= "Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart.OnCopyToSerializer" />
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            // Same cast as in OnCopyFromSerializer. It expects the object created by
            // CreateSerializerObject.
            _ = (SerializerAliasWashType)serObj;
        }

        #endregion // protected methods
    }
    /// <summary>
    /// Serializer for the SyringeAliasWash BO
    /// </summary>
    [System.Serializable]
    public class SerializerAliasWashType
    {
    }
}
