// Lets the test project (tests/) reach the part's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Velvivel.IC.Tests")]
