using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// Access to the underlying UA .NET Standard stack client object.
/// </summary>
/// <seealso cref="BriviNex.EasyOpc.UA.Stack.IUAClientStackAccess"/>
/// <seealso cref="BriviNex.EasyOpc.UA.Implementation.NetSdk.Client.NetSdkEasyUAClient"/>
internal class NetSdkEasyUAClientStackAccess : Stack.IUAClientStackAccess
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="netSdkClient">The underlying <see cref="NetSdkEasyUAClient"/> object.</param>
    public NetSdkEasyUAClientStackAccess([NotNull] NetSdkEasyUAClient netSdkClient)
    {
        _netSdkClient = netSdkClient;
    }

    [NotNull]
    private readonly NetSdkEasyUAClient _netSdkClient;

    #region Implementation of IUAClientStackAccess

    /// <inheritdoc/>
    public Stack.UAStackSessionInfo GetSessionInfo(UAEndpointDescriptor endpointDescriptor)
    {
        // The descriptor is not checked for null here, unlike in the other services; it goes
        // straight to the engine along with the current effective parameters and alias resolver.
        return _netSdkClient.ClientEngine.GetStackSessionInfo(endpointDescriptor,
            _netSdkClient.EffectiveAdaptableParameters, _netSdkClient.EffectiveAliasResolver);
    }

    #endregion
}
