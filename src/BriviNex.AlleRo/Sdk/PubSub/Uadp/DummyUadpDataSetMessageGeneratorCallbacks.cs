using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP data set message generator callbacks.
/// </summary>
class DummyUadpDataSetMessageGeneratorCallbacks : IUadpDataSetMessageGeneratorCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDataSetMessageGeneratorCallbacks"/> class.
    /// </summary>
    protected DummyUadpDataSetMessageGeneratorCallbacks()
    {
    }

    /// <summary>
    /// Gets a value indicating whether sizes are allowed.
    /// </summary>
    public virtual bool AllowSizes => false;

    /// <summary>
    /// Gets the data set ordering.
    /// </summary>
    public virtual DataSetOrderingType DataSetOrdering => DataSetOrderingType.Undefined;

    /// <summary>
    /// Gets the keep-alive period.
    /// </summary>
    public virtual double KeepAlivePeriod => -1.0;

    /// <summary>
    /// Gets the maximum network message size.
    /// </summary>
    public virtual uint MaxNetworkMessageSize => 0;

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDataSetMessageGeneratorCallbacks Instance = new();
}
