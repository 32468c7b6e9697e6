using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    // ReSharper disable once HollowTypeName
    internal class NamespaceDoc
    {
        // This is placed here to fix Ctrl+W, F1 when focus is on the namespace name. Do not remove.
    }
}
