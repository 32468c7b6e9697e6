/*
 * Compares two possibly null values; contravariant T lets base-type comparers serve derived types.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate bool Equality<in T>([CanBeNull] T x, [CanBeNull] T y);
}
