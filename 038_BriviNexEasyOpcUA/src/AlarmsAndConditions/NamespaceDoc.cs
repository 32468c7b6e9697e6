namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    // This is here so that Visual Studio is able to auto-generate the C# XML namespace
    /// <summary>
    /// Classes mapping the OPC UA Alarms and Conditions object structures to/from OPC UA namespaces.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This <see cref="NamespaceDoc"/> class is there only for documentation purposes and is otherwise unused.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
