using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Office.Excel
{
    /// <summary>
    /// The purpose of this class is to provide a vehicle for the namespace documentation that can be processed by Sandcastle.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
