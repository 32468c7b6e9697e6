using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is formatted.
/// </summary>
internal interface IUadpNetworkMessageFormatterCallbacks
{
	/// <summary>
	/// Indicates whether the security header specifies that the key should be reset on the subscriber side.
	/// </summary>
	bool ForceKeyReset
	{
		// Written into the security header so subscribers reset their key; it only reaches them
		// when SecurityHeaderEnabled is true.
		get;
	}

	/// <summary>
	/// Indicates whether the UADP message content should be encrypted.
	/// </summary>
	bool IsEncrypted
	{
		// Encryption relies on keys obtained through ObtainSenderSecurityMethods.
		get;
	}

	/// <summary>
	/// Indicates whether the UADP message content should be signed.
	/// </summary>
	bool IsSigned
	{
		// Signing relies on the sender security methods, just as encryption does.
		get;
	}

	/// <summary>
	/// Indicates whether the security header should be sent.
	/// </summary>
	bool SecurityHeaderEnabled
	{
		// When false, no security header is written, so the ForceKeyReset flag and the security
		// token cannot reach the subscriber.
		get;
	}

	/// <summary>
	/// Queried by the formatter to potentially give away some of its security methods to the parameter.
	/// </summary>
	/// <param name="tick">Tick count at which the extraction is to be dated at.</param>
	/// <returns>The ValueResult object denoting a statement result, with a sender security methods object received from the callee object in the Value property, in a case of success.</returns>
	[NotNull]
	ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(long tick);
}
