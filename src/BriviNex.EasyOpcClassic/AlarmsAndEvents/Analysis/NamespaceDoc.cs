/*
 * Declares an empty class marked compiler-generated in the Analysis namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Analysis
{
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
