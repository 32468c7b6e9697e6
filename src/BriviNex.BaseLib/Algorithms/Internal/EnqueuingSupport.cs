namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// The default support for the enqueuing feature.
/// </summary>
[ComVisible(false)]
public sealed class EnqueuingSupport : IEnqueuingSupport
{
	/// <summary>
	/// The default instance.
	/// </summary>
	[NotNull]
	public static readonly EnqueuingSupport Default = new EnqueuingSupport();

	private EnqueuingSupport()
	{
	}
}
