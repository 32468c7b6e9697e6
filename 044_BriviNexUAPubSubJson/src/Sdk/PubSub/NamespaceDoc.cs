// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    ///   Contains classes related to network messages of the Published-Subscribe model.
    /// </summary>
    internal class NamespaceDoc
    {
    } // class NamespaceDoc
} // namespace BriviNex.UAPubSubJson.Sdk.PubSub
