using System.ComponentModel.Design;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    ///   Documentation holder class for the <b>BriviNex.BaseLib.Forms.CommandRouting</b> namespace.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        ///   Stub, so that the Sandcastle Help File Builder adds a namespace group.
        /// </summary>
        /// <seealso cref="MenuCommand"/>
        public NamespaceDoc()
        {
        }
    }
}
