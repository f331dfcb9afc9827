// Stand-in for the host's RapidControl API (Agilent.RapidControl.ResourceInterfaces): the resources (properties and
// actions) a driver exposes to the host, and their results.
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ResourceInterfaces
{
    public enum EResourceResult
    {
        eOK,
        eUnknownID,
        eAccessDenied,
        eInvalidType,
        eInvalidValue,
        eInvalidArgument,
        eUnavailable
    }

    public interface IRCResourceResult
    {
        EResourceResult ResourceResult { get; }
        string ResultString { get; }
    }

    public interface IRCResources
    {
        IRCResourceResult CheckResource(string id);

        bool CheckResources(string[] ids, out IRCResourceResult[] results);

        IRCResourceResult ExecuteResourceAction(string id, IRCKeyValueCollection inParameters, out IRCKeyValueCollection outParameters);

        bool GetResourceProperties(string[] ids, out IRCKeyValue[] values, out IRCResourceResult[] results);

        IRCResourceResult GetResourceProperty(string id, out IRCKeyValue value);

        bool SetResourceProperties(IRCKeyValue[] values, bool rollbackOnUnavailableProperties, out IRCResourceResult[] results);

        IRCResourceResult SetResourceProperty(IRCKeyValue value);
    }

    public interface IRCResourceDescriptions
    {
        IRCKeyIdentification GetResourceDescription(string id);

        IRCKeyIdentification[] GetResourceDescriptions(string strCategory);

        IRCKeyIdentification[] GetResourceDescriptions(string[] ids);
    }

    public interface IRCResourcesChangedEvent
    {
        event ObjectChangedEventHandler Changed;
    }

    public interface IRCResourcesProvider
    {
        void GetResourceInterface(string identifier, out IRCResources resources);
    }
}
