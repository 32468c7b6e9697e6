/*
 * Validates exceptions and server descriptors for NetApi-based clients. TryCheckException throws
 * coding errors, and for "other" methods throws every error, returning the rest to the caller.
 * TryCheckServerDescriptor returns a NotSupportedException, rather than throwing it, when the
 * descriptor's technology lies outside the client's supported set.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
	internal static class INetApiEasyClientExtension
	{
		[CanBeNull]
		public static Exception TryCheckException([NotNull] this INetApiEasyClient netApiEasyClient,
			[CanBeNull] Exception exception, bool isOtherMethod = false)
		{
			if (exception == null)
				return null;
			if (IsCodingError(exception))
			{
				// Coding errors are thrown as an InvalidOperationException that wraps the
				// original, whatever isOtherMethod is, because they are checked first.
				throw new InvalidOperationException(exception.Message, exception).SetErrorId("BriviNex.{25252573}");
			}
			if (isOtherMethod)
			{
				throw new OpcException(
					string.Format(CultureInfo.CurrentCulture, Resource1.INetApiEasyClientExtension_CheckException_OPCExceptionMessage_TextFormat,
						netApiEasyClient.Name, exception.Message), exception).SetErrorId("BriviNex.{D243B2A0}");
			}
			return exception;
		}

		[CanBeNull]
		public static Exception TryCheckServerDescriptor([NotNull] this INetApiEasyClient netApiEasyClient,
			[NotNull] ServerDescriptor serverDescriptor)
		{
			OpcTechnologies technology = serverDescriptor.Technology;
			// Technologies are bit flags, and any shared bit counts as supported. A single
			// technology passes if the client's set contains it.
			if ((technology & netApiEasyClient.SupportedTechnologies) == 0)
				return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
					Resource1.INetApiEasyClientExtension_CheckServerDescriptor_NotSupportedTechnology_TextFormat,
					netApiEasyClient.Name, technology)).SetErrorId("BriviNex.{8D26FAC0}");
			return null;
		}

		public static bool IsCodingError([CanBeNull] Exception exception)
		{
			if (exception == null)
				return false;
			// General types
			if (exception is NullReferenceException)
				return true;
			// Argument exceptions include also ArgumentNullException
			if (exception is ArgumentException)
				return true;
			return false;
		}
	} // class INetApiEasyClientExtension

} // namespace BriviNex.EasyOpc.Implementation.NetApi
