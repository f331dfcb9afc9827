using System.Reflection;

// The module descriptions of the drivers report this company as the vendor (Virgo, Flamingo, Alias, Lumen, EluentPM
// ConfigIF: ModuleDescription.Vendor).
[assembly: AssemblyCompany("Velvivel")]
