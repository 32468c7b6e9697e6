using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Schema;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Net.Extensions
{
	/// <summary>
	/// Contains extension methods for <see cref="System.Net.WebClient"/>.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public static class WebClientExtension
	{
		#region Public Extension Methods

		/// <summary>
		/// Tries to open a readable stream to the data resource.
		/// </summary>
		/// <param name="webClient">The object.</param>
		/// <param name="address">The URI to open for reading.</param>
		/// <param name="stream">Receives the stream that is used to read the data sent by the resource.</param>
		/// <returns>
		/// The error that occurred when this method was invoked;
		/// or null if this method completed successfully.
		/// </returns>
		[CanBeNull]
		public static Exception TryOpenRead([NotNull] this WebClient webClient, [NotNull] Uri address, [CanBeNull] out Stream stream)
		{
			Always.RequiresNotNull(webClient, nameof(webClient));
			Always.RequiresNotNull(address, nameof(address));

			stream = null;
			try
			{
				// Only WebException is converted into a return value; other exceptions from
				// OpenRead still propagate.
				stream = webClient.OpenRead(address);
			}
			catch (WebException exception)
			{
				return exception;
			}
			return null;
		}

		#endregion
	}
}
