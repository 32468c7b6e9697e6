/*
 * Wraps an Alarms and Events client so that exceptions passing through it get extra diagnostic
 * detail. TransformException first hands the exception path to the shared client error enhancer,
 * together with the AE server descriptor analyzer. The lookup it passes resolves client-technology
 * keys itself and forwards other keys to the caller's delegate. Only when the enhancer reports a
 * first visit does it append the called method name and the global internal error and warning
 * counts to the head exception.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Analysis;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation
{
	[DisplayName("Error Enhancing Easy OPC-A&E Client")]
	[InheritTesters(false)]
	// ReSharper disable once ClassNeverInstantiated.Global
	internal class ErrorEnhancingEasyAEClient : ErrorTransformingEasyAEClient
	{
		#region Construction

		public ErrorEnhancingEasyAEClient([NotNull] IEasyAEClient innerClient)
			: base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
		{
		}

		#endregion

		#region Public Methods

		public override Exception TransformException(FunctionalList<Exception> reverseExceptionPath,
			Func<object, object> getDataItemFunction, int operandCount, [CanBeNull] string methodOrEventName = "")
		{
			Exception topException = reverseExceptionPath.Head;

			// A false result means this exception was already enhanced, so it is returned as is
			// and the method and counter details are not appended a second time.
			if (!InternalProcessError(reverseExceptionPath, key => GetDataItem(key, getDataItemFunction),
				methodOrEventName))
				return topException; // Already processed

			// An operandCount of -1 means no count; otherwise the count is appended in brackets,
			// so "Read" with 3 gives "Read[3]". A null name with -1 adds nothing.
			string description = methodOrEventName;
			if (operandCount != -1)
				description += $"[{operandCount}]";
			if (!string.IsNullOrEmpty(description))
				topException.AddDetail("The client method called (or event/callback invoked) was '" + description +
					"'.");

			// The global internal error and warning counts are appended only when at least one of
			// them is non-zero.
			if (DiagnosticsUtilities.TotalInternalErrorCount != 0 || DiagnosticsUtilities.TotalInternalWarningCount != 0)
			{
				topException.AddDetail($"Total internal error(s): {DiagnosticsUtilities.TotalInternalErrorCount}, total internal warning(s): {DiagnosticsUtilities.TotalInternalWarningCount}");
			}

			return topException;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// "NativeClient" loads the native client type from an assembly-qualified name at run time
		/// and returns null if that type cannot be loaded. "NetApiClient" returns the NetApi client
		/// service. Other keys, including non-string ones, go to the caller's delegate.
		/// </summary>
		[CanBeNull]
		private object GetDataItem([NotNull] object key, [NotNull] Func<object, object> baseGetDataItemFunction)
		{
			const string nativeClientFullName = "BriviNex.EasyOpc.Internal.Native.AlarmsAndEvents.NativeEasyAEClient, BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
			switch (key as string)
			{
				// Try to make the parameters to work out no matter which version is being used.
				case "NativeClient":
					Type type = TypeUtilities.SafeGetType(nativeClientFullName);
					if (type != null)
						return GetService(type);
					break;
				case "NetApiClient":
					return GetService(typeof(Implementation.NetApi.AlarmsAndEvents.NetApiEasyAEClient));
				default:
					return baseGetDataItemFunction(key);
			}
			// We don't have that technology
			return null;
		}

		private bool InternalProcessError([NotNull, ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
			[NotNull] Func<object, object> getDataItemFunction, [NotNull] string methodOrEventName)
		{
			return ClientErrorEnhancement.ProcessError(reverseExceptionPath, getDataItemFunction, methodOrEventName,
				AEServerDescriptorValueAnalyzer.Instance);
		}

		#endregion
	} // class ErrorEnhancingEasyAEClient

} // namespace BriviNex.EasyOpc.Implementation
