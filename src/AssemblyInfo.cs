using System.Runtime.CompilerServices;

[assembly: System.Drawing.BitmapSuffixInSameAssembly]
[assembly: InternalsVisibleTo( "Infragistics.Win.UltraWinTabbedMdi.Tests" )]
