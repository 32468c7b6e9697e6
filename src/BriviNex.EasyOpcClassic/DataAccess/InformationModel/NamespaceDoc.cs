namespace BriviNex.EasyOpc.DataAccess.InformationModel
{
    /// <summary>
    /// A class with documentation and definition of namespace that otherwise could not be otherwise fully documented or defined.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NamespaceDoc
    {
        /// <summary>
        /// Initializes a new instance of the <c>NamespaceDoc</c> class.
        /// </summary>
        public NamespaceDoc()
        { }
    }
}
