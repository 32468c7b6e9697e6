using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP data set message data generator callbacks.
/// </summary>
class DummyUadpDataSetMessageDataGeneratorCallbacks : IUadpDataSetMessageDataGeneratorCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDataSetMessageDataGeneratorCallbacks"/> class.
    /// </summary>
    protected DummyUadpDataSetMessageDataGeneratorCallbacks()
    {
    }

    /// <summary>
    /// Gets the configured size.
    /// </summary>
    public virtual ushort ConfiguredSize => 0;

    /// <summary>
    /// Gets the data set message content mask.
    /// </summary>
    public virtual UadpDataSetMessageContentMask DataSetMessageContentMask => UadpDataSetMessageContentMask.None;

    /// <summary>
    /// Gets the data set offset.
    /// </summary>
    public virtual ushort DataSetOffset => 0;

    /// <summary>
    /// Gets the data set writer ID.
    /// </summary>
    public virtual ushort DataSetWriterId => 0;

    /// <summary>
    /// Gets the network message number.
    /// </summary>
    public virtual ushort NetworkMessageNumber => 0;

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDataSetMessageDataGeneratorCallbacks Instance = new();
}
