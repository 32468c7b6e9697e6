using System;
using System.Net;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Net.Extensions
{
	/// <summary>
	/// Contains extension methods for <see cref="System.Net.HttpWebRequest"/>.
	/// </summary>
	internal static class HttpWebRequestExtension
	{
		#region Public Extension Methods

		/// <summary>
		/// Tests the given HTTP web request for getting a HEAD.
		/// </summary>
		/// <returns>The operation result.</returns>
		[NotNull]
		public static ValueResult<bool> HeadMethodSuccess([NotNull] this HttpWebRequest httpWebRequest)
        {
			// Transport and HTTP errors come back as a failure result rather than being thrown.
			Exception exception = httpWebRequest.TryHeadMethod(out HttpWebResponse httpWebResponse);
			if (exception != null)
				return ValueResult.Failure<bool>(exception);
			// Only 200 counts as success; other 2xx or 3xx codes that reach here give a successful
			// result with the value false.
			return ValueResult.Success(httpWebResponse.StatusCode == HttpStatusCode.OK);
		}

		/// <summary>
		/// Tests the given HTTP web request for getting a HEAD.
		/// </summary>
		/// <returns>True or false.</returns>
		public static bool TestHeadMethodSuccess([NotNull] this HttpWebRequest httpWebRequest)
        {
			ValueResult<bool> result = httpWebRequest.HeadMethodSuccess();
            // Collapses a failed request and a non-200 status into the same false.
            return result.Succeeded && result.Value;
		}

		/// <summary>
		/// Tries to perform the HEAD method on the given HTTP web request.
		/// </summary>
		/// <param name="httpWebRequest">The HTTP web request.</param>
		/// <param name="httpWebResponse">Receives the HTTP web response.</param>
		/// <returns>
		/// The error that occurred when this method was invoked;
		/// or null if this method completed successfully.
		/// </returns>
		[CanBeNull]
		public static Exception TryHeadMethod([NotNull] this HttpWebRequest httpWebRequest, [CanBeNull] out HttpWebResponse httpWebResponse)
		{
			httpWebResponse = null;
			// This changes the caller's request object, which keeps HEAD as its method afterwards.
			httpWebRequest.Method = "HEAD";
			Exception exception = httpWebRequest.TryGetResponse(out WebResponse webResponse);
			if (exception != null)
				return exception;
			httpWebResponse = (HttpWebResponse) webResponse;
			// The response is closed before it is returned to free the connection, so callers may
			// read only its status and headers, not its body.
			httpWebResponse.Close();
			return null;
		}

		#endregion
	}
}
