using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
    /// <summary>
    /// Represents the &lt;include&gt; element in XML comments on the namespace level.
    /// </summary>
    /// <remarks>
    /// Doc comments on the namespace level must be applied to one of the files containing <b>namespace</b> keyword.
    /// Here we arbitrarily pick this file. This only affects the order of including stuff into VSdX documentation, not the content.
    /// </remarks>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
