namespace Microsoft.CodeAnalysis
{
	/// <summary>
	/// Indicates that the code was auto-generated and is embedded.
	/// </summary>
	// ncrunch: no coverage start
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
	sealed class EmbeddedAttribute : System.Attribute
	{
		/// <summary>
		/// The compiler looks this type up by its full name, so the namespace and type name must
		/// stay exactly as they are.
		/// </summary>
		public EmbeddedAttribute()
		{
		}
	}
	// ncrunch: no coverage end
}
