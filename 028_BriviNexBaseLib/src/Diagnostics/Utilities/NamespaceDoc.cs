namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Documents the <c>BriviNex.BaseLib.Diagnostics.Utilities</c> namespace.
    /// </summary>
    /// <remarks>
    /// This class does nothing, it only serves <i>documentation</i> purpose.
    /// Because of a bug in Sandcastle (Sep 2012 release), the <see cref="NamespaceDoc"/> class has to be declared <i>internal</i>.
    /// </remarks>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Constructs an instance of the <see cref="NamespaceDoc"/> class.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
