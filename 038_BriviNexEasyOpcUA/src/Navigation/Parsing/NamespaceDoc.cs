namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
    // Avoid CS1591 "Missing XML comment for publicly visible type or member".
    // ReSharper disable once CheckNamespace
    internal class NamespaceDoc
    {
    }
}
