// The host example and the tests reach the advisor's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CalleDorLimitHost")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
