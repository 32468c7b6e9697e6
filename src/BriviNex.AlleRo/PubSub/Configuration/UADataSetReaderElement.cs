using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represents a dataset reader element in the PubSub configuration.
/// </summary>
[Description("Represents a dataset reader element in the PubSub configuration.")]
[DisplayName("OPC UA DataSet Reader Element")]
[Guid("5BA1ECDA-3F6F-433A-98A9-ED61D54E8F14")]
[PublicAPI]
#pragma warning disable 1591
public class UADataSetReaderElement : UAPubSubComponentElement
#pragma warning restore 1591
{
}
