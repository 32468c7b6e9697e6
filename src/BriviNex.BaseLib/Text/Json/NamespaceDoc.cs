using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Text.Json
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
