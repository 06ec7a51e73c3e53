[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Jalbeno.Tests")]
