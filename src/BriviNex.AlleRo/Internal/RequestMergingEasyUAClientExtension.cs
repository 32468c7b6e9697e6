using BriviNex.EasyOpc.UA.Plugins.Optimizer.Implementation;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// Provides the request merging decoration of <see cref="IEasyUAClient"/>.
/// </summary>
internal static class RequestMergingEasyUAClientExtension
{
	/// <summary>
	/// Gives a client that merges the read and browse requests made at the same time into fewer requests to the
	/// given client.
	/// </summary>
	[NotNull]
	public static IEasyUAClient WithRequestMerging([NotNull] this IEasyUAClient client) =>
		new RequestMergingEasyUAClient(client.PassThroughNonNull(nameof(client)));
}
