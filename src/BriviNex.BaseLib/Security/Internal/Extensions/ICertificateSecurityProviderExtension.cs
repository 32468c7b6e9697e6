/*
 * Adds one extension method that checks an ICertificateSecurityProvider for null and wraps it in a
 * new MemoizingCertificateSecurityProvider.
 */
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal.Extensions
{
	[ComVisible(false)]
	public static class ICertificateSecurityProviderExtension
	{
	#region Public Extension Methods

		/// <summary>
		/// The return type is the concrete wrapper class, not the interface.
		/// </summary>
		[NotNull]
		public static MemoizingCertificateSecurityProvider Memoize([NotNull] this ICertificateSecurityProvider
			certificateSecurityProvider)
			=> new MemoizingCertificateSecurityProvider(
				Always.PassThroughNonNull(certificateSecurityProvider, nameof(certificateSecurityProvider)));

	#endregion
	}
}
