using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// A special read-only collection wrapper that implements the <see cref="ICloneable"/> interface, intended for use
/// with the property grid.
/// </summary>
/// <typeparam name="T">The type of elements in this collection.</typeparam>
[Serializable]
[ComVisible(false)]
[Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyCollection2Editor, BriviNex.BaseLibForms",
    "System.Drawing.Design.UITypeEditor, System.Drawing")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
public class ReadOnlyCollection2<T> : ReadOnlyCollection<T>, ICloneable
{
    /// <summary>
    /// Initializes a new instance of this class that is a read-only wrapper
    /// around the specified list.
    /// </summary>
    /// <param name="list">The list to wrap.</param>
    public ReadOnlyCollection2([ItemCanBeNull, NotNull] IList<T> list)
        : base(list.PassThroughNonNull(nameof(list)))
    {
    }

    /// <summary>
    /// Creates a new collection that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new collection that is a copy of this instance.
    /// </returns>
    /// <remarks>
    /// The elements would be also copies of the corresponding original ones.
    /// To achieve this, the elements are required to have a copy constructor or to be a value type.
    /// </remarks>
    public virtual object Clone()
    {
        // Returns a copy with copied elements rather than a copy of the wrapper only, so editing
        // the clone in a property grid leaves this instance untouched.
        return DeepClone();
    }

    /// <summary>
    /// Creates and returns a deep-copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new collection that is a copy of this instance.
    /// </returns>
    [ItemCanBeNull, NotNull]
    private ReadOnlyCollection2<T> DeepClone()
    {
        // The copied elements are put into a new list, so the clone no longer shares the list this
        // instance wraps.
        return new ReadOnlyCollection2<T>(Items.WeakCloneElements().ToList());
    }
}
