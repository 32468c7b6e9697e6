/*
 * Declares an internal class that has only an empty public constructor and no other members.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    internal class NamespaceDoc
    {
        #region Constructors

        public NamespaceDoc()
        { }

        #endregion
    }
}
