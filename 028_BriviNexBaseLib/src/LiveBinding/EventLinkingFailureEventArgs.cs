using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Provides data for the <see cref="PointBindingService.EventLinkingFailure"/> event.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable IDE0079 // Remove unnecessary suppression
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore IDE0079 // Remove unnecessary suppression
public class EventLinkingFailureEventArgs : FailureEventArgs
{
	/// <summary>Constructs an instance encapsulating specified member linking exception.</summary>
	/// <contract>
	/// <requires name="linkingException" evaluate="true">linkingException != null</requires>
	/// </contract>
	public EventLinkingFailureEventArgs([NotNull] MemberLinkingException linkingException) : base(linkingException)
	{
		// The base constructor receives the exception before this check runs, so any null handling
		// in the base class happens first.
		ContractUtils.RequiresNotNull(linkingException, nameof(linkingException));
		LinkingException = linkingException;
	}

	/// <summary>The member linking exception that has caused this event.</summary>
	[Description("The member linking exception that has caused this error.")]
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	public MemberLinkingException LinkingException { get; private set; }

	/// <summary>Object invariant.</summary>
	[ContractInvariantMethod]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Code Contracts checks this after every public member, so LinkingException must never be
		// null.
		Contract.Invariant(LinkingException != null);
	}
}
