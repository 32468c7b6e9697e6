namespace BriviNex.BaseLib.Components
{
    // NamespaceDoc cannot implement any interface, as that would hide the constructor resulting in not satisfying the FxCop rule to provide explicit default constructor.

    /// <summary>
    /// <para>NamespaceDoc class provides a place for various assembly-level custom attributes to be applied.</para>
    /// </summary>
    class NamespaceDoc {}
}
