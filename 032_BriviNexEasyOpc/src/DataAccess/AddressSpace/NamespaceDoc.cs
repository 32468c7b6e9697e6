namespace BriviNex.EasyOpc.DataAccess.AddressSpace;

/// <summary>
/// A namespace for various objects that deal with the OPC-DA address space.
/// </summary>
/// <threadsafety static="true" instance="false"/>
internal class NamespaceDoc
{
}
