/*
 * Keeps one shared-parameters object for the server. The field starts at the engine's default
 * instance, and the property reads or replaces it. The attributes on the property describe null as
 * invalid and list the types accepted for it.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Holds static values for EasyUAServer.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal sealed class EasyUAServerStaticData
{
    #region Properties

    [PropertyBehavior(true)] [NotNull]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAServerSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(BriviNex.EasyOpc.UA.Engine.EasyUAServerSharedParameters))]
    public BriviNex.EasyOpc.UA.Engine.EasyUAServerSharedParameters SharedParameters
    {
        get => _sharedParameters;
        set => _sharedParameters = value;
    }

    #endregion

    #region ObjectInvariant

    /// <summary>
    /// The body is empty, so it enforces nothing; the annotation marks it as used even though no
    /// shown code calls it.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Data
    /// <summary>
    /// Starting from the default instance means the getter returns a usable object even if the
    /// setter is never called.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Engine.EasyUAServerSharedParameters _sharedParameters = Engine.EasyUAServerSharedParameters.Default;
    #endregion
}

}
