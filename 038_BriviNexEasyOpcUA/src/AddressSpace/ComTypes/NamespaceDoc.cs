namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// The <see cref="BriviNex.EasyOpc.UA.AddressSpace.ComTypes"/> namespace contains interfaces used in
    /// the BriviNex UA class library.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
