/*
 * Provides two extension methods that each check an ICertificateSecurityInteraction for null and
 * wrap it in a new object, one a MemoizingCertificateSecurityInteraction, the other a
 * SynchronizingCertificateSecurityInteraction.
 */
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal.Extensions
{
	[ComVisible(false)]
	public static class ICertificateSecurityInteractionExtension
	{
	#region Public Extension Methods

		/// <summary>
		/// A null argument fails in Always.PassThroughNonNull before any wrapper is built.
		/// </summary>
		[NotNull]
		public static ICertificateSecurityInteraction Memoize([NotNull] this ICertificateSecurityInteraction certificateSecurityInteraction) =>
			new MemoizingCertificateSecurityInteraction(Always.PassThroughNonNull(certificateSecurityInteraction, nameof(certificateSecurityInteraction)));

		/// <summary>
		/// Each call builds a fresh wrapper, so calling it twice nests two wrappers.
		/// </summary>
		[NotNull]
		public static ICertificateSecurityInteraction Synchronize([NotNull] this ICertificateSecurityInteraction certificateSecurityInteraction)
			=> new SynchronizingCertificateSecurityInteraction(
				Always.PassThroughNonNull(certificateSecurityInteraction, nameof(certificateSecurityInteraction)));

	#endregion
	}
}
