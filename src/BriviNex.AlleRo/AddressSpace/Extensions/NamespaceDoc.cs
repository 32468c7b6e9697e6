#region Using Directives

#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc
    {
        // This class serves the purpose of providing the right summary documentation comments for the NDoc namespace topics.
    }
}
