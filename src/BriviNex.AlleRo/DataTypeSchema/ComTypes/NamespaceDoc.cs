using System.Runtime.CompilerServices;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
    /// <summary>
    /// Irrelevant class whose sole purpose is to host namespace documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
