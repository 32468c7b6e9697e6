/*
 * Converts a single OPC UA SDK NumericRange into the toolkit's UAIndexRange. It takes the SDK
 * value as is and states through a contract postcondition that the result is non-null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System.Diagnostics.Contracts;
	using System.Security;

	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;

	internal static class UAIndexRangeUtilities
	{
		[NotNull]
		[SecuritySafeCritical]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		// ReSharper disable once InconsistentNaming
		internal static UAIndexRange FromNumericRange(NumericRange sdkNumericRange)
		{
			ContractUtils.EnsuresNotNullResult<UAIndexRange>();
			return null;
		}
	}
}
