/*
 * Connection locking for a NetSdkEasyUAClient, done by forwarding each call to that client's
 * ClientEngine together with the client itself. LockConnection returns the engine's int handle.
 * UnlockConnection passes a handle straight to the same engine without checking it here.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// A NetSDK-based class implementing the
/// <see cref="BriviNex.EasyOpc.UA.Services.IEasyUAClientConnectionControl">IEasyUAClientConnectionControl</see>
/// interface.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[SurfacesPublicly(typeof(Services.IEasyUAClientConnectionControl))]
internal class NetSdkEasyUAClientConnectionControl : Services.IEasyUAClientConnectionControl
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="netSdkClient"></param>
    public NetSdkEasyUAClientConnectionControl([NotNull] NetSdkEasyUAClient netSdkClient)
    {
        _netSdkClient = netSdkClient;
    }

    /// <summary>
    /// The only state this class has; both methods reach the engine through this reference.
    /// </summary>
    [NotNull]
    private readonly NetSdkEasyUAClient _netSdkClient;

    #region Implementation of IEasyUAClientConnectionControl

    /// <inheritdoc/>
    public int LockConnection(UAEndpointDescriptor endpointDescriptor)
    {
        // Debug.Assert only fires in DEBUG builds.
        Debug.Assert(endpointDescriptor != null);
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // The effective parameters and alias resolver are read from the client on every call, so
        // settings changed between two locks apply to the second.
        var result = _netSdkClient.ClientEngine.LockConnection(_netSdkClient, endpointDescriptor,
            _netSdkClient.EffectiveAdaptableParameters, _netSdkClient.EffectiveAliasResolver);
        // Zero is the default int, so in debug builds this asserts that a lock never yields handle
        // 0.
        Debug.Assert(result != default); // Because we know we are running NetStd here.
        return result;
    }

    /// <inheritdoc/>
    public void UnlockConnection(int lockHandle)
    {
        // Unlike locking, unlocking passes no parameters or alias resolver, only the client and
        // the handle.
        _netSdkClient.ClientEngine.UnlockConnection(_netSdkClient, lockHandle);
    }

    #endregion
}
