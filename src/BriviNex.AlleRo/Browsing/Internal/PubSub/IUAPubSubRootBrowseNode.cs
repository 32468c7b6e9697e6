namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Each parameter set may not be set to null. The Description and DisplayName attributes repeat the
/// summaries, so a property grid that reads component model attributes shows the same text; keep
/// the two in step when editing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAPubSubRootBrowseNode
{
    /// <summary>
    /// Instance parameters of the OPC-UA subscriber component.
    /// </summary>
    [System.ComponentModel.Description("Instance parameters of the OPC-UA subscriber component.")]
    [System.ComponentModel.DisplayName("Subscriber Instance Parameters")]
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.Engine.EasyUASubscriberInstanceParameters SubscriberInstanceParameters { get; set; }

    /// <summary>
    /// Isolated parameters of the OPC-UA subscriber component.
    /// </summary>
    [System.ComponentModel.Description("Isolated parameters of the OPC-UA subscriber component.")]
    [System.ComponentModel.DisplayName("Subscriber Isolated Parameters")]
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.Engine.EasyUASubscriberAdaptableParameters SubscriberIsolatedParameters { get; set; }

    /// <summary>
    /// Shared parameters of the OPC-UA subscriber component.
    /// </summary>
    [System.ComponentModel.Description("Shared parameters of the OPC-UA subscriber component.")]
    [System.ComponentModel.DisplayName("Subscriber Shared Parameters")]
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.Engine.EasyUASubscriberSharedParameters SubscriberSharedParameters { get; set; }
}
