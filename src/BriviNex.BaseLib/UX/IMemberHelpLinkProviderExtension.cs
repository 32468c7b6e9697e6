/*
 * Extension methods that wrap a member help link provider in a decorator. CheckLinks keeps only
 * links for which a remote file check succeeds, and Filter passes calls on only for members whose
 * component type namespace matches a regex pattern. Calls can be chained, each returning a new
 * provider around the previous one.
 */
namespace BriviNex.BaseLib.UX
{
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class IMemberHelpLinkProviderExtension
{
	// ------------------------------------------------------------------------
	#region Filtering and other changes
	// ------------------------------------------------------------------------

	[JetBrains.Annotations.NotNull]
	public static IMemberHelpLinkProvider CheckLinks([JetBrains.Annotations.NotNull] this IMemberHelpLinkProvider memberHelpLinkProvider)
	{
		return new LinkCheckingMemberHelpLinkProvider(memberHelpLinkProvider.PassThroughNonNull(nameof(memberHelpLinkProvider)));
	}

	[JetBrains.Annotations.NotNull]
	public static IMemberHelpLinkProvider Filter(
		[JetBrains.Annotations.NotNull] this IMemberHelpLinkProvider memberHelpLinkProvider,
		[JetBrains.Annotations.NotNull] string namespaceRegexPattern)
	{
		// Arguments go through PassThroughNonNull here because the filtering constructor stores
		// both without checking them.
		return new FilteringMemberHelpLinkProvider(
			memberHelpLinkProvider.PassThroughNonNull(nameof(memberHelpLinkProvider)),
			namespaceRegexPattern.PassThroughNonNull(nameof(namespaceRegexPattern)));
	}

	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------
}
}
