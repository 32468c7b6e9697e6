/*
 * Implementers return a non-null deep copy typed only as object, so callers cast.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    internal interface IDeepCopy
    {
        [NotNull]
        object CreateDeepCopy();
    }
}
