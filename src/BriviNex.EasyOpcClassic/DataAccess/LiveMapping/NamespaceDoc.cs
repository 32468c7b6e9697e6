namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// <i>EasyOPC DA Classic Live Mapping</i> is a .NET library for incorporation of OPC Data Access (classic) data
    /// into your .NET software components and applications.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The primary way to use Live Mapping is to define the mapping to parts, members or properties
    /// of the mapped classes using attributes (in popular programming languages such as C#, these attributes are sometimes known as
    /// annotations). The mapping can be then applied in two ways: by acting directly on an instance of a class,
    /// or by means of an interface proxy.
    /// </para>
    /// <para>
    /// Besides the primary way as described by paragraph above, purely programmatic, attribute-less, ways of interacting with the OPC
    /// are also possible; these are described in the documentation of the class
    /// <see cref="BriviNex.EasyOpc.DataAccess.EasyDAClient"/>.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
