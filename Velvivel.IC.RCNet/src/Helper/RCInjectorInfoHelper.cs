using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// The injector information a driver returns from GetInjectorInfo: its inject locations.
    /// </summary>
    public class RCInjectorInfoHelper : IRCInjectorInfo
    {
        public IRCInjectLocationType[] InjectLocation { get; set; }
    }

    /// <summary>
    /// One inject location: its names, whether it injects several samples at once, and its
    /// injectors.
    /// </summary>
    public class RCInjectLocationType : IRCInjectLocationType
    {
        public string Name { get; set; }

        public string LocationID { get; set; }

        public string AllInjectorsName { get; set; }

        public bool MultiInjectSupport { get; set; }

        public IRCInjectorDescription[] InjectorDescriptions { get; set; }
    }

    /// <summary>
    /// One injector: the ID the instrument addresses it by, the name shown to the user and its icon.
    /// </summary>
    public class RCInjectorDescription : IRCInjectorDescription
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public RCInjectorDescriptionIcon Icon { get; set; }
    }

    /// <summary>
    /// The icon of an injector; the drivers give every injector the default one.
    /// </summary>
    public class RCInjectorDescriptionIcon
    {
    }

    /// <summary>
    /// The sequence a driver's ControlIF keeps (its SequenceHelper property); nothing reads it yet.
    /// </summary>
    public class RCSequenceHelper
    {
    }
}
