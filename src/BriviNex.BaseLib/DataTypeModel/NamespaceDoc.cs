namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// This <c>NamespaceDoc</c> class exists only to provide namespace information for the Visual Studio Object Browser. It has no public members.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
