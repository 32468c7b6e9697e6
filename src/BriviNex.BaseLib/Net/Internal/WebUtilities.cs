using System;
using System.Net;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Extensions;

namespace BriviNex.BaseLib.Net.Internal
{
	/// <summary>
	/// Contains utility methods for World Wide Web.
	/// </summary>
	[ComVisible(false)]
	public static class WebUtilities
	{
		#region Public Methods

		/// <summary>
		/// Determines whether a remote file exists.
		/// </summary>
		/// <param name="urlString">URL of a remote file.</param>
		/// <returns>True or false.</returns>
		public static bool RemoteFileExists([NotNull] string urlString)
		{
			Always.RequiresNotNull(urlString, nameof(urlString));

			// Non-HTTP schemes such as file or ftp create a request that is not HttpWebRequest, so
			// the cast yields null and the method returns false.
			var httpWebRequest = WebRequestUtilities.SafeCreate(urlString) as HttpWebRequest;
			if (httpWebRequest == null)
				return false;

			// Creation errors and request errors both end as false, so a missing file cannot be
			// told apart from a network failure.
			return httpWebRequest.TestHeadMethodSuccess(); // If the check fails for some reason, return false
		}

		/// <summary>
		/// Determines whether a remote file exists.
		/// </summary>
		/// <param name="url">The URL of a remote file.</param>
		/// <returns>True or false.</returns>
		public static bool RemoteFileExists([NotNull] Uri url)
		{
			Always.RequiresNotNull(url, nameof(url));

			var httpWebRequest = WebRequestUtilities.SafeCreate(url) as HttpWebRequest;
			if (httpWebRequest == null)
				return false;

			return httpWebRequest.TestHeadMethodSuccess(); // If the check fails for some reason, return false
		}

		#endregion
	}
}
