using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Contains types that support naming of program-relevant entities and program-relevant components.
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
