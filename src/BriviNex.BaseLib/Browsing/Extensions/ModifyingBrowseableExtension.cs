using System.Collections.Generic;

namespace BriviNex.BaseLib.Browsing.Extensions;

/// <summary>
/// Extension methods for modifying the nodes of a browseable.
/// </summary>
[ComVisible(false)]
public static class ModifyingBrowseableExtension
{
	/// <summary>
	/// Returns a browseable that applies the given action to each node the browseable returns.
	/// </summary>
	[NotNull]
	public static IBrowseable ModifyNodes([NotNull] this IBrowseable browseable, [NotNull] Action<object> modifyNode)
		=> new ModifyingBrowseable(browseable, modifyNode);

	/// <summary>
	/// Presents the leaves of the given types as branches (<paramref name="transformDerivedTypes"/> also transforms leaves
	/// whose types derive from, or implement, the given types).
	/// </summary>
	[NotNull]
	public static LeavesToBranchesBrowseable LeavesToBranches([NotNull] this IBrowseable browseable,
		[NotNull, ItemNotNull] IEnumerable<Type> types, bool keepOriginalLeaves = false, bool cacheBase = false, bool transformDerivedTypes = true)
	{
		Always.RequiresNotNull(browseable, nameof(browseable));
		return new LeavesToBranchesBrowseable(cacheBase ? browseable.Cache() : browseable, types, keepOriginalLeaves, transformDerivedTypes);
	}
}
