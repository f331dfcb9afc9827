/*
 * Turns an object's public properties into report XML. A ReportType root takes its name and ID
 * from the object's runtime type, one ParameterType is made per property, and SerializableHelper
 * writes the result, which is returned as is.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.DataHelpers;
using System.Reflection;
using Velvivel.IC.RCNet.Attributes;
using System.Globalization;

namespace Velvivel.IC.RCNet.Helper
{
    public static class ReportingHelper
    {
        public static string CreateReportingXml<T>(string moduleType, string moduleDisplayName, T objectToReport) where T : class
        {
            ReportType reportNode = new ReportType
            {
                ModuleDisplayName = moduleDisplayName,
                ModuleType = moduleType,
                Name = objectToReport.GetType().Name,
                ID = objectToReport.GetType().Name,
            };

            CreateSection<T>(reportNode, objectToReport);

            string xml;
            SerializableHelper.GetXml(reportNode, out xml);

            return xml;
        }
        
        /// <summary>
        /// Properties come from typeof(T) and include only those declared on T itself, not
        /// inherited ones; an optional UnitAttribute supplies the unit, and without one the unit is
        /// empty.
        /// </summary>
        private static void CreateSection<T>(ReportType parentSection, T objectToReport)
        {
            string prefix = parentSection.ID;

            PropertyInfo[] props = VelvivelDriverExtensions.GetPublicInstProperties(typeof(T));
            List<ParameterType> currentParams = new List<ParameterType>(props.Length);
            foreach (PropertyInfo pi in props)
            {
                var testUnit = pi.GetCustomAttributes(typeof(UnitAttribute), true);

                // Each ID joins the section ID and the property name, e.g. section Pump and
                // property Flow give Pump_Flow. Values use the invariant culture, so 1.5 is
                // written as 1.5 in any locale, and a null property value becomes an empty string.
                ParameterType parameter = new ParameterType
                {
                    Unit = testUnit.Length > 0 ? ((UnitAttribute)testUnit[0]).Unit : string.Empty,
                    Name = pi.Name,
                    ID = prefix + "_" + pi.Name,
                    Value = Convert.ToString(pi.GetValue(objectToReport, null), CultureInfo.InvariantCulture)
                };

                currentParams.Add(parameter);
            }
            parentSection.Parameter = currentParams.ToArray();
        }
    }
}
