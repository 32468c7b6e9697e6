// The global usings that the BriviNex.AlleRoComponents sources assume.

global using System.Drawing;

namespace System.Runtime.CompilerServices
{
	internal sealed partial class RefSafetyRulesAttribute
	{
		/// <summary>The ref safety rules version that the compiler passes.</summary>
		public int Version { get; }
	}
}
