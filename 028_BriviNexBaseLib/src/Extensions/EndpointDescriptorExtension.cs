using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.DataModeling.SoapModel.ServiceModel.Core;
using BriviNex.BaseLib.EndpointModel;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref = "EndpointDescriptor" /> class or interface.
    /// </summary>
    [ComVisible(false)]
    [SecuritySafeCritical]
    public static class EndpointDescriptorExtension
    {
        /// <summary>
        /// Converts an endpoint descriptor to a WCF <c>EndpointAddress</c>.
        /// </summary>
        /// <param name="objectDescriptor">
        /// The object descriptor, which contains the endpoint descriptor.
        /// </param>
        /// <returns>
        /// Endpoint address.
        /// </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EndpointAddress ToEndpointAddress(
            [NotNull] this EndpointDescriptor objectDescriptor)
        {
            // The descriptor is checked here so that a null fails with the parameter name instead
            // of deep inside the SOAP conversion.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(objectDescriptor, "objectDescriptor");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EndpointAddress>();

            // The conversion itself is delegated to the SOAP model; this method only adds the
            // contract checks and the non-null result guarantee.
            return objectDescriptor.ToSoapEndpointAddress();
        }
    }
}
