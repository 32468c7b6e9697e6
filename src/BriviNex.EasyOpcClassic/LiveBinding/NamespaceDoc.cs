namespace BriviNex.EasyOpc.LiveBinding
{
    /// <summary>
    /// Empty class that serves only for definition of namespace-related documentation.
    /// Nothing to use here, move along.
    /// </summary>
    internal class NamespaceDoc
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceDoc"/> class.
        /// </summary>
        public NamespaceDoc()
        {
        }

        #endregion
    }
}

/*
<NamespaceDoc>
  <summary>
    The <see cref="CommonBinder" /> is a non-visual component for usage at design-time that can be bound to various controls to simplify (or remove the need of) developing code.
  </summary>
</NamespaceDoc>
*/
