// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.Utilities
{
    /// <summary>
    ///   Contains utility classes and methods related to message formatting and parsing.
    /// </summary>
    internal class NamespaceDoc
    {
    } // class NamespaceDoc
} // namespace BriviNex.UAPubSubJson.Sdk.Utilities
