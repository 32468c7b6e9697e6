#pragma warning disable CS1591, CA1018

using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// The class has no members. The suppressions stop analyzers from flagging an empty,
    /// uninstantiated internal type.
    /// </summary>
    [SuppressMessage("Design", "CA1052:Static holder types should be Static or NotInheritable", Justification = "Intentional")]
    [SuppressMessage("Objects", "CA1812:Avoid uninstantiated internal classes", Justification = "Tooling bug")]
    [SuppressMessage("Objects", "CA1822:Mark members as static", Justification = "Someday may be nonstatic")]
    internal class NamespaceDoc
    {
    }
}
