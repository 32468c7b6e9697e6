using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represents a reader group element in the PubSub configuration.
/// </summary>
[Description("Represents a reader group element in the PubSub configuration.")]
[DisplayName("OPC UA Reader Group Element")]
[Guid("A4BA0DC0-C12F-4579-8295-EC5219FECFC1")]
[PublicAPI]
#pragma warning disable 1591
public class UAReaderGroupElement : UAPubSubGroupElement
#pragma warning restore 1591
{
}
