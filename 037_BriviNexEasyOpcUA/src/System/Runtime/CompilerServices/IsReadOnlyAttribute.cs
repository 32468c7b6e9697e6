/*
 * Declares an internal, sealed attribute with no members named IsReadOnlyAttribute in
 * System.Runtime.CompilerServices. It is allowed on the same ten target kinds as
 * EmbeddedAttribute.
 */
namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// This applies the Microsoft.CodeAnalysis.EmbeddedAttribute declared above, and the type is
	/// also excluded from code coverage.
	/// </summary>
	[global::Microsoft.CodeAnalysis.Embedded]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[global::System.AttributeUsage(
		global::System.AttributeTargets.Class |
		global::System.AttributeTargets.Struct |
		global::System.AttributeTargets.Enum |
		global::System.AttributeTargets.Constructor |
		global::System.AttributeTargets.Method |
		global::System.AttributeTargets.Property |
		global::System.AttributeTargets.Field |
		global::System.AttributeTargets.Event |
		global::System.AttributeTargets.Interface |
		global::System.AttributeTargets.Delegate)]
	internal sealed class IsReadOnlyAttribute : global::System.Attribute
	{
	}
}
