// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// <para>
    /// The <b>BriviNex.EasyOpc.Internal</b> namespace is an internal namespace for <b>EasyOPC</b> and is not intended
    /// for use outside the component. Specifically backward compatibility is not guaranteed for classes and members
    /// in this namespace.
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// This class only carries namespace documentation and holds no state.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
