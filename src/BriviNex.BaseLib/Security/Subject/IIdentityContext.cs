namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// The identities (of the user and of the application) under which an operation runs, and the
/// security ranking of the communication it came through.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IIdentityContext
{
	/// <summary>
	/// The identity of the application, if any.
	/// </summary>
	[CanBeNull]
	IApplicationIdentity ApplicationIdentity { get; }

	/// <summary>
	/// The security ranking of the communication.
	/// </summary>
	[NotNull]
	CommunicationSecurityRanking CommunicationSecurityRanking { get; }

	/// <summary>
	/// The identity of the user, if any.
	/// </summary>
	[CanBeNull]
	IUserIdentity UserIdentity { get; }
}
