using BriviNex.BaseLib;
// ReSharper disable UnusedType.Global

namespace BriviNex.EasyOpc.UA.Parsing.ComTypes
{
    /// <summary>
    /// Empty placeholder type for this namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
