namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// The <see cref="T:BriviNex.EasyOpc.UA.Engine.NamespaceDoc"/> class contains
    /// namespace-level Help documentation comments that do not fit elsewhere.
    /// </summary>
    /// <remarks>
    /// Also, this class works around the limitation of C# that it features namespaces
    /// that do not hold any types.
    /// </remarks>
    internal class NamespaceDoc
    {
    } // NamespaceDoc
} // BriviNex.EasyOpc.UA.Engine
