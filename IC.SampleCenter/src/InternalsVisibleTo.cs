// Lets the tests reach the PFC classes, which are internal to the sample center.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Velvivel.IC.Tests")]
