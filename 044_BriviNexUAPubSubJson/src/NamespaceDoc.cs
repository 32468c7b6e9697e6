namespace BriviNex.UAPubSubJson
{
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains classes implementing the generic UA PubSub JSON.
    /// </summary>

    internal class NamespaceDoc
    {
    }
}
