namespace BriviNex.BaseLib.LiveMapping
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A class that is used for the namespace documentation page.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this empty constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NamespaceDoc()
        {
        }
    }
}
