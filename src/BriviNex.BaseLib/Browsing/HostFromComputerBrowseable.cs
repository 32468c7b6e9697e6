namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that takes a <see cref="System.Net.IPHostEntry"/> as a branch and transforms it into a <see cref="HostInformation"/> node.
/// </summary>
[ComVisible(false)]
public class HostFromComputerBrowseable : ObjectTransformerBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerBrowseable">The inner browseable to be wrapped by this browseable.</param>
	public HostFromComputerBrowseable([NotNull] IBrowseable innerBrowseable)
		: base(Always.PassThroughNonNull(innerBrowseable, nameof(innerBrowseable)), new HostToComputerBrowseNodeTransformer())
	{
	}
}
