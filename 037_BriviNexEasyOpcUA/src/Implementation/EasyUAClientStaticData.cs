using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Implementation;

/// <summary>
/// An instance of this type is used internally by the library.
/// </summary>
internal sealed class EasyUAClientStaticData
{
    /// <summary>
    /// Returns UAMonitoringParameters.Default itself, so any caller that gets this object receives
    /// the same instance as every other caller.
    /// </summary>
    [NotNull]
    internal static UAMonitoringParameters CreateMonitoringParameters()
    {
        return UAMonitoringParameters.Default;
    }

    /// <summary>
    /// Unlike CreateMonitoringParameters, every call builds a new UASubscriptionParameters object.
    /// </summary>
    [NotNull]
    internal static UASubscriptionParameters CreateSubscriptionParameters()
    {
        // The argument 0 is passed to the constructor as is.
        return new UASubscriptionParameters(0);
    }
    
    /// <summary>
    /// Parameters that may be substituted by the engine, but are still considered "Client".
    /// <br/>See <see cref="UAClient.AdaptableParameters"/> for details.
    /// </summary>
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(EasyUAClientAdaptableParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public EasyUAClientAdaptableParameters AdaptableParameters
    {
        get
        {
            return _adaptableParameters;
        }
        // The value is stored without any check here, whatever the attributes above declare.
        set
        {
            _adaptableParameters = value;
        }
    }
    /// <summary>
    /// Hidden from the debugger so only the AdaptableParameters property shows; it starts as
    /// EasyUAClientAdaptableParameters.Default until set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAClientAdaptableParameters _adaptableParameters = EasyUAClientAdaptableParameters.Default;

    /// <summary>
    /// Parameters shared by the client engine object.
    /// <br/>See <see cref="UAClient.SharedParameters"/> for details.
    /// </summary>
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof (EasyUAClientSharedParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public EasyUAClientSharedParameters SharedParameters
    {
        get
        {
            return _sharedParameters;
        }
        set
        {
            _sharedParameters = value;
        }
    }
    /// <summary>
    /// Hidden from the debugger so only the SharedParameters property shows; it starts as
    /// EasyUAClientSharedParameters.Default until set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAClientSharedParameters _sharedParameters = EasyUAClientSharedParameters.Default;

    /// <summary>
    /// Marked as used implicitly because nothing in this class calls it; its body checks nothing.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
