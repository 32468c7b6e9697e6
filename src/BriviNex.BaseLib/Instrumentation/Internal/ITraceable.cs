using System.Runtime.InteropServices;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.Instrumentation.Internal
{
    /// <summary>
    /// An interface to identify the lineage of the object using the Tracing API.
    /// </summary>
    /// <remarks>
    /// <note>
    /// Unlike most of the interfaces in this DLL, this interface is <strong>not</strong> intended for use in COM
    /// client code. Therefore, we are not applying the standard COM dispatch interface pattern to it, and
    /// implementations do <strong>not</strong> provide any COM-compatible versions of this interface.
    /// </note>
    /// </remarks>
    [ComVisible(false)]
    public interface ITraceable
    {
        /// <summary>
        /// A unique identification of the highest-level operation (or "lineage")
        /// within the Tracing API hierarchy of calls.
        /// </summary>
        Luid TracingLineage { get; }
    }
}
