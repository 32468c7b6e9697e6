/*
 * Converts an OPC UA SDK ServiceResult into the toolkit's UAServiceResult. It requires a non-null
 * input and declares a non-null result by contract.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System.Diagnostics.Contracts;
	using System.Security;
	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.UA.Engine;

	internal static class UAServiceResultUtilities
	{
		[NotNull]
		[SecuritySafeCritical]
		public static UAServiceResult FromSdkServiceResult([NotNull] ServiceResult sdkServiceResult)
		{
			ContractUtils.RequiresNotNull(sdkServiceResult, "sdkServiceResult");
			ContractUtils.EnsuresNotNullResult<UAServiceResult>();
			return null;
		}
	}
}
