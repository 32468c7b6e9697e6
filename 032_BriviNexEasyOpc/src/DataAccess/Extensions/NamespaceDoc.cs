using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// <para>The <b>BriviNex.EasyOpc.DataAccess.Extensions</b> namespace contains extension methods for OPC Data Access clients.</para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
