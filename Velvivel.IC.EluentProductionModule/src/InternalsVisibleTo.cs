// Lets the tests drive the level sensor worker, which is internal to the module.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Velvivel.IC.Tests")]
