// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
    /// <summary>
    /// Contains classes that extend or simplify the OPC .NET API server settings.
    /// </summary>
    // This class only serves for XML documentation comments.
    internal class NamespaceDoc
    {
    }
}
