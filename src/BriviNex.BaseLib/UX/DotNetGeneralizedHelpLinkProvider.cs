/*
 * Maps types and members to lower-case, dot-joined topic names and passes them through the base
 * class to a topic provider. The parameterless constructor, and so the shared Instance, uses
 * DotNetTopicHelpLinkProvider.Instance; the other constructor accepts any topic provider. A type
 * becomes its full name in lower case, and a member adds a dot and its lower-cased name with inner
 * dots made hyphens.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.UX
{

/// <include file='CodeDoc/Documentation.xml' path="Documentation/ExampleFor[@name='DotNetGeneralizedHelpLinkProvider']/*" />
[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib," +
    " Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=" + BuildInfo.PublicKeyToken)]
public class DotNetGeneralizedHelpLinkProvider : GeneralizedHelpLinkProviderBase
{
	#region Construction

	public DotNetGeneralizedHelpLinkProvider([NotNull] ITopicHelpLinkProvider topicHelpLinkProvider)
		: base(Always.PassThroughNonNull(topicHelpLinkProvider, nameof(topicHelpLinkProvider)))
	{
	}

	public DotNetGeneralizedHelpLinkProvider()
		: this(DotNetTopicHelpLinkProvider.Instance)
	{
	}
	#endregion

	#region Overridden methods

	protected override string FindMemberTopicName(MemberLocator memberLocator)
	{
		Always.RequiresNotNull(memberLocator, nameof(memberLocator));

		var typeFullName = memberLocator.TypeFullName;
		// An empty or null type name yields no topic and therefore no links.
		if (string.IsNullOrEmpty(typeFullName)) return null;

		// Type System.String and member Format give "system.string.format"; member
		// IDisposable.Dispose on System.IO.Stream gives "system.io.stream.idisposable-dispose".
		var memberTopicNameSuffix = memberLocator.MemberName.ToLowerInvariant().Replace('.', '-');
		return $"{typeFullName.ToLowerInvariant()}.{memberTopicNameSuffix}";
	}

	protected override string FindTypeTopicName(TypeLocator typeLocator)
	{
		Always.RequiresNotNull(typeLocator, nameof(typeLocator));

		var typeFullName = typeLocator.TypeFullName;
		if (string.IsNullOrEmpty(typeFullName)) return null;

		return typeFullName.ToLowerInvariant();
	}
	#endregion

	#region Public Instance

	/// <summary>
	/// A ready-made instance built with the parameterless constructor, so it uses the shared .NET
	/// topic provider.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly DotNetGeneralizedHelpLinkProvider Instance = new DotNetGeneralizedHelpLinkProvider();
	#endregion
}

}
