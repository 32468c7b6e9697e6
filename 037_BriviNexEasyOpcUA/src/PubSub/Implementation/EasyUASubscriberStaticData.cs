using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// An "abstract" class, encapsulating those static data (properties) of the 
/// <see cref="BriviNex.EasyOpc.UA.PubSub.EasyUASubscriber">EasyUASubscriber</see> class, 
/// that are not specific to individual instances.
/// </summary>
internal sealed class EasyUASubscriberStaticData
{
    /// <summary>
    ///     Adaptable parameters.
    /// </summary>
    [NotNull] [ValidValues(typeof(EasyUASubscriberAdaptableParameters))] [InvalidValue(null, typeof(ArgumentNullException))] [PropertyBehavior(true)] // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public EasyUASubscriberAdaptableParameters AdaptableParameters {
        // The getter always returns a non-null value, because the field starts at the Default
        // instance.
        get { return _adaptableParameters; }
        // No null check is made here; the attributes declare null as invalid, so callers must not
        // pass it.
        set { _adaptableParameters = value; }
    }

    /// <summary>
    ///     "Shared" parameters, which can only be set at creation (initialization).
    /// </summary>
    [NotNull]
    [ValidValues(typeof(EasyUASubscriberSharedParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)] // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public EasyUASubscriberSharedParameters SharedParameters {
        // Starts at the Default instance, so a read before any assignment still yields a usable
        // value.
        get { return _sharedParameters; }
        set { _sharedParameters = value; }
    }

    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    #region Private fields

    /// <summary>
    /// Both fields default to the shared Default instances, so a new holder needs no explicit
    /// setup.
    /// </summary>
    [NotNull]
    private EasyUASubscriberAdaptableParameters _adaptableParameters = EasyUASubscriberAdaptableParameters.Default;

    [NotNull]
    private EasyUASubscriberSharedParameters _sharedParameters = EasyUASubscriberSharedParameters.Default;
    #endregion
}
