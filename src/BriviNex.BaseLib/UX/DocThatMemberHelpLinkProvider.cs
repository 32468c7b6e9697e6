/*
 * Maps a member descriptor to a topic name made of the assembly name, the component type's full
 * name and the member name joined by '~'. It then hands that topic and the culture to the wrapped
 * topic provider and returns its links unchanged. The topic provider is given once at construction
 * and kept in a read-only field. Members whose component type cannot be found yield an empty
 * sequence without consulting it.
 */
using ComponentModelExtensions = BriviNex.BaseLib.ComponentModel.Extensions;

namespace BriviNex.BaseLib.UX
{
/// <summary>
/// Supports getting online help links for specified <tt>PropertyDescriptor</tt>,
/// provided that the content of the links is provided by the "doc-that" web site.
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class DocThatMemberHelpLinkProvider : IMemberHelpLinkProvider
{
	// ----------------------------------------------------------------------
	#region Construction
	// ----------------------------------------------------------------------

	public DocThatMemberHelpLinkProvider([JetBrains.Annotations.NotNull] ITopicHelpLinkProvider topicHelpLinkProvider)
	{
		topicHelpLinkProvider.RequiresNotNull(nameof(topicHelpLinkProvider));

		// Kept for the life of the instance; every FindHelpLinks call with a resolvable component
		// type goes through it.
		this._topicHelpLinkProvider = topicHelpLinkProvider;
	}

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------

	// ----------------------------------------------------------------------
	#region Private methods
	// ----------------------------------------------------------------------

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults",
		MessageId = "BriviNexEasyOpc.OpcHelp.PropertyDescriptorHelpLink.PropertyDescriptorHelpLinkBase.RemoteFileExists(System.String)")]
	[JetBrains.Annotations.CanBeNull]
	private static string FindTopicName([JetBrains.Annotations.NotNull] System.ComponentModel.MemberDescriptor memberDescriptor)
	{
		System.Type? componentType = ComponentModelExtensions.MemberDescriptorExtension.GetComponentType(memberDescriptor);
		string? componentFullName = componentType?.FullName;
		// The full name is read before this check through the null-conditional, so it is simply
		// unused when no component type is found. Returning null here is what makes FindHelpLinks
		// return an empty sequence.
		if (componentType == null)
			return null;

		string memberName = memberDescriptor.Name;
		string assemblyName = componentType.Assembly.GetName().Name;

		// Example: member Text of type Lib.Ui.Box in assembly Lib.Ui gives
		// "Lib.Ui~Lib.Ui.Box~Text". Invariant formatting keeps the topic independent of the
		// current culture, and the letter case of every part is preserved.
		return System.FormattableString.Invariant($"{assemblyName}~{componentFullName}~{memberName}");
	}

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------

	// ----------------------------------------------------------------------
	#region IMemberHelpLinkProvider interface implementation
	// ----------------------------------------------------------------------

	public System.Collections.Generic.IEnumerable<string> FindHelpLinks(System.ComponentModel.MemberDescriptor memberDescriptor, string cultureName)
	{
		memberDescriptor.RequiresNotNull(nameof(memberDescriptor));
		cultureName.RequiresNotNull(nameof(cultureName));

		string? topicName = FindTopicName(memberDescriptor);
		// A null topic means no component type was found, and the topic provider is not called in
		// that case.
		if (topicName == null)
			return System.Linq.Enumerable.Empty<string>();

		// The result is whatever the topic provider yields for this topic and culture name, passed
		// back without filtering.
		return this._topicHelpLinkProvider.FindHelpLinks(topicName, cultureName);
	}

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------

	// ----------------------------------------------------------------------
	#region Private fields
	// ----------------------------------------------------------------------

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	private readonly ITopicHelpLinkProvider _topicHelpLinkProvider;

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------
}
}
