namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    /// <summary>
    /// OPC Data Access, binding objects.
    /// </summary>
    /// <remarks>
    /// This namespace contains binding components for OPC-DA.
    /// </remarks>
    internal class NamespaceDoc { }
}
