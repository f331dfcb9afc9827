using System;
using System.Globalization;
using System.Resources;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method {

#region Resource Mapper

    /// <summary>
    /// The ResourceMapper serves as a layer to retrieve localized strings
    /// from a resource manager and from further registered resource mappers.
    /// </summary>
    public class ResourceMapper
    {
#region constants

        /// <summary>
        /// Resource keys are built as prefix plus the last dot-separated segment of a type name,
        /// e.g. "Velvivel.X.PauseFunction" looks up "TT_PauseFunction".
        /// </summary>
        private const string PROPERTY_PREFIX = "Property_";
        private const string ENUM_PREFIX = "Enum_";
        private const string TIMETABLEFUNCTION_PREFIX = "TT_";
        private const string PRETREATMENTINSTRUCTION_PREFIX = "PT_";
        private const string PROGRAMINSTRUCTION_PREFIX = "PI_";

#endregion constants

        /// <summary>
        /// Searched first; the chained mappers are searched only when this manager has no entry for
        /// the key.
        /// </summary>
        private readonly ResourceManager m_resourceManager;
        /// <summary>
        /// Mappers are searched in the order they were added and the first non-null hit wins, so an
        /// earlier mapper shadows later ones for the same key.
        /// </summary>
        private readonly List<ResourceMapper> m_resourceMappers = new List<ResourceMapper>();

        /// <summary>
        /// Creates an instance of ResourceMapper.
        /// </summary>
        /// <param name="resourceManager">The ResourceManager to be used for retrieving resources.</param>
        public ResourceMapper(ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }
        /// <summary>
        /// Null is accepted here and skipped during lookup; adding a mapper that, directly or
        /// through others, contains this one makes a failing lookup recurse until the stack
        /// overflows.
        /// </summary>
        public void AddResourceMapper(ResourceMapper resourceMapper)
        {
            m_resourceMappers.Add(resourceMapper);
        }

        /// <summary>
        /// The row index is not used here; overrides may use it. The name is null when no mapper
        /// knows the property.
        /// </summary>
        public virtual void GetPropertyStrings(string propertyName, object propertyValue, int rowIndex, string formatString, out string localizedName, out string localizedValue)
        {
            localizedValue = null;
            localizedName = GetPropertyName(propertyName);

            // Enum is tested before bool and before formatting, so enums are always localized and
            // never pass through the format string.
            var enumValue = propertyValue as Enum;
            if (enumValue != null)
                localizedValue = GetEnumValue(enumValue);
            else if (propertyValue is bool)
                localizedValue = (bool)propertyValue ? SharedResources.Boolean_True : SharedResources.Boolean_False;
            else if (propertyValue != null)
            {
                // The format string is inserted into a composite format, so "F2" with 3.14159
                // gives "3.14"; a format string holding braces makes String.Format throw
                // FormatException.
                if (!String.IsNullOrEmpty(formatString))
                    localizedValue = String.Format("{0:" + formatString + "}", propertyValue);
                else
                    localizedValue = propertyValue.ToString();
            }
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for timetable functions
        /// </summary>
        public virtual string GetTimetableFunction(string FunctionType)
        {
            // The chained lookup returns null rather than throwing, so a miss is reported only
            // once here after all mappers were tried.
            var result = GetTimetableFunction2(FunctionType);
            if (result == null)
            {
              // The message names only the plain "TT_" key, even when the lookup actually used a
              // DOSINO or Alias key.
              string[] FunctionSplit = FunctionType.Split('.');
              string resString = TIMETABLEFUNCTION_PREFIX + FunctionSplit[FunctionSplit.Length - 1];
              throw new ArgumentException("No resource string available for " + resString);
            }
            return result;
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for timetable functions
        /// </summary>
        private string GetTimetableFunction2(string FunctionType)
        {
            // Needs at least two dot-separated segments; shorter names throw
            // IndexOutOfRangeException.
            var FunctionSplit = FunctionType.Split('.');
            var resPrefix = TIMETABLEFUNCTION_PREFIX;
            var prefixPostFix = string.Empty;
            // DOSINO is compared case-insensitively but kept in its original case in the key, e.g.
            // "...Dosino.Fill" looks up "TT_Dosino_Fill".
            if (FunctionSplit[FunctionSplit.Length - 2].ToUpper() == "DOSINO")
            {
                    prefixPostFix = resPrefix + FunctionSplit[FunctionSplit.Length - 2] + "_" + FunctionSplit[FunctionSplit.Length - 1];
            }
            else
            {
                // Checks the fixed seventh segment, not a position counted from the end, so this
                // depends on the namespace depth of the type name; "...Alias...X" gives
                // "TT_Alias_X".
                if (FunctionSplit.Length > 6 && FunctionSplit[6] == "Alias")
                {
                    prefixPostFix = resPrefix + FunctionSplit[6] + "_" + FunctionSplit[FunctionSplit.Length - 1];
                }
                else
                {
                    prefixPostFix = resPrefix + FunctionSplit[FunctionSplit.Length - 1];
                }
            }
            var result = m_resourceManager.GetString(prefixPostFix);
            if (result != null)
                return result;

            // Each chained mapper recomputes the key from the full type name, so a mapper with its
            // own override of the key rules is not used here.
            foreach (var resourceMapper in m_resourceMappers)
            {
                // A null entry leaves result null from the failed lookup above, so the loop goes
                // on to the next mapper.
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetTimetableFunction2(FunctionType);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for pre-treatment instructions
        /// </summary>
        public virtual string GetPretreatmentInstruction(string InstructionType)
        {
            var result = GetPretreatmentInstruction2(InstructionType);
            if (result == null)
            {
              string[] FunctionSplit = InstructionType.Split('.');
              string resString = PRETREATMENTINSTRUCTION_PREFIX + FunctionSplit[FunctionSplit.Length - 1];
              throw new ArgumentException("No resource string available for " + resString);
            }
            return result;
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for pre-treatment instructions
        /// </summary>
        private string GetPretreatmentInstruction2(string InstructionType)
        {
            // An input without dots is used whole, e.g. "Rinse" looks up "PT_Rinse".
            var FunctionSplit = InstructionType.Split('.');
            var resPrefix = PRETREATMENTINSTRUCTION_PREFIX;
            var prefixPostFix = resPrefix + FunctionSplit[FunctionSplit.Length - 1];
            var result = m_resourceManager.GetString(prefixPostFix);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetPretreatmentInstruction2(InstructionType);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for program instructions
        /// </summary>
        public virtual string GetProgramInstruction(string InstructionType)
        {
            var result = GetProgramInstruction2(InstructionType);
            if (result == null)
            {
              string[] FunctionSplit = InstructionType.Split('.');
              string resString = PROGRAMINSTRUCTION_PREFIX + FunctionSplit[FunctionSplit.Length - 1];
              throw new ArgumentException("No resource string available for " + resString);
            }
            return result;
        }

        /// <summary>
        /// Offers the possibility to retrieve the resource strings for program instructions
        /// </summary>
        private string GetProgramInstruction2(string InstructionType)
        {
            // Same rule as pretreatment instructions with the "PI_" prefix, e.g. "A.B.Inject"
            // looks up "PI_Inject".
            var FunctionSplit = InstructionType.Split('.');
            var resPrefix = PROGRAMINSTRUCTION_PREFIX;
            var prefixPostFix = resPrefix + FunctionSplit[FunctionSplit.Length - 1];
            var result = m_resourceManager.GetString(prefixPostFix);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetProgramInstruction2(InstructionType);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Maps the name of a device capabilities property.
        /// </summary>
        /// <param name="PropertyName">The name of the property.</param>
        /// <returns>A localized string as read from the resource manager or null if mapping fails.</returns>
        public virtual string GetPropertyName(string PropertyName)
        {
            // Unlike the timetable and instruction lookups, a miss returns null instead of
            // throwing.
            return GetPropertyName2(PropertyName);
        }

        /// <summary>
        /// Maps the name of a device capabilities property.
        /// </summary>
        /// <param name="PropertyName">The name of the property.</param>
        /// <returns>A localized string as read from the resource manager or null if mapping fails.</returns>
        private string GetPropertyName2(string PropertyName)
        {
            // A null property name gives the key "Property_", since concatenation treats null as
            // empty.
            var result = m_resourceManager.GetString(PROPERTY_PREFIX + PropertyName);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetPropertyName2(PropertyName);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Retrieves localized string resources of enum values. The resource id is composed of
        /// an "Enum_" prefix, the name of the enumeration followed by an underscore,
        /// and then the name of the value. Example: "Enum_UnitEnum_mg".
        /// </summary>
        /// <param name="value">The enum whose localized ToString method is to be retrieved from the resources.</param>
        /// <returns>The enumeration name localized using the resource file provided by the constructor.</returns>
        public string GetEnumValue(Enum value)
        {
            return GetEnumValue2(value);
        }

        /// <summary>
        /// Retrieves localized string resources of enum values. The resource id is composed of
        /// an "Enum_" prefix, the name of the enumeration followed by an underscore,
        /// and then the name of the value. Example: "Enum_UnitEnum_mg".
        /// </summary>
        /// <param name="value">The enum whose localized ToString method is to be retrieved from the resources.</param>
        /// <returns>The enumeration name localized using the resource file provided by the constructor.</returns>
        private string GetEnumValue2(Enum value)
        {
            // The enum's simple type name is used; for a nested enum the '+' part stays in the
            // key, e.g. "Outer+UnitEnum".
            var FunctionSplit = value.GetType().ToString().Split('.');
            var resPrefix = ENUM_PREFIX;
            // The value is formatted by its name, so UnitEnum.mg gives "Enum_UnitEnum_mg"; an
            // undefined or flags value gives a number or comma list and is not found. A miss
            // returns null.
            var prefixPostFix = resPrefix + FunctionSplit[FunctionSplit.Length - 1] + "_" + value;
            var result = m_resourceManager.GetString(prefixPostFix);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetEnumValue2(value);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Retrieves a generic string resource.
        /// </summary>
        /// <param name="strResourceID">The name of the string.</param>
        /// <returns>The string as read from the resource file provided by the constructor.</returns>
        /// <exception cref="ArgumentException">The ArgumentException is thrown, if no resource string is available.</exception>
        public string GetString(string strResourceID)
        {
            var result = GetString2(strResourceID);
            if (result == null)
                throw new ArgumentException("No resource string available for " + strResourceID);
            return result;
        }

        /// <summary>
        /// Retrieves a generic string resource.
        /// </summary>
        /// <param name="strResourceID">The name of the string.</param>
        /// <returns>The string as read from the resource file provided by the constructor, or null if none is available.</returns>
        private string GetString2(string strResourceID)
        {
            // Looked up in the manager's current culture setting; the default-string variant below
            // forces the invariant culture.
            var result = m_resourceManager.GetString(strResourceID);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetString2(strResourceID);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Provides access to the resource file where elements are
        /// stored invariant culture.
        /// </summary>
        /// <param name="resourceId">The name of the string.</param>
        /// <returns>The string as read from the resource file provided by the constructor.</returns>
        /// <exception cref="ArgumentException">The ArgumentException is thrown, if no resource string is available.</exception>
        public string GetDefaultString(string resourceId)
        {
            var result = GetDefaultString2(resourceId);
            if (result == null)
                throw new ArgumentException("No resource string available for " + resourceId);
            return result;
        }

        /// <summary>
        /// Provides access to the resource file where elements are
        /// stored invariant culture.
        /// </summary>
        /// <param name="resourceId">The name of the string.</param>
        /// <returns>The string as read from the resource file provided by the constructor, or null if none is available.</returns>
        private string GetDefaultString2(string resourceId)
        {
            // Reads the neutral resource values whatever the UI culture, e.g. for stored or
            // comparable texts instead of displayed ones.
            var result = m_resourceManager.GetString(resourceId, CultureInfo.InvariantCulture);
            if (result != null)
                return result;

            foreach (var resourceMapper in m_resourceMappers)
            {
                if (resourceMapper != null)
                {
                    result = resourceMapper.GetDefaultString2(resourceId);
                }
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Gets the localized representation of boolean valuess.
        /// </summary>
        /// <param name="value">The boolean value.</param>
        public string GetBooleanValue(bool value)
        {
            // Uses the fixed shared resources, not this mapper's manager or chain.
            return value ? SharedResources.Boolean_True : SharedResources.Boolean_False;
        }
    }
#endregion Resource Mapper
}
