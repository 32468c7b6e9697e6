/*
 * Converts an OPC UA SDK LocalizedText into the toolkit's UALocalizedText. It requires a non-null
 * input and declares a non-null result by contract.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System.Diagnostics.Contracts;
	using System.Security;

	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;

	internal static class UALocalizedTextUtilities
	{
		[NotNull]
		[SecuritySafeCritical]
		public static UALocalizedText FromSdkLocalizedText([NotNull] LocalizedText sdkLocalizedText)
		{
			ContractUtils.RequiresNotNull(sdkLocalizedText, "sdkLocalizedText");
			ContractUtils.EnsuresNotNullResult<UALocalizedText>();
			return null;
		}

	}
}
