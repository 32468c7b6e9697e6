using ComponentModelExtensions = BriviNex.BaseLib.ComponentModel.Extensions;

namespace BriviNex.BaseLib.UX
{
/// <summary>
/// Supports getting help links for specified <see cref="System.ComponentModel.MemberDescriptor"/>.
/// An instance of this class delegates the operation to another instance of the <see cref="IMemberHelpLinkProvider"/>,
/// filtering by the namespace of the type that contains the member.
/// </summary>
[System.CLSCompliant(true)]
internal class FilteringMemberHelpLinkProvider : IMemberHelpLinkProvider
{
	// ------------------------------------------------------------------------
	#region Construction
	// ------------------------------------------------------------------------

	/// <summary>
	/// Initializes a new instance of the <see cref="FilteringMemberHelpLinkProvider" /> class.
	/// </summary>
	/// <param name="innerMemberHelpLinkProvider">
	///   <see cref="IMemberHelpLinkProvider"/> to delegate the operation to.
	/// </param>
	/// <param name="namespaceRegexPattern">Regex pattern to match the namespace of the type.</param>
	public FilteringMemberHelpLinkProvider([JetBrains.Annotations.NotNull] IMemberHelpLinkProvider innerMemberHelpLinkProvider, [JetBrains.Annotations.NotNull] string namespaceRegexPattern)
	{
		// Neither argument is checked here, so a null pattern only fails later, when Regex.IsMatch
		// runs.
		this._innerMemberHelpLinkProvider = innerMemberHelpLinkProvider;
		this._namespaceRegexPattern = namespaceRegexPattern;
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
		// The namespace comes from the component type, not from the member's declaring type, and
		// it is null for types in the global namespace.
		string? namespaceName = ComponentModelExtensions.MemberDescriptorExtension.GetComponentType(memberDescriptor)?.Namespace;
		// The pattern is not anchored, so it can match anywhere inside the namespace; a component
		// without a type or namespace gets no links at all.
		if ((namespaceName == null) || (!System.Text.RegularExpressions.Regex.IsMatch(namespaceName, this._namespaceRegexPattern)))
			return System.Linq.Enumerable.Empty<string>();

		// The inner provider is called only for namespaces that match.
		return _innerMemberHelpLinkProvider.FindHelpLinks(memberDescriptor, cultureName);
	}

	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------

	// ------------------------------------------------------------------------
	#region Private fields
	// ------------------------------------------------------------------------

	[JetBrains.Annotations.NotNull]
	private readonly IMemberHelpLinkProvider _innerMemberHelpLinkProvider;

	/// <summary>
	/// The pattern is kept as a string and goes through the static Regex.IsMatch on every call.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	private readonly string _namespaceRegexPattern;
	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------
}
}
