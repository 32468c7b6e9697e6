namespace BriviNex.BaseLib.Drawing.Extensions
{
    //! Contains extension methods for the System.Drawing namespace.
    /*! \namespace BriviNex.BaseLib.Drawing.Extensions
        This namespace contains extension methods for the types of the
        <see cref="System.Drawing"/> namespace. This includes useful methods not present in the runtime itself,
        methods overriding functionality of the respective types, and other methods.
        \sa BriviNex.BaseLib.Drawing.Utilities
    */
    class NamespaceDoc
    {
    }
}
