namespace BriviNex.BaseLib.Drawing.Utilities
{
    //! Contains supporting utility classes for the System.Drawing namespace.
    /*! \namespace BriviNex.BaseLib.Drawing.Utilities
        This namespace contains utility classes used with the structures and classes
        of the <see cref="System.Drawing"/> namespace.
        Most of the classes follow the suffix "Utilities".
        \sa BriviNex.BaseLib.Extensions.Drawing
    */
    class NamespaceDoc
    {
    }
}
