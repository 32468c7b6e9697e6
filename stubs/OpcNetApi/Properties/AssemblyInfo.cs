// Stand-in for the OPC Classic .NET API (not the real library): assembly attributes. The product keeps its copy of
// the API internal, so the stand-in is internal too and opens itself to the product assembly (and its tests).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BriviNex.EasyOpcClassic")]
[assembly: InternalsVisibleTo("BriviNex.EasyOpcClassic.Tests")]
[assembly: InternalsVisibleTo("OpcWizardServer")]
