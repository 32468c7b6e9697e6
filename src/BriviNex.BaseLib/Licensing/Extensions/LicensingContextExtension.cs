using System;

using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing.Extensions
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Extension methods for <see cref="LicensingContext"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class LicensingContextExtension
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a new context by adding a new context type to the context type list.
	/// </summary>
	///
	/// <param name="licensingContext"> Context in which the license is requested. </param>
	/// <param name="contextType"> The new context type. </param>
	///
	/// <returns> The new context. </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.NotNull]
	public static LicensingContext AddContextType(
		[JetBrains.Annotations.NotNull] this LicensingContext licensingContext,
		[JetBrains.Annotations.NotNull] Type contextType)
	{
		Always.RequiresNotNull(licensingContext, nameof(licensingContext));
		Always.RequiresNotNull(contextType, nameof(contextType));

		// Builds a new context and leaves the original unchanged, keeping the same caller name.
		// The type is added through Insert on the functional list.
		return new LicensingContext(licensingContext.ContextTypes.Insert(contextType), licensingContext.CallerName);
	} // AddContextType
} // class LicensingContextExtension

} // namespace BriviNex.BaseLib.Licensing.Extensions
