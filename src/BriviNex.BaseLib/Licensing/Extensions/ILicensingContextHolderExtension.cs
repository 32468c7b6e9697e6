using System;
using System.Linq;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing.Extensions
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Extension methods for <see cref="ILicensingContextHolder"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class ILicensingContextHolderExtension
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Queries if a context type with given short name is on the list of licensing context types
	/// stored in this object.
	/// </summary>
	/// 
	/// <param name="licensingContextHolder">
	/// The instance of licensing context holder.
	/// </param>
	/// <param name="typeName">
	/// Short name of the desired context type.
	/// </param>
	/// 
	/// <returns>
	/// True if this object is in context of type with given name, false if not.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(ArgumentNullException))]
	public static bool IsInContextOfType([JetBrains.Annotations.NotNull] this ILicensingContextHolder licensingContextHolder, [JetBrains.Annotations.NotNull] string typeName)
	{
		Always.RequiresNotNull(licensingContextHolder, nameof(licensingContextHolder));
		Always.RequiresNotNull(typeName, nameof(typeName));

		// Matches on the short type name only, so types with the same name in different namespaces
		// are all matched.
		return licensingContextHolder.Context.ContextTypes.Any((Type type) => type.Name == typeName);
	} // IsInContextOfType

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Queries if a desired context type is on the list of licensing context types stored in this
	/// object.
	/// </summary>
	/// 
	/// <param name="licensingContextHolder">
	/// The instance of licensing context holder.
	/// </param>
	/// <param name="type">
	/// The desired context type.
	/// </param>
	/// 
	/// <returns>
	/// True if this object is in context of a type, false if not.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(ArgumentNullException))]
	public static bool IsInContextOfType([JetBrains.Annotations.NotNull] this ILicensingContextHolder licensingContextHolder, [JetBrains.Annotations.NotNull] Type type)
	{
		Always.RequiresNotNull(licensingContextHolder, nameof(licensingContextHolder));
		Always.RequiresNotNull(type, nameof(type));

		// Matches by Type identity, unlike the name-based overload.
		return licensingContextHolder.Context.ContextTypes.Contains(type);
	} // IsInContextOfType
} // class ILicensingContextHolderExtension

} // namespace BriviNex.BaseLib.Licensing.Extensions
