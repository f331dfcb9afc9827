using System.Runtime.CompilerServices;

// The old method (010) writes its report and log through this part's EmpowerXml and Debug; the
// tests reach the internal report and validation calls.
[assembly: InternalsVisibleTo("Velvivel.IC.MethodOld")]
[assembly: InternalsVisibleTo("Velvivel.IC.Tests")]
