using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua.Configuration;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// A class to keep the data of an engine (client or server).
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class UAClientServerEngineRecord
{
    /// <summary>
    /// Set once in the constructor and never reassigned, so the getter always returns the instance
    /// passed in.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly ApplicationInstance _sdkApplicationInstance;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sdkApplicationInstance">Underlying UA .NET SDK application instance.</param>
    public UAClientServerEngineRecord([NotNull] ApplicationInstance sdkApplicationInstance)
    {
        // Rejects null up front, so the property can be annotated NotNull without checks at each
        // use.
        Always.RequiresNotNull(sdkApplicationInstance, nameof(sdkApplicationInstance));
        _sdkApplicationInstance = sdkApplicationInstance;
    }

    /// <summary>
    /// Underlying UA .NET SDK application instance.
    /// </summary>
    [NotNull]
    public ApplicationInstance SdkApplicationInstance
    {
        [Pure]
        get { return _sdkApplicationInstance; }
    }

    /// <summary>
    /// Empty invariant hook; the record holds no state beyond the readonly instance, so there is
    /// nothing to check.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
