// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Empty class kept only so the namespace has a type that documentation can attach to.
    /// </summary>
    class NamespaceDoc
    {
    }
}
