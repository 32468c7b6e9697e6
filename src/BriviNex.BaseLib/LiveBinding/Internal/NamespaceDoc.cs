using BriviNex.BaseLib.LiveBinding;

namespace BriviNex.BaseLib.LiveBinding.Internal;

////<summary>
//// Contains internal types, that are not part of official API. Subject to change.
////</summary>
internal class NamespaceDoc
{
    ////<summary>
    //// Initializes a new instance of the <see cref="NamespaceDoc"/> class.
    ////</summary>
    public NamespaceDoc()
    {
        // empty
    }
}
