#nullable disable

namespace BriviNex.BaseLib.Buffers.Binary
{
    /// <summary>
    /// A namespace doc.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
