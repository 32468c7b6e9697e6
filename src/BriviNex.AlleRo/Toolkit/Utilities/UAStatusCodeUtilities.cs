/*
 * Converts status codes both ways between the SDK StatusCode and UAStatusCode by passing the
 * numeric code to the other type's constructor.
 */
using Opc.Ua;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class UAStatusCodeUtilities
{
    [NotNull]
    public static UAStatusCode FromSdkStatusCode(StatusCode sdkStatusCode)
    {
        return new UAStatusCode(sdkStatusCode.Code);
    }

    public static StatusCode ToStatusCode([NotNull] UAStatusCode statusCode)
    {
        return new StatusCode(statusCode.InternalCode);
    }

}

}
