/*
 * Lists the accepted resource interface identifiers; GetCompatibleResourceInterfaceId compares a
 * lowercased identifier against exactly these five values.
 */
namespace Velvivel.IC.RCNet.ResourceProvider
{
    class Constants
    {
        public const string RESOURCE_INTERFACE_ID_METHOD = "method";
        public const string RESOURCE_INTERFACE_ID_CONFIG = "config";
        public const string RESOURCE_INTERFACE_ID_STATUS = "status" ;
        public const string RESOURCE_INTERFACE_ID_PRETREATMENT = "pretreatment";
        public const string RESOURCE_INTERACE_ID_CONTROLING = "controling";
    }
}
