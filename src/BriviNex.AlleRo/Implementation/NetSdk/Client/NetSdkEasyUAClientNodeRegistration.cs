/*
 * Node registration for a NetSdkEasyUAClient, done by forwarding to that client's ClientEngine and
 * passing the client along. Registration hands the engine the argument array plus the client's
 * current effective parameters and alias resolver, and returns the engine's int array unchanged.
 * Unregistration turns the given handle sequence into an array and passes it on with only the
 * client. The class keeps no state of its own beyond the client reference.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// A NetSDK-based class implementing the
/// <see cref="BriviNex.EasyOpc.UA.Services.IEasyUAClientNodeRegistration">IEasyUAClientNodeRegistration</see>
/// interface.
/// </summary>
#pragma warning disable xUnit1013 // Public method should be marked as test
[SurfacesPublicly(typeof(Services.IEasyUAClientNodeRegistration))]
[SurfacesPublicly(typeof(Services.ComTypes._EasyUAClientNodeRegistration))]
#pragma warning restore xUnit1013 // Public method should be marked as test
internal class NetSdkEasyUAClientNodeRegistration : Services.IEasyUAClientNodeRegistration
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="netSdkClient"></param>
    public NetSdkEasyUAClientNodeRegistration([NotNull] NetSdkEasyUAClient netSdkClient)
    {
        _netSdkClient = netSdkClient;
    }

    /// <summary>
    /// All engine access goes through this reference.
    /// </summary>
    [NotNull]
    private readonly NetSdkEasyUAClient _netSdkClient;

    #region Implementation of IEasyUAClientNodeRegistration

    /// <inheritdoc/>
    public int[] RegisterMultipleNodes(OperationModel.UANodeArguments[] nodeArgumentsArray)
    {
        // This assert checks only the array reference itself, and only in DEBUG builds.
        Debug.Assert(nodeArgumentsArray != null);
        Always.RequiresAllNotNull(nodeArgumentsArray, nameof(nodeArgumentsArray));

        // The parameters and resolver are read from the client at each call rather than cached in
        // this object.
        return _netSdkClient.ClientEngine.RegisterNodes(_netSdkClient, nodeArgumentsArray,
            _netSdkClient.EffectiveAdaptableParameters, _netSdkClient.EffectiveAliasResolver);
    }

    /// <inheritdoc/>
    public void UnregisterMultipleNodes(IEnumerable<int> handlesToUnregister)
    {
        // Elements need no null check because int is a value type.
        Debug.Assert(handlesToUnregister != null);
        Always.RequiresNotNull(handlesToUnregister, nameof(handlesToUnregister));

        // ToArray enumerates the sequence exactly once, here, so a lazy or one-shot sequence is
        // fully read before the engine sees it. An empty sequence reaches the engine as an empty
        // array.
        _netSdkClient.ClientEngine.UnregisterNodes(_netSdkClient, handlesToUnregister.ToArray());
    }

    #endregion
}
