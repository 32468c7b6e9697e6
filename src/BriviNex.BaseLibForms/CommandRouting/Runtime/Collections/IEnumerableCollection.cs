/*
 * Joins typed enumeration with non-generic ICollection, adding a null-accepting Contains.
 */
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    internal interface IEnumerableCollection<T>: IEnumerable<T>, ICollection
    {
        bool Contains([CanBeNull] T item);
    }
}
