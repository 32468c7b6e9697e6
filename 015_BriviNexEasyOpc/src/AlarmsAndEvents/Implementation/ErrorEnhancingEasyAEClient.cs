#if COM_IS_SUPPORTED

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// Implementation of the OPC Alarms&amp;Events client that enhances the exception information
/// transformed by the <see cref="ErrorTransformingEasyAEClient" /> to other wrapper.
/// </summary>
[DisplayName("Error Enhancing Easy OPC-A&E Client")]
[InheritTesters(false)]
internal class ErrorEnhancingEasyAEClient : ErrorTransformingEasyAEClient
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorEnhancingEasyAEClient"/>.
    /// </summary>
    /// <param name="innerClient">An instance of an OPE Alarms&amp;Events client that will be wrapped by this newly
    ///  created one.</param>
    public ErrorEnhancingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    public override Exception TransformException(Exception exception, Func<object, object> getDataItemFunction, int operandCount,
        string methodOrEventName = "")
    {
        if (!InternalProcessError(exception, key => this.GetDataItem(key, getDataItemFunction), methodOrEventName))
            return exception;
        string description = methodOrEventName;

        if (operandCount != -1)
            description += $"[{operandCount}]";

        if (!String.IsNullOrEmpty(description))
            exception.AddDetail($"The client method called (or event/callback invoked) was '{description}'.");

        return exception;
    }

    [CanBeNull]
    private object GetDataItem([NotNull] object key, [NotNull] Func<object, object> baseGetDataItemFunction)
    {
        string keyAsString = key as string;
        if (keyAsString == "NetApiClient")
            return this.GetService(typeof(NetApiEasyAEClient));

        return baseGetDataItemFunction(key);
    }

    private bool InternalProcessError([NotNull] Exception exception, [NotNull] Func<object, object> getDataItemFunction, [NotNull] string methodOrEventName)
    {
        return ClientErrorEnhancement.ProcessError(exception, getDataItemFunction, methodOrEventName, exception);
    }
}

}

#endif
