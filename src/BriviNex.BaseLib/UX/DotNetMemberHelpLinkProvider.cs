/*
 * Builds a lower-case topic name from the full name of a member's component type and the member's
 * name, joined by a dot. It then asks a topic help link provider for links for that topic and
 * culture. The parameterless constructor, and through it the shared static Instance, use
 * DotNetTopicHelpLinkProvider.Instance, while the other constructor takes any topic provider.
 * Members whose component type or its full name cannot be resolved produce an empty sequence.
 */
namespace BriviNex.BaseLib.UX
{
/// <summary>
/// Supports getting online help links for specified <tt>PropertyDescriptor</tt>,
/// provided that the content of the links is provided by the Microsoft's .NET Framework online options
/// (http://msdn2.microsoft.com/en-us/library/).
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DotNetMemberHelpLinkProvider : IMemberHelpLinkProvider
{
	// ----------------------------------------------------------------------
	#region Construction
	// ----------------------------------------------------------------------

	public DotNetMemberHelpLinkProvider()
		: this(BriviNex.BaseLib.UX.DotNetTopicHelpLinkProvider.Instance)
	{
	}

	/// <summary>
	/// Lets a different topic source be plugged in, for example a test double; the parameterless
	/// constructor chains here with the default topic provider.
	/// </summary>
	public DotNetMemberHelpLinkProvider([JetBrains.Annotations.NotNull] ITopicHelpLinkProvider topicHelpLinkProvider)
	{
		topicHelpLinkProvider.RequiresNotNull(nameof(topicHelpLinkProvider));

		this._topicHelpLinkProvider = topicHelpLinkProvider;
	}

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------

	// ----------------------------------------------------------------------
	#region IMemberHelpLinkProvider interface implementation
	// ----------------------------------------------------------------------

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults",
		MessageId = "BriviNexEasyOpc.OpcHelp.PropertyDescriptorHelpLink.PropertyDescriptorHelpLinkBase.RemoteFileExists(System.String)")]
	public System.Collections.Generic.IEnumerable<string> FindHelpLinks(System.ComponentModel.MemberDescriptor memberDescriptor, string cultureName)
	{
		memberDescriptor.RequiresNotNull(nameof(memberDescriptor));
		cultureName.RequiresNotNull(nameof(cultureName));

		string? fullTypeName = BriviNex.BaseLib.ComponentModel.Extensions.MemberDescriptorExtension.GetComponentType(memberDescriptor)?.FullName;
		// Null here covers both a missing component type and a type without a full name; the topic
		// provider is not consulted then.
		if (fullTypeName == null)
			return System.Linq.Enumerable.Empty<string>();

		string memberName = memberDescriptor.Name;

		// Example: type System.Windows.Forms.Control and member BackColor give
		// "system.windows.forms.control.backcolor". Both parts are lowered with invariant casing,
		// so the result does not depend on the current culture.
		string topicName = System.FormattableString.Invariant($"{fullTypeName.ToLowerInvariant()}.{memberName.ToLowerInvariant()}");

		// Links come straight from the topic provider for this topic and the culture name; nothing
		// is filtered or checked here.
		return this._topicHelpLinkProvider.FindHelpLinks(topicName, cultureName);
	}

	// ----------------------------------------------------------------------
	#endregion
	// ----------------------------------------------------------------------

	// ----------------------------------------------------------------------
	#region Public fields
	// ----------------------------------------------------------------------

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	public static readonly DotNetMemberHelpLinkProvider Instance = new DotNetMemberHelpLinkProvider();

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
