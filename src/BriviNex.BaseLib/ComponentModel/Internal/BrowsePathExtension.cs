using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Extension methods for <see cref="BrowsePath"/>.
/// </summary>
[ComVisible(false)]
internal static class BrowsePathExtension
{
	/// <summary>
	/// Gets the browse path of the parent, i.e. the path without its last browse name.
	/// </summary>
	/// <param name="browsePath">The browse path (self); must not be empty (the root has no parent).</param>
	/// <returns>A new browse path, one level shorter.</returns>
	[NotNull]
	public static BrowsePath GetParentPath([NotNull] this BrowsePath browsePath)
	{
		Always.RequiresNotNull(browsePath, nameof(browsePath));
		Always.Requires(!browsePath.IsEmpty, nameof(browsePath));

		return new BrowsePath(browsePath.BrowseNames.Cast<string>().Take(browsePath.Length - 1));
	}
}
