/*
 * Provides one shared default for the generator callbacks in which every property returns zero:
 * group version, minimum and maximum message size, content mask, message type and writer group ID.
 * Subclasses can override each virtual property; other code uses Instance.
 */
using JetBrains.Annotations;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class DummyUadpNetworkMessageGeneratorCallbacks : IUadpNetworkMessageGeneratorCallbacks
{
    [NotNull]
    public static readonly DummyUadpNetworkMessageGeneratorCallbacks Instance =
        new DummyUadpNetworkMessageGeneratorCallbacks();

    protected DummyUadpNetworkMessageGeneratorCallbacks()
    {
    }

    public virtual uint GroupVersion => 0;

    public virtual uint MaxNetworkMessageSize => 0;

    public virtual uint MinNetworkMessageSize => 0;

    public virtual UadpNetworkMessageContentMask NetworkMessageContentMask => 0;

    public virtual byte NetworkMessageType => 0;

    public virtual ushort WriterGroupId => 0;
}
