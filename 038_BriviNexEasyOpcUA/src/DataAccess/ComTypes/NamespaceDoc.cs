namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    // This is here so that Visual Studio is able to auto-generate the C# XML namespace
    /// <summary>
    /// Classes wrapping OPC UA Engineering Units and Range types.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This namespace provides classes wrapping OPC UA Engineering Units and Range types,
    /// in order to make them readily available in the project.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
