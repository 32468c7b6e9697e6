using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions
{
    /// <summary>
    /// Empty holder that gives this namespace a place for its documentation; it is never
    /// instantiated or used in code.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
