using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.Implementation.Native;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents
{
    /// <summary>
    /// Native (COM) AE client wrapper in the error-harmonizing position of the client chain.
    /// </summary>
    /// <remarks>
    /// <para>See <see cref="NativeErrorHarmonization"/>: only the messages of external (COM) exceptions are
    /// trimmed.</para>
    /// </remarks>
    internal class ErrorHarmonizingNativeEasyAEClient : ErrorTransformingEasyAEClient
    {
        public ErrorHarmonizingNativeEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        public override Exception TransformException(FunctionalList<Exception> reverseExceptionPath,
            Func<object, object> getDataItemFunction, int operandCount, [CallerMemberName] string methodOrEventName = "")
        {
            return NativeErrorHarmonization.TransformException(reverseExceptionPath.Head);
        }
    }
}
