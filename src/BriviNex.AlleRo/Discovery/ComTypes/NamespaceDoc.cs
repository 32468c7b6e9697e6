namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// COM classes and interfaces of EasyOPC UA discovery library.
    /// </summary>
    /// <remarks>
    /// This namespace, along with its member types, is exported when registering the EasyOPC UA
    /// discovery library and exposed to COM applications. The member types are specially marked
    /// for this purpose using predefined .NET attributes.
    /// </remarks>
    class NamespaceDoc
    {
    }
}
