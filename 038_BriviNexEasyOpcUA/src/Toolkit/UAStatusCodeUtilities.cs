/*
 * Converts status codes between the OPC UA SDK's StatusCode and the toolkit's UAStatusCode by
 * carrying over only the numeric code.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    internal static class UAStatusCodeUtilities
    {
        [NotNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static UAStatusCode FromSdkStatusCode(Opc.Ua.StatusCode sdkStatusCode)
        {
            ContractUtils.EnsuresNotNullResult<UAStatusCode>();
            // Only the numeric Code is carried over into the new toolkit object.
            return new UAStatusCode(sdkStatusCode.Code);
        }
        [SecuritySafeCritical]
        public static Opc.Ua.StatusCode ToStatusCode([NotNull] UAStatusCode statusCode)
        {
            ContractUtils.RequiresNotNull(statusCode, "statusCode");
            // The SDK StatusCode constructor takes the raw 32-bit unsigned code, hence the cast.
            return new Opc.Ua.StatusCode((uint)statusCode.Code);
        }
    }
}
