using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.UX.Extensions
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
