namespace BriviNex.BaseLib.LiveBinding;

////<summary>
//// The root namespace for live binding component.
////</summary>
////<remarks>
//// <para>
//// The types defined in this namespace are used to create a <i>live binding</i>.
//// </para>
//// </remarks>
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
