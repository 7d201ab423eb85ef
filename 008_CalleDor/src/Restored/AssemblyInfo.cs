// The test host example and the tests reach the advisor's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CalleDorHost")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CalleDor.5Limit")]
