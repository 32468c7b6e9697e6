using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.Implementation.Native;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.Implementations.Native.DataAccess
{
    /// <summary>
    /// Native (COM) DA client wrapper in the error-harmonizing position of the client chain.
    /// </summary>
    /// <remarks>
    /// <para>The native client reports COM errors (HRESULTs) already in the form the EasyDAClient throws, so
    /// the only harmonization is trimming trailing whitespace from the messages of external (COM)
    /// exceptions along the inner-exception chain, as the .NET API counterpart does.</para>
    /// </remarks>
    internal class ErrorHarmonizingNativeEasyDAClient : ErrorTransformingEasyDAClient
    {
        public ErrorHarmonizingNativeEasyDAClient([NotNull] IEasyDAClient innerClient)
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
