using System.Linq;
using NetInternalWebUtilities = BriviNex.BaseLib.Net.Internal.WebUtilities;

namespace BriviNex.BaseLib.UX
{
/// <summary>
/// Supports getting help links for specified <see cref="System.ComponentModel.MemberDescriptor"/>.
/// An instance of this class delegates the operation to another instance of the <see cref="IMemberHelpLinkProvider"/>,
/// checking that the link itself is valid.
/// </summary>
[System.CLSCompliant(true)]
internal class LinkCheckingMemberHelpLinkProvider : IMemberHelpLinkProvider
{
	// ------------------------------------------------------------------------
	#region Construction
	// ------------------------------------------------------------------------

	/// <summary>
	/// Initializes a new instance of the <see cref="LinkCheckingMemberHelpLinkProvider" /> class.
	/// </summary>
	/// <param name="innerMemberHelpLinkProvider">
	///   <see cref="IMemberHelpLinkProvider"/> to delegate the operation to.
	/// </param>
	public LinkCheckingMemberHelpLinkProvider([JetBrains.Annotations.NotNull] IMemberHelpLinkProvider innerMemberHelpLinkProvider)
	{
		// The provider is stored unchecked; the CheckLinks extension checks it for null first.
		this._innerMemberHelpLinkProvider = innerMemberHelpLinkProvider;
	}

	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------

	// ------------------------------------------------------------------------
	#region IMemberHelpLinkProvider interface implementation
	// ------------------------------------------------------------------------

	/// <summary>
	/// Returns an enumeration of links to online help pages related to <see cref="System.ComponentModel.MemberDescriptor"/>.
	/// </summary>
	/// <param name="memberDescriptor">Member descriptor to look the help for.</param>
	/// <param name="cultureName">Culture code, e.g. "cs-cz".</param>
	/// <returns>Enumeration of links to online help related to the <see cref="System.ComponentModel.MemberDescriptor"/>.</returns>
	public System.Collections.Generic.IEnumerable<string> FindHelpLinks(System.ComponentModel.MemberDescriptor memberDescriptor, string cultureName)
	{
		// The filter is lazy, so every link triggers a remote request when it is enumerated, and
		// again each time the result is enumerated.
		return this._innerMemberHelpLinkProvider.FindHelpLinks(memberDescriptor, cultureName)
			.Where(NetInternalWebUtilities.RemoteFileExists);
	}

	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------

	// ------------------------------------------------------------------------
	#region Private fields
	// ------------------------------------------------------------------------

	[JetBrains.Annotations.NotNull]
	private readonly IMemberHelpLinkProvider _innerMemberHelpLinkProvider;
	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------
}
}
