#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <see cref="ParameterInfo"/> class (referenced indirectly).
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	public static class ParameterInfoExtensionR
	{
		/// <summary>
		/// Returns string representation of the parameter info.
		/// </summary>
		/// <param name="parameterInfo">The parameter info that this extension method applies to.</param>
		/// <param name="withDelegateParameters">If set to <b>true</b>, delegate parameters are indicated
		/// for the parameters that are delegates. This only works reliably for event delegates.</param>
		/// <param name="parameterFormat">The parameter format.</param>
		/// <param name="isIn">Returns a value indicating whether the parameter is an input parameter.</param>
		/// <param name="isOut">Returns a value indicating whether the parameter is an output parameter.</param>
		/// <param name="typeNameFormatInfo">Optional. Specifies how type name gets formatted.
		/// If null, <see cref="TypeNameFormatInfo.Default"/> is used.</param>
		/// <returns>String representation of the type name.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="parameterInfo"/> is <b>null</b>.</para>
		/// <para>-or- <paramref name="parameterFormat"/> is null.</para>
		/// </exception>
		[LocalizationRequired(false)]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static string GetParameterString([NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
			[NotNull] [LocalizationRequired(true)] string parameterFormat, out bool isIn, out bool isOut,
			[CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
			// parameterInfo and parameterFormat must both be non-null; typeNameFormatInfo is not
			// checked and may be null.
			ContractUtils.RequiresNotNull(parameterInfo, "parameterInfo");
			ContractUtils.RequiresNotNull(parameterFormat, "parameterFormat");
			// Declared ahead of the out assignments because Code Contracts accepts contract calls
			// only at the start of a method body.
			ContractUtils.EnsuresNotNullResult<string>();
			// C# requires both out values to be assigned on every return path.
			isIn = default(bool);
			isOut = default(bool);
			return null; // dummy
		}


		/// <summary>
		/// The CA1021 message ids are 2 and 3 here, not 3 and 4 as above, because dropping
		/// parameterFormat moves isIn from position 3 to 2 and isOut from 4 to 3, counting
		/// parameterInfo as position 0.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[LocalizationRequired(false)]
		[NotNull]
		public static string GetParameterString([NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
			out bool isIn, out bool isOut, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
			ContractUtils.RequiresNotNull(parameterInfo, "parameterInfo");
			ContractUtils.EnsuresNotNullResult<string>();
			isIn = default(bool);
			isOut = default(bool);
			return null; // dummy
		}




		/// <summary>
		/// Overload for callers that need neither a format string nor the in and out flags; only
		/// parameterInfo is checked.
		/// </summary>
		[LocalizationRequired(false)]
		[NotNull]
		public static string GetParameterString([NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
			[CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
			ContractUtils.RequiresNotNull(parameterInfo, "parameterInfo");
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

	}
}
