namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Namespace containing classes for working with .NET reflection.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Namespace <c>BriviNex.BaseLib.Reflection</c> contains classes for working with .NET reflection.
    /// </para>
    /// <para>
    /// Additional functionality for working with .NET reflection can be found in namespace
    /// <see cref="BriviNex.BaseLib.Reflection.Utilities"/>.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Exists only to carry namespace documentation; has no behavior.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
