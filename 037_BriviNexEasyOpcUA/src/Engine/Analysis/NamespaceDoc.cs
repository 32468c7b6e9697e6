/*
 * Declares an empty internal class with no members.
 */
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA.Engine.Analysis
{
    /// <summary>
    /// Silences analyzer rules CA1052 and CA908 for this class; run-time behavior is unaffected.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    [SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies")]
    class NamespaceDoc
    {
    }
}
