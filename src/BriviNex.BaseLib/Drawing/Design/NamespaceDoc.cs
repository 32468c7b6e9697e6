namespace BriviNex.BaseLib.Drawing.Design
{
    //! Contains support for design of controls and other graphics-related components.
    /*! \namespace BriviNex.BaseLib.Drawing.Design
        This namespace provides various support for design of controls and other
        graphics-related components, on top of that being provided by Windows Forms.
    */
    class NamespaceDoc
    {
    }
}
