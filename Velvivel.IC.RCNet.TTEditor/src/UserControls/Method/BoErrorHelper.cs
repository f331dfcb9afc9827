/*
 * Builds BOValidationError objects for plausibility checks. The enum variant first looks up the
 * report resources for the offending value, then goes through the generic factory.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public static class BoErrorHelper
    {
        public static BOValidationError CreateInvalidEnumPlausibilityError(string spName, string propPath, IBusinessObject errObj, IReportResourceSupport rootObj, Enum value)
        {
            string resName, resText;
            bool noLimits;
            // Only resName and resText feed the message: resText is the first format argument and
            // resName the second. noLimits is discarded, and no numeric values are attached.
            rootObj.GetReportPropertyAttributes(propPath, value, string.Empty, out resName, out resText, out noLimits);
            return CreatePlausibilityError(spName, null, string.Format(MethodBaseResources.Error_Invalid_Enum_Value, resText, resName), errObj, rootObj);
        }

        public static BOValidationError CreatePlausibilityError(string spName, double[] values, string errText, IBusinessObject errObj, IReportResourceSupport rootObj)
        {
            return new BOValidationError(spName, spName, values, errText, errObj, rootObj);
        }
    }
}
