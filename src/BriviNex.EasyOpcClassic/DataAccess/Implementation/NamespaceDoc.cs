namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// A class with documentation and definition of namespace that otherwise could not be otherwise fully documented or defined.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [BriviNex.BaseLib.Annotations.InternalOnlyNamespaceAttribute(true, true)]
    internal class NamespaceDoc
    {
        /// <summary>
        /// Initializes a new instance of the <c>NamespaceDoc</c> class.
        /// </summary>
        public NamespaceDoc()
        { }
    }
}
