/// <summary>
/// Abstract base library: COM-visible types.
/// </summary>
namespace BriviNex.BaseLib.ComTypes
{
    /// <summary>
    /// This namespace and its namespace hierarchy contain COM-visible types.
    /// </summary>
    /// <remarks>
    /// The primary purpose for using these types is from COM clients.
    /// Note that although it is possible to use the types from .NET clients, it is more efficient
    /// to use the non-COM equivalents.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
