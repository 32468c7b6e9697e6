using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Security
{
    /// <summary>
    /// (Undocumented feature.)
    /// The class is only a documentation device. You cannot instantiate it.
    /// </summary>
    [InternalOnlyNamespace]
    // ReSharper disable once ClassNeverInstantiated.Global, UnusedTypeParameter
    internal class NamespaceDoc
    {
    }
}
