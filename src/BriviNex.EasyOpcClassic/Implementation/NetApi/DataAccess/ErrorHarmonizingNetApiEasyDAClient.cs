using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.BaseLib.Collections.Generic;


namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{

/// <summary>
/// .NET API DA client that harmonizes OPC errors for .NET API DA servers.
/// </summary>
/// <remarks>
/// <para>Assumptions about which DA error codes may be returned by the server are not valid in general.
/// This object modifies error codes of the exceptions this client throws.</para>
/// </remarks>
internal class ErrorHarmonizingNetApiEasyDAClient : ErrorTransformingEasyDAClient
{
    // -------------
    // Constructors
    // -------------

    public ErrorHarmonizingNetApiEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    // ---------------
    // Protected ends
    // ---------------

    public override Exception TransformException(FunctionalList<Exception> reverseExceptionPath,
        Func<object, object> getDataItemFunction, int operandCount, string methodOrEventName = "")
    {
        // The operand count is not passed on; the shared NetApiErrorHarmonization logic only takes
        // the exception path, the data-item accessor and the method or event name.
        return NetApiErrorHarmonization.TransformException(reverseExceptionPath, getDataItemFunction, methodOrEventName);
    }
}

} // namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
