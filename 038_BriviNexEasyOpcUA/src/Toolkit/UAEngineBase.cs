/*
 * Sets up tracing for the OPC UA SDK's Utils class and declares static helpers that the toolkit
 * uses to wrap SDK calls and SDK callbacks. InitializeSdk reads a trace configuration section only
 * when the trace switch is on; otherwise it sets the SDK trace mask to zero. The PerformSdkAction
 * and SdkCallbackEnvelope overloads all take a name and the delegate to run. Some also take a
 * disposable factory, a details string, or prolog and epilog delegates. Each helper requires its
 * reference arguments to be non-null before doing anything else.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Internal.Instrumentation.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a UA engine base.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UAEngineBase
    {
        private static int _internalErrorCount;

        // SDK initialization

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        public static void InitializeSdk()
        {
            // The switch chooses between two paths. When it is on, the settings come from the
            // named configuration section. When it is off, the mask is cleared, so the SDK emits
            // no trace categories whatever the configuration says.
            if (TraceSdkSwitch.Enabled)
            {
                // The section type must be a class with a parameterless constructor, as
                // GetConfigurationSection requires. A null result means there is no usable
                // section.
                SdkTraceSection sdkTrace = GetConfigurationSection<SdkTraceSection>("BriviNex.EasyOpc.UA.Toolkit.SdkTrace");
                // If the section is missing, the SDK trace settings are left as they were even
                // though the switch is on. DeleteOnLoad is an integer flag: any non-zero value (1,
                // 2, -1) becomes true. TraceOutput is cast straight to Utils.TraceOutput, so its
                // number must match a member of that enum.
                if (sdkTrace != null)
                {
                    // File name
                    Utils.SetTraceLog(sdkTrace.OutputFilePath, sdkTrace.DeleteOnLoad != 0);
                    // Trace output
                    Utils.SetTraceOutput((Utils.TraceOutput)sdkTrace.TraceOutput);
                    // Trace flags
                    Utils.SetTraceMask(sdkTrace.TraceMasks);
                }
            }
            else
            {
                // A mask of 0 selects no trace categories, so nothing is traced while the switch
                // is off.
                Utils.SetTraceMask(0);
            }
        }

        // Helpers

        internal static void InternalError([NotNull] string message)
        {
            // A null message fails this contract check. InternalWarning below has the same single
            // precondition.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }
        internal static void InternalWarning([NotNull] string message)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// PerformGuardedOperation carries a name for the operation and the action to run, and both
        /// must be non-null. The CA1031 suppression attached to it concerns catching general
        /// exception types.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static void PerformGuardedOperation([NotNull] string name, [NotNull] Action action)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(action, nameof(action));
        }

        /// <summary>
        /// The four PerformSdkAction overloads share a call type and a name. They differ in what
        /// else they take: an IDisposable factory, a details string, or prolog and epilog delegates
        /// that receive a Call. The Exception result is marked CanBeNull and DoNotIgnoreValue, so
        /// callers are expected to check it rather than discard it.
        /// </summary>
        [CanBeNull]
        [BaseLib.Annotations.DoNotIgnoreValue]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static Exception PerformSdkAction(UASdkCallType callType, [NotNull] Func<IDisposable> usingFunction, [NotNull] string name, [NotNull] Action sdkAction)
        {
            // The factory is checked before the name and the action, so a call with several null
            // arguments reports the factory first.
            ContractUtils.RequiresNotNull(usingFunction, nameof(usingFunction));
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(sdkAction, nameof(sdkAction));
            return null;
        }

        [CanBeNull]
        [BaseLib.Annotations.DoNotIgnoreValue]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static Exception PerformSdkAction(UASdkCallType callType, [NotNull] string name, [NotNull] Action sdkAction)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(sdkAction, nameof(sdkAction));
            return null;
        }

        [CanBeNull]
        [BaseLib.Annotations.DoNotIgnoreValue]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static Exception PerformSdkAction(UASdkCallType callType, [NotNull] string name, [NotNull] string details, [NotNull] Action sdkAction)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(details, nameof(details));
            ContractUtils.RequiresNotNull(sdkAction, nameof(sdkAction));
            return null;
        }

        /// <summary>
        /// The prolog and epilog delegates are both mandatory here. A caller with nothing to do
        /// before or after the action must pass an empty delegate, not null.
        /// </summary>
        [CanBeNull]
        [BaseLib.Annotations.DoNotIgnoreValue]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static Exception PerformSdkAction(UASdkCallType callType, [NotNull] string name, [NotNull] Action<Call> prolog, [NotNull] Action<Call> epilog, [NotNull] Action sdkAction)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(prolog, nameof(prolog));
            ContractUtils.RequiresNotNull(epilog, nameof(epilog));
            ContractUtils.RequiresNotNull(sdkAction, nameof(sdkAction));
            return null;
        }

        /// <summary>
        /// The SdkCallbackEnvelope overloads take the same argument shapes as the first three
        /// PerformSdkAction overloads: a using factory, a plain name, or a name with details.
        /// Unlike those overloads, they return nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static void SdkCallbackEnvelope([NotNull] Func<IDisposable> usingFunction, [NotNull] string name, [NotNull] Action callback)
        {
            ContractUtils.RequiresNotNull(usingFunction, nameof(usingFunction));
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(callback, nameof(callback));
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static void SdkCallbackEnvelope([NotNull] string name, [NotNull] Action callback)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(callback, nameof(callback));
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        internal static void SdkCallbackEnvelope([NotNull] string name, [NotNull] string details, [NotNull] Action callback)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(details, nameof(details));
            ContractUtils.RequiresNotNull(callback, nameof(callback));
        }

        /// <summary>
        /// The format string is marked LocalizationRequired, and the format, exception and name are
        /// all required.
        /// </summary>
        [NotNull]
        private static string FormatErrorMessage([NotNull] [LocalizationRequired] string format, [NotNull] Exception exception, [NotNull] string name)
        {
            ContractUtils.RequiresNotNull(format, nameof(format));
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            ContractUtils.RequiresNotNull(name, nameof(name));
            // The postcondition declares the formatted message is never null, which matches the
            // NotNull attribute on the method.
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Maps a call type to a call-area string, with a declared non-null result.
        /// </summary>
        [NotNull]
        private static string GetCallArea(UASdkCallType callType)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Holds four call-area constants in this fixed order: Sdk, SdkMethod, SdkTarget,
        /// SdkEnvironment. Being static readonly, the array reference cannot be replaced, but its
        /// elements can still be assigned.
        /// </summary>
        [NotNull]
        private static readonly string[] CallAreaArray = { CallAreas.Sdk, CallAreas.SdkMethod, CallAreas.SdkTarget, CallAreas.SdkEnvironment };

        /// <summary>
        /// The result may be null, and InitializeSdk treats null as "no trace configuration" and
        /// skips every Utils setter.
        /// </summary>
        [CanBeNull]
        private static T GetConfigurationSection<T>([NotNull] string sectionName) where T : class, new()
        {
            ContractUtils.RequiresNotNull(sectionName, nameof(sectionName));
            return default;
        }
    }
}
