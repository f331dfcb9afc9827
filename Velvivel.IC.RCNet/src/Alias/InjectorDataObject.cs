/*
 * Adds an injector position setting to BaseDataObject, stored as an int holding an
 * InjectorPositionEnum value. A static constructor registers the property by name so the base
 * class can read its DefaultValue and Limit attributes, both for defaults and for
 * ValidateValueFromGUI.
 */
using System.Reflection;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Xml.Serialization;
using System.Xml;

namespace Velvivel.IC.RCNet.Alias
{
    [System.ComponentModel.Description("Injector")]
    [XmlRoot("InjectorDataObject")]
    [XmlType("InjectorDataObject")]
    public class InjectorDataObject : BaseDataObject
    {
        /// <summary>
        /// The default is MaintainCurrent (2), and the limit is Inject..MaintainCurrent (0..2). So the default
        /// value passes ValidateValueFromGUI's range check.
        /// </summary>
        private const int InjectorPositionDefault = (int)InjectorPositionEnum.MaintainCurrent;
        /// <summary>
        /// The bounds come from the enum's first and last values, Inject (0) and MaintainCurrent
        /// (2).
        /// </summary>
        private const int InjectorPositionMax = (int)InjectorPositionEnum.MaintainCurrent;
        private const int InjectorPositionMin = (int)InjectorPositionEnum.Inject;

        static InjectorDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new System.Collections.Generic.Dictionary<string, PropertyInfo>();
            }

            // This must run before GetDefault or ValidateValueFromGUI looks up "InjectorPosition";
            // any use of this type triggers it first.
            foreach (var item in typeof(InjectorDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(item.Name, item);
            }
        }

        public InjectorDataObject()
        {
            InjectorPosition = InjectorPositionDefault;
        }
        

        #region Properties

        /// <summary>
        /// Validation with TypeValue.Integer accepts 0, 1 or 2; for example, 3 fails with "Valid
        /// range is 0 to 2".
        /// </summary>
        [Name("Attribute_Name_Method_Injector_Position")]
        [System.ComponentModel.Description("Position")]
        [DefaultValue(InjectorPositionDefault)]
        [Limit(InjectorPositionMin, InjectorPositionMax)]
        [Formatting(1)]
        public int InjectorPosition { get; set; }

        #endregion

        /// <summary>
        /// GetDefault&lt;int&gt; reads 2 from the attribute, and Active and PartOfTimeProgram stay
        /// false.
        /// </summary>
        public static InjectorDataObject GetDefaultModule()
        {
            return new InjectorDataObject
            {
                InjectorPosition = GetDefault<int>("InjectorPosition")
            };
        }

        /// <summary>
        /// Copies only the position, leaving the base flags as they are.
        /// </summary>
        public void CopyFrom(InjectorDataObject dataObject)
        {
            InjectorPosition = dataObject.InjectorPosition;
        }
    }
}
