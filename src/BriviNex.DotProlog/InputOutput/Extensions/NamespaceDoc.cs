using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.InputOutput.Extensions
{
    /// <summary>
    /// Contains types related to input and output.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
