// Stand-in for the host's RapidControl API (Agilent.RapidControl.KeyValueIdentificationInterfaces): descriptions of
// identified values (name, unit, limits, formatting, possible values, access) that a driver offers to the host.
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public enum eKeyIdentificationAccessModeTypes
    {
        get_,
        _set_,
        get_set,
        call
    }

    public interface IRCKeyValueEx : IRCKeyValue
    {
    }

    public interface IRCKeyIdentification
    {
        string ID { get; }
        string Name { get; }
    }

    public interface IRCKeyIdentificationUnit
    {
        string Unit { get; }
    }

    public interface IRCKeyIdentificationAccessMode
    {
        eKeyIdentificationAccessModeTypes AccessMode { get; }
    }

    public interface IRCKeyIdentificationCollection : IRCKeyIdentification
    {
        IRCKeyIdentification[] Entries { get; }
    }

    public interface IRCKeyIdentificationBool : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationInt : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationDouble : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationString : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationLimit
    {
    }

    public interface IRCKeyIdentificationLimitInt : IRCKeyIdentificationLimit
    {
        int MinValue { get; }
        int MaxValue { get; }
    }

    public interface IRCKeyIdentificationLimitDouble : IRCKeyIdentificationLimit
    {
        double MinValue { get; }
        double MaxValue { get; }
    }

    public interface IRCKeyIdentificationFormattingInt
    {
        int Increment { get; }
    }

    public interface IRCKeyIdentificationFormattingDouble
    {
        int DecimalPlaces { get; }
        double Increment { get; }
    }

    public interface IRCKeyIdentificationPossibleValues
    {
    }

    public interface IRCKeyIdentificationPossibleValuesInt : IRCKeyIdentificationPossibleValues
    {
        int[] PossibleValues { get; }
    }

    public interface IRCKeyIdentificationPossibleValuesDouble : IRCKeyIdentificationPossibleValues
    {
        double[] PossibleValues { get; }
    }

    public interface IRCKeyIdentificationPossibleValuesString : IRCKeyIdentificationPossibleValues
    {
        IRCKeyIdentificationPossibleValuesNamedString[] PossibleValues { get; }
    }

    public interface IRCKeyIdentificationPossibleValuesNamedString
    {
        string Value { get; }
        string DisplayValue { get; }
    }

    public interface IRCKeyIdentificationDefault
    {
        IRCKeyValue CreateDefaultValue();
    }

    public interface IRCKeyIdentificationSubItem
    {
        bool Optional { get; }
        bool Unique { get; }
    }

    public interface IRCKeyIdentificationExecutable
    {
        IRCKeyIdentificationCollection InParameters { get; }
        IRCKeyIdentificationCollection OutParameters { get; }
    }
}
