using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Jalbeno.Tests")]
