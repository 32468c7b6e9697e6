namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc
    {
        // This class serves the purpose of providing the right summary documentation comments for the NDoc namespace topics.
    }
}
