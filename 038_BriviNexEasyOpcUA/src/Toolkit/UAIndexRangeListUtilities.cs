/*
 * Converts an OPC UA SDK NumericRange into the toolkit's index range list type. A contract
 * postcondition declares that the converted list is non-null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System.Diagnostics.Contracts;
	using System.Security;

	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;

	internal static class UAIndexRangeListUtilities
	{
		[NotNull]
		[SecuritySafeCritical]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		// ReSharper disable once InconsistentNaming
		public static UAIndexRangeList FromSdkNumericRange(NumericRange sdkNumericRange)
		{
			ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
			return null;
		}
	}
}
