namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides the legal notices of a piece of software and of the artifacts it consists of.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ILegalInfoProvider
{
	/// <summary>
	/// Gets the legal notices.
	/// </summary>
	/// <param name="artifactsScanned">
	/// The artifacts already scanned; the provider adds those it scans, and skips those present.
	/// </param>
	/// <returns>The legal notices.</returns>
	[NotNull]
	[ItemNotNull]
	IEnumerable<string> GetNotices([NotNull] ISet<object> artifactsScanned);
}
