namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{
    /// <summary>
    /// Contains classes used in processing of events from an OPC UA server that need to be analyzed in context of other
    /// events consisting of these underlying OPC UA elements: Monitored Items.
    /// </summary>
    /// <remarks>
    /// The classes in this
    /// <b>BriviNex.EasyOpc.UA.ComplexEventProcessing</b> namespace provide conveniences for working with the event
    /// streams from the OPC Complex Event Processing (OPC CEP) add-on. Refer to its documentation for details.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
