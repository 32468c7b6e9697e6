using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
#region Type SksSecurityKeySourceProvider

/// <summary>
/// Represents a security key source provider based on the OPC UA PubSub SecurityKeys service.
/// </summary>
/// <seealso cref="ISecurityKeySourceProvider" />
internal class SksSecurityKeySourceProvider : ISecurityKeySourceProvider
{
    [NotNull]
    private readonly IEasyUAPublishSubscribeClient _publishSubscribeClient;

    /// <summary>
    /// Initializes a new instance of the <see cref="SksSecurityKeySourceProvider"/> class.
    /// </summary>
    /// <param name="publishSubscribeClient">The publish subscribe client.</param>
    public SksSecurityKeySourceProvider([NotNull] IEasyUAPublishSubscribeClient publishSubscribeClient)
    {
        _publishSubscribeClient = publishSubscribeClient;
    }

    public ValueResult<ISecurityKeySource> CreateSecurityKeySource(ResourceDescriptor resourceDescriptor,
        string securityGroupId)
    {
        // Only endpoint descriptors can name a key service; any other descriptor kind gets no
        // source.
        var endpointDescriptor = resourceDescriptor as UAEndpointDescriptor;
        if (endpointDescriptor == null)
        {
            // Returns a null result, not a failed one, so callers must check for null before
            // reading Succeeded.
            return null;
        }

        // Creating the source does not contact the service; errors appear only when keys are
        // requested.
        return ValueResult.Success<ISecurityKeySource>(new SksSecurityKeySource(
            _publishSubscribeClient.AccessReadOnlySecurityKeyService(endpointDescriptor), securityGroupId));
    }
}
#endregion
}
