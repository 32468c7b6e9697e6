/*
 * Wraps another provider so that certificate lookup and remote validation go through
 * MemoizedComputation objects built once in the constructor, each calling the matching inner
 * method. How, and for how long, results are kept is decided by MemoizedComputation. Local
 * certificate selection is not wrapped and reaches the inner provider on every call. The inner
 * provider stays fixed for the lifetime of the instance.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// An implementation of the <see cref="ICertificateSecurityProvider" /> interface
/// that implements all its methods using memoization over the same method
/// of an inner provider.
/// </summary>
[ComVisible(false)]
public class MemoizingCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public MemoizingCertificateSecurityProvider([NotNull] ICertificateSecurityProvider innerProvider)
	{
		// The inner provider is used by every member and by both lambdas below, so a null provider
		// is refused here.
		Always.RequiresNotNull(innerProvider);

		_innerProvider = innerProvider;

		// The lambdas read the field rather than capture the parameter; this works because the
		// field is assigned on the line above and never changes.
		_memoizedGetLocalCertificates = MemoizedComputation.FromFunc<GetCertificatesInput,
			ValueResult<PkiCertificateCollection>>(input =>
			_innerProvider.GetLocalCertificates(input));
		_memoizedValidateRemoteCertificate = MemoizedComputation.FromFunc<ValidateCertificateInput,
			bool>(input => _innerProvider.ValidateRemoteCertificate(input));
	}

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		return _memoizedGetLocalCertificates.Yield(input);
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		// This call is not memoized and is forwarded with the same arguments each time.
		return _innerProvider.SelectLocalCertificate(sender, target,
			localCertificates, remoteCertificate, acceptableIssuers);
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		// The non-null check is applied inline, as the argument passed to Yield.
		return _memoizedValidateRemoteCertificate.Yield(Always.PassThroughNonNull(input));
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ICertificateSecurityProvider _innerProvider;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly MemoizedComputation<
		GetCertificatesInput,
		ValueResult<PkiCertificateCollection>>
		_memoizedGetLocalCertificates;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly MemoizedComputation<ValidateCertificateInput, bool> _memoizedValidateRemoteCertificate;
}
