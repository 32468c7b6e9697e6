using System.Net.Http;
using System.Threading.Tasks;

namespace BriviNex.BaseLib.Net.Http;

/// <summary>
/// Facilities relating to <see cref="HttpClientHandler"/>.
/// </summary>
[ComVisible(false)]
public static class HttpClientHandlerUtilities
{
	/// <summary>
	/// Lazy caches the result of the probe below, so the network attempt runs at most once per
	/// process.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<bool> LazyIsCustomCertificateValidationSupported = new(GetIsCustomCertificateValidationSupported);

	/// <summary>
	/// Gets a value indicating whether custom certificate validation is supported.
	/// </summary>
	/// <remarks>
	/// Custom validation is not supported on <i>macOS</i> (at least up to .NET 8.0).
	/// Reference: <i>https://github.com/dotnet/runtime/issues/75931</i>
	/// </remarks>
	/// <include file='../../Standard/DocExamples.xml' path='doc/examples/example[@id="AECE6209-4792-4C8C-98D1-5DEE490F2A19"]/*' />
	public static bool IsCustomCertificateValidationSupported => LazyIsCustomCertificateValidationSupported.Value;

	/// <summary>
	/// The probe sends a request to a local port and only checks whether the callback setup raises
	/// PlatformNotSupportedException.
	/// </summary>
	private static bool GetIsCustomCertificateValidationSupported()
	{
		var handler = new HttpClientHandler();
		// The callback rejects every certificate; its result does not matter, only whether setting
		// it is supported.
		handler.ServerCertificateCustomValidationCallback = static (_, _, _, _) => false;

		var client = new HttpClient(handler);
		#pragma warning disable CA2234
		using Task<HttpResponseMessage> task = client.PostAsync("https://127.0.0.1:65535", new ByteArrayContent([]));
		#pragma warning restore CA2234
		// Connection failures and rejected certificates also end up in an AggregateException and
		// still count as supported.
		try
		{
			task.Wait();
		}
		catch (AggregateException exception)
		{
			// Only a PlatformNotSupportedException that is the direct inner exception reports no
			// support.
			if (exception.InnerException is PlatformNotSupportedException)
			{
				return false;
			}
		}

		return true;
	}
}
