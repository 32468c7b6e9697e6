namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Contains extension methods for types of the OPC UA SDK.
/// </summary>
internal class NamespaceDoc
{
}
