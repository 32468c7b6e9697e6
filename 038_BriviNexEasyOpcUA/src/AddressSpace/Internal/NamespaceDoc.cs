// Workaround for .NET defect (causes NDoc "class library" failures).

namespace BriviNex.EasyOpc.UA.AddressSpace.Internal
{
    /// <summary>
    /// Dummy class.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc
    {
    }
}
