namespace BriviNex.EasyOpc.UA.Boxing.Redistributables
{
    // This is here so that Visual Studio is able to auto-generate the C# XML namespace

    /// <summary>
    /// Auxiliary boxing support for binary redistributables.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
