// The tests (assembly "Tests") call the plug-in's internal jobs behind the licence check.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
