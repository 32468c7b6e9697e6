namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Diagnostics;

using System.Diagnostics.Tracing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

/// <summary>
/// PubSub-specific engine event source (ETW provider).
/// </summary>
[ComVisible(false)]
public class UAPubSubEngineEventSource : UAEngineEventSource
{
    /// <summary></summary>
    public UAPubSubEngineEventSource([NotNull] string sourceName)
        : base(sourceName.PassThrough(!string.IsNullOrEmpty(sourceName), nameof(sourceName)))
    {
    }
}
