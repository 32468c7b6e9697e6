using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{

#region Class SecurityMethodsProvider

/// <summary>
/// Provides security methods based on security policies found by name.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public class SecurityMethodsProvider : Object2, ISecurityMethodsProvider, ITraceable
{

#region Private constants

/// <summary>
/// Switch names below are derived from this name, so renaming it also renames the three
/// per-operation switches that configuration refers to.
/// </summary>
private const string TraceSourceName = "BriviNex.Security.KeyManagement.SecurityMethodsProvider";
private const string DecryptSwitchName = TraceSourceName + ".Decrypt";
private const string EncryptSwitchName = TraceSourceName + ".Encrypt";
private const string SignSwitchName = TraceSourceName + ".Sign";

#endregion

#region Public properties

/// <summary>
/// Tracing lineage identifier of the provider.
/// </summary>
public Luid TracingLineage { get; } = Luid.NewLuid();

#endregion

#region Private fields

/// <summary>
/// Dictionary from security policies to enumerators of message nonce sequence.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ElementsNotNull]
[NotNull]
private readonly Dictionary<ISecurityPolicy, IEnumerator<byte[]>> _messageNonceEnumeratorDictionary = new(
	ReferenceEqualityComparer<ISecurityPolicy>.Default
);

#endregion

#region Trace sources and switches

#region TraceSource for methods

/// <summary>
/// Diagnostic TraceSource for methods.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[Switch(
	TraceSourceName,
	typeof(SourceSwitch),
	SwitchDescription = "Implementation of security methods provider in security key management."
)]
[Diagnostics.Managed.SwitchDefault(TraceSourceName, nameof(SourceLevels.Error))]
[Diagnostics.Managed.TraceSource(TraceSourceName)]
private static TraceSource TraceSource { get; } = Diagnostics.Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

/// <summary>
/// Diagnostic switch that controls tracing of decryption.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[Switch(
	DecryptSwitchName,
	typeof(BooleanSwitch),
	SwitchDescription = "Trace decrypting by security methods provider."
)]
[Diagnostics.Managed.SwitchDefault(DecryptSwitchName, "0")]
private static BooleanSwitch DecryptSwitch { get; } = Diagnostics.Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(DecryptSwitchName);

/// <summary>
/// Diagnostic switch that controls tracing of encryption.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[Switch(
	EncryptSwitchName,
	typeof(BooleanSwitch),
	SwitchDescription = "Trace encrypting by security methods provider."
)]
[Diagnostics.Managed.SwitchDefault(EncryptSwitchName, "0")]
private static BooleanSwitch EncryptSwitch { get; } = Diagnostics.Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(EncryptSwitchName);

/// <summary>
/// Diagnostic switch that controls tracing of signing.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[Switch(
	SignSwitchName,
	typeof(BooleanSwitch),
	SwitchDescription = "Trace signing by security methods provider."
)]
[Diagnostics.Managed.SwitchDefault(SignSwitchName, "0")]
private static BooleanSwitch SignSwitch { get; } = Diagnostics.Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(SignSwitchName);

#endregion

#endregion

#region Constructor

/// <summary>
/// Constructor.
/// </summary>
/// <param name="securityKeyProvider">Security key provider.</param>
/// <param name="securityPolicyProvider">Security policy provider.</param>
public SecurityMethodsProvider(
	[NotNull]
	ISecurityKeyProvider securityKeyProvider,
	[NotNull]
	ISecurityPolicyProvider securityPolicyProvider
)
{
	// Both providers are required because every obtain call goes through them; a null here would
	// only surface later, on the first key lookup.
	Always.RequiresNotNull(securityKeyProvider);
	Always.RequiresNotNull(securityPolicyProvider);

	SecurityKeyProvider = securityKeyProvider;
	SecurityPolicyProvider = securityPolicyProvider;
}
#endregion

#region ISecurityMethodsProvider implementation

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
	return GetType().Name;
}

/// <summary>
/// Obtains security methods (functions) to be used at the receiver to process received messages.
/// </summary>
/// <param name="securityGroupId">Identifies the grouping of security keys as used by a specific policy.</param>
/// <param name="securityTokenId">Security token (key) identifier.</param>
/// <returns>Result of the operation.</returns>
public ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(
	[NotNull]
	string securityGroupId,
	uint securityTokenId)
{
	Always.RequiresNotNull(securityGroupId);

	// The receiver is handed the token id by the message itself, so unlike the sender path no
	// tick-based token lookup is done here.
	ValueResult<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)> spaderResult = GetSecurityPolicyAndDeconstructedKey(securityGroupId, securityTokenId);
	if (!spaderResult.Succeeded)
		return ValueResult.FromFailed<ReceiverSecurityMethods>(spaderResult);

	ISecurityPolicy securityPolicy = spaderResult.Value.SecurityPolicy;
	byte[] signingKey = spaderResult.Value.SigningKey;
	byte[] encryptingKey = spaderResult.Value.EncryptingKey;
	byte[] keyNonce = spaderResult.Value.KeyNonce;

	int signatureSize = securityPolicy.SignatureSize;
	Func<Stream, byte[]> signingFunction = CreateSigningFunction(securityPolicy, signingKey);
	// Receivers get no message nonce function; the nonce arrives with each message and is passed
	// to the decrypting function.
	Func<byte[], Stream, Stream> decryptingFunction = CreateDecryptingFunction(securityPolicy, encryptingKey, keyNonce);
	int messageNonceSize = securityPolicy.MessageNonceSize;
	return ValueResult.Success(new ReceiverSecurityMethods(signatureSize, signingFunction, messageNonceSize, decryptingFunction));
}

/// <summary>
/// Obtains security methods (functions) to be used at the sender to protect messages to be sent.
/// </summary>
/// <param name="securityGroupId">Identifies the grouping of security keys as used by a specific policy.</param>
/// <param name="tick">UTC date and time where the key is in effect.</param>
/// <returns>Result of the operation.</returns>
public ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(
	[NotNull]
	string securityGroupId,
	double tick)
{
	Always.RequiresNotNull(securityGroupId);
	// Negative ticks are rejected before any key lookup, so the key provider is only ever asked
	// about ticks of zero or more.
	Always.Requires(tick >= 0);

	ValueResult<long> sotiResult = SecurityKeyProvider.GetSecurityTokenId(tick, securityGroupId);
	if (!sotiResult.Succeeded)
		return ValueResult.FromFailed<SenderSecurityMethods>(sotiResult);
	// The key provider returns a long, but the token id travels as a uint; a value outside the
	// uint range would be truncated by this cast.
	uint securityTokenId = (uint)sotiResult.Value;

	ValueResult<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)> spaderResult = GetSecurityPolicyAndDeconstructedKey(securityGroupId, securityTokenId);
	if (!spaderResult.Succeeded)
		return ValueResult.FromFailed<SenderSecurityMethods>(spaderResult);

	ISecurityPolicy securityPolicy = spaderResult.Value.SecurityPolicy;
	byte[] signingKey = spaderResult.Value.SigningKey;
	byte[] encryptingKey = spaderResult.Value.EncryptingKey;
	byte[] keyNonce = spaderResult.Value.KeyNonce;

	int signatureSize = securityPolicy.SignatureSize;
	Func<Stream, byte[]> signingFunction = CreateSigningFunction(securityPolicy, signingKey);
	// The token id is serialized here once and reused for every message, so its byte order must
	// match what receivers decode into the uint they pass to ObtainReceiverSecurityMethods.
	byte[] securityTokenIdBytes = BitConverterUtilities.GetBytes(securityTokenId, false);
	int messageNonceSize = securityPolicy.MessageNonceSize;
	Func<long, long> computeEncryptedSizeFunction = securityPolicy.ComputeEncryptedSizeFunction();
	// The lambda defers the lookup, so each call draws the next nonce from a sequence shared by
	// every sender built for the same policy instance.
	Func<byte[]> nextMessageNonceFunction = () => GetMessageNonce(securityPolicy);
	Func<byte[], Stream, Stream> encryptingFunction = CreateEncryptingFunction(securityPolicy, encryptingKey, keyNonce);
	return ValueResult.Success(
		new SenderSecurityMethods(
			signatureSize,
			signingFunction,
			messageNonceSize,
			securityTokenIdBytes,
			nextMessageNonceFunction,
			computeEncryptedSizeFunction,
			encryptingFunction
		)
	);
}

#endregion

#region Other methods

/// <summary>
/// Creates function that decrypts a stream.
/// </summary>
/// <param name="securityPolicy">Security policy.</param>
/// <param name="encryptingKey">Encrypting key.</param>
/// <param name="keyNonce">Key nonce.</param>
/// <returns>Function created.</returns>
[CanBeNull]
private Func<byte[], Stream, Stream> CreateDecryptingFunction(
	[NotNull]
	ISecurityPolicy securityPolicy,
	[NotNull]
	byte[] encryptingKey,
	[NotNull]
	byte[] keyNonce)
{
	// A policy may return no decrypting function; null is passed through so the caller can tell
	// the policy does not encrypt.
	Func<byte[], Stream, Stream> decryptingFunction = securityPolicy.CreateDecryptingFunction(encryptingKey, keyNonce);
	if (decryptingFunction is null)
		return null;

	// The switch is read once, when the function is created; turning it on later does not affect
	// functions already handed out.
	if (!DecryptSwitch.Enabled)
		return decryptingFunction;

	return
		(nonce, stream) =>
		{
			return TracingDecrypt(nonce, stream, decryptingFunction);
		};
}

/// <summary>
/// Creates function that encrypts a stream.
/// </summary>
/// <param name="securityPolicy">Security policy.</param>
/// <param name="encryptingKey">Encrypting key.</param>
/// <param name="keyNonce">Key nonce.</param>
/// <returns>Function created.</returns>
[CanBeNull]
private Func<byte[], Stream, Stream> CreateEncryptingFunction(
	[NotNull]
	ISecurityPolicy securityPolicy,
	[NotNull]
	byte[] encryptingKey,
	[NotNull]
	byte[] keyNonce)
{
	Func<byte[], Stream, Stream> encryptingFunction = securityPolicy.CreateEncryptingFunction(encryptingKey, keyNonce);
	if (encryptingFunction is null)
		return null;

	if (!EncryptSwitch.Enabled)
		return encryptingFunction;

	return
		(nonce, stream) =>
		{
			return TracingEncrypt(nonce, stream, encryptingFunction);
		};
}

/// <summary>
/// Creates function that computes signature over a stream.
/// </summary>
/// <param name="securityPolicy">Security policy.</param>
/// <param name="signingKey">Signing key.</param>
/// <returns>Function created.</returns>
[CanBeNull]
private Func<Stream, byte[]> CreateSigningFunction(
	[NotNull]
	ISecurityPolicy securityPolicy,
	[NotNull]
	byte[] signingKey)
{
	Func<Stream, byte[]> signingFunction = securityPolicy.CreateSigningFunction(signingKey);
	if (signingFunction is null)
		return null;

	if (!SignSwitch.Enabled)
		return signingFunction;

	return
		stream =>
		{
			return TracingSign(stream, signingFunction);
		};
}

/// <summary>
/// Gets a security policy and a deconstructed security key by a security key fetcher.
/// </summary>
/// <param name="securityGroupId">Identifies the grouping of security keys as used by a specific policy.</param>
/// <param name="securityTokenId">Security token (key) identifier.</param>
/// <returns>Result of the operation.</returns>
[NotNull]
private ValueResult<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)> GetSecurityPolicyAndDeconstructedKey(
	[NotNull]
	string securityGroupId,
	uint securityTokenId)
{
	// Failures from the key provider are returned unchanged, so the caller sees the key provider's
	// own error rather than a wrapped one.
	ValueResult<(string SecurityPolicyName, byte[] SecurityKey)> sunskResult = SecurityKeyProvider.GetSecurityKey(securityGroupId, securityTokenId);
	if (!sunskResult.Succeeded)
		return ValueResult.FromFailed<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)>(sunskResult);
	string securityPolicyName = sunskResult.Value.SecurityPolicyName;
	byte[] securityKey = sunskResult.Value.SecurityKey;

	ISecurityPolicy securityPolicy = SecurityPolicyProvider.FindSecurityPolicy(securityPolicyName);
	if (securityPolicy is null)
		return ValueResult.Failure<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)>(
			new CustomException($"The security methods provider could not find security policy \"{securityPolicyName}\".").SetErrorId("BriviNex.{CAC643D7}")
		);

	// The policy decides how the stored key splits into signing key, encrypting key and key nonce;
	// their sizes are not checked here.
	Exception resultException = securityPolicy.DeconstructKey(securityKey, out byte[] signingKey, out byte[] encryptingKey, out byte[] keyNonce);
	if (resultException is not null)
	{
		// The group id is added because the policy's exception does not know which group the key
		// came from.
		resultException.AddDetail($"Security group Id: \'{securityGroupId}\'.");
		return ValueResult.Failure<(ISecurityPolicy SecurityPolicy, byte[] SigningKey, byte[] EncryptingKey, byte[] KeyNonce)>(resultException);
	}

	return ValueResult.Success((securityPolicy, signingKey, encryptingKey, keyNonce));
}
#endregion

#region Properties

/// <summary>
/// Security key provider.
/// </summary>
[NotNull]
public ISecurityKeyProvider SecurityKeyProvider { get; }

/// <summary>
/// Security policy provider.
/// </summary>
[NotNull]
public ISecurityPolicyProvider SecurityPolicyProvider { get; }
#endregion

#region Tracer methods

/// <summary>
/// Gets a message nonce.
/// </summary>
[NotNull]
private byte[] GetMessageNonce(
	[NotNull]
	ISecurityPolicy securityPolicy)
{
	IEnumerator<byte[]> messageNonceEnumerator = GetMessageNonceEnumerator(securityPolicy);
	// The result of MoveNext is ignored, so a finite nonce sequence that runs out yields whatever
	// Current then holds instead of failing.
	lock (messageNonceEnumerator)
	{
		messageNonceEnumerator.MoveNext();
		return messageNonceEnumerator.Current;
	}
}

/// <summary>
/// Gets an enumerator for enumerating message nonces.
/// </summary>
/// <param name="securityPolicy">Security policy.</param>
/// <returns>Enumerator found.</returns>
[NotNull]
private IEnumerator<byte[]> GetMessageNonceEnumerator(
	[NotNull]
	ISecurityPolicy securityPolicy)
{

	// The lock covers only creating and finding the enumerator; GetMessageNonce locks the
	// enumerator itself around MoveNext and Current.
	lock (_messageNonceEnumeratorDictionary)
	{
		// Keys are compared by reference, so two equal but distinct policy instances each get
		// their own nonce sequence, and an entry is never removed.
		if (!_messageNonceEnumeratorDictionary.TryGetValue(securityPolicy, out IEnumerator<byte[]> enumerator))
		{
			enumerator = securityPolicy.CreateMessageNonceSequence().GetEnumerator();
			_messageNonceEnumeratorDictionary.AddNew(securityPolicy, enumerator);
		}
		return enumerator;
	}
}

/// <summary>
/// Decrypts.
/// </summary>
[NotNull]
private Stream TracingDecrypt(
	[NotNull]
	byte[] messageNonce,
	[NotNull]
	Stream encryptedStream,
	[NotNull]
	Func<byte[], Stream, Stream> innerDecryptingFunction)
{
	// The whole input is read for the trace and then the stream is rewound, so the inner function
	// sees the same bytes; this needs a seekable stream.
	long encryptedStreamPosition = encryptedStream.Position;
	byte[] encryptedBytes = encryptedStream.ReadToArrayOfBytes();
	encryptedStream.Seek(encryptedStreamPosition, SeekOrigin.Begin);
	byte[] bytes;
	// The inner output is fully read and disposed here, and a fresh MemoryStream is returned, so
	// the caller never gets the inner function's stream.
	using (Stream outputStream = innerDecryptingFunction(messageNonce, encryptedStream))
	{
		bytes = outputStream.ReadToArrayOfBytes();
	}
	// Nonce, input and output bytes all go to the trace, including key-derived plaintext and
	// ciphertext.
	TraceSource.TraceInformation("{0:B} Decrypted: Nonce {1}, encrypted {2} -> {3}", TracingLineage, messageNonce, encryptedBytes, bytes);

	return new MemoryStream(bytes);
}

/// <summary>
/// Encrypts.
/// </summary>
[NotNull]
private Stream TracingEncrypt(
	[NotNull]
	byte[] messageNonce,
	[NotNull]
	Stream messageStream,
	[NotNull]
	Func<byte[], Stream, Stream> innerEncryptingFunction)
{
	// Same read, rewind and buffer pattern as decrypting; the message stream must be seekable
	// while tracing is on.
	long messageStreamPosition = messageStream.Position;
	byte[] messageBytes = messageStream.ReadToArrayOfBytes();
	messageStream.Seek(messageStreamPosition, SeekOrigin.Begin);
	byte[] bytes;
	using (Stream outputStream = innerEncryptingFunction(messageNonce, messageStream))
	{
		bytes = outputStream.ReadToArrayOfBytes();
	}
	TraceSource.TraceInformation("{0:B} Encrypted: Nonce {1}, message {2} -> {3}", TracingLineage, messageNonce, messageBytes, bytes);

	return new MemoryStream(bytes);
}

/// <summary>
/// Signs.
/// </summary>
[NotNull]
private byte[] TracingSign(
	[NotNull]
	Stream stream,
	[NotNull]
	Func<Stream, byte[]> innerSigningFunction)
{
	// The stream is rewound before signing so the signature covers the same bytes that were
	// traced.
	long streamPosition = stream.Position;
	byte[] messageBytes = stream.ReadToArrayOfBytes();
	stream.Seek(streamPosition, SeekOrigin.Begin);
	byte[] bytes = innerSigningFunction(stream);
	TraceSource.TraceInformation("{0:B} Signed: Message {1} -> {2}", TracingLineage, messageBytes, bytes);

	return bytes;
}

#endregion

}

#endregion

}
