/*
 * Maps SDK service exceptions to toolkit exception types. FromSdkServiceResultException requires
 * an exception that carries a Result. GetSdkExceptionTransformedToHost walks the inner-exception
 * chain past wrappers that duplicate the outer exception, then asks TransformSdkExceptionToHost to
 * convert the first distinct one, and returns that exception unchanged when no transform applies.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics.Contracts;
	using System.Security;
	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.UA.Engine;

	internal static class UAServiceExceptionUtilities
	{
		[NotNull]
		[SecuritySafeCritical]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		internal static UAServiceException FromSdkServiceResultException([NotNull] ServiceResultException sdkServiceResultException)
		{
			ContractUtils.RequiresNotNull(sdkServiceResultException, "sdkServiceResultException");
			// Checked after the null check, since reading Result on a null argument would fail
			// with NullReferenceException instead of a contract failure.
			Contract.Requires<ArgumentException>(sdkServiceResultException.Result != null, "The Result must be specified in the ServiceResultException.");
			ContractUtils.EnsuresNotNullResult<UAServiceException>();
			return null;
		}

		[CanBeNull]
		private static Exception GetSdkExceptionTransformedToHost([CanBeNull] Exception exception, [CanBeNull] Exception outerException)
		{
			// Until it's different
			for (;;)
			{
				// Argument check
				if (exception == null)
					return null;

				// If the exception and its outer exception have the same contents, 
				// go one level deeper, and try again.
				// ReSharper disable once PossibleNullReferenceException
				if (outerException != null && exception.GetType() == outerException.GetType() &&
					exception.HelpLink == outerException.HelpLink && exception.Message == outerException.Message &&
					exception.Source == outerException.Source)
				{
					// For example, if the outer exception and this one share type, Message, Source
					// and HelpLink, they count as one. The loop then moves to the InnerException
					// and compares it again with the same outerException, so a run of identical
					// copies is skipped until a distinct exception or null is reached.
					exception = exception.InnerException;
					continue;
				}

				// Transform
				Exception transformedException;
				// The transform is asked with UASdkCallType.Target. When it reports no match, the
				// unwrapped exception itself is returned, so the caller always gets either a
				// converted exception or the original.
				if (!TransformSdkExceptionToHost(exception, UASdkCallType.Target, out transformedException))
					return exception;
				return transformedException;
			}
		}
	}
}
