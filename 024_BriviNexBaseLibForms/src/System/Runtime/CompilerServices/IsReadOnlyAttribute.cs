using System.Diagnostics.CodeAnalysis;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// The presence of this type signals to the C# compiler that read-only semantics should be used for a readonly reference,
	/// as well as to the runtime that it should also enforce read-only guarantees. For more information, see C# RFC for
	/// IsReadOnlyAttribute - https://github.com/dotnet/csharplang/blob/master/proposals/csharp-8.0/readonly-references.md.
	/// </summary>
	// ncrunch: no coverage start
	[ExcludeFromCodeCoverage]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
	internal sealed class IsReadOnlyAttribute : Attribute
	{
		/// <summary>
		/// This attribute is declared in the System.Runtime.CompilerServices namespace because the
		/// C# compiler looks it up by that full name when the target framework does not provide it.
		/// </summary>
		public IsReadOnlyAttribute()
		{
		}
	}
	// ncrunch: no coverage end
}
