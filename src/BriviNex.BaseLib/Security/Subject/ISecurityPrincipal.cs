namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// A security principal: an identity context together with the security roles it is in.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ISecurityPrincipal
{
	/// <summary>
	/// The identity context of the principal, if any.
	/// </summary>
	[CanBeNull]
	IIdentityContext IdentityContext { get; }

	/// <summary>
	/// Returns an observable that tells whether the principal is in the given role, now and whenever
	/// that changes.
	/// </summary>
	[NotNull]
	IObservable<bool> GetIsInRoleObservable([NotNull] ISecurityRole securityRole);

	/// <summary>
	/// Determines whether the principal is in the given role.
	/// </summary>
	bool IsInRole([NotNull] ISecurityRole securityRole);
}
