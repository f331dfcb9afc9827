// Stand-in for the host's RapidControl API (Agilent.RapidControl.SampleExtensionInterfaces): per-sample extension
// values (for example a dilution factor) that the drivers' configuration offers, the host passes to the drivers and has them validate.
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.SampleExtensionInterfaces
{
    public interface IRCSampleExtensionValidationResult
    {
    }

    public interface IRCControlIFSampleExtension
    {
        void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues);
    }

    public interface IRCConfigIFSampleExtension
    {
        IRCKeyIdentification[] GetSampleExtensions();
    }

    public interface IRCProcessIFSampleExtension
    {
        IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] sampleExtensionValues, out IRCSampleExtensionValidationResult[] validationResults);
    }
}
