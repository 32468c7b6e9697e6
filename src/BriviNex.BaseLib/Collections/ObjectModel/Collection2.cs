using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.ObjectModel;

/// <summary>
/// A <see cref="Collection{T}"/> that also implements the <see cref="ICloneable"/> interface, intended for use with
/// the property grid.
/// </summary>
/// <typeparam name="T">The type of elements in this collection.</typeparam>
[Serializable]
[ComVisible(false)]
[Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms",
    "System.Drawing.Design.UITypeEditor, System.Drawing")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
public class Collection2<T> : Collection<T>, ICloneable
{
    /// <summary>
    /// Initializes a new empty instance of this class.
    /// </summary>
    public Collection2()
    {
    }

    /// <summary>
    /// Initializes a new instance of this class as a wrapper for the specified list.
    /// </summary>
    /// <remarks>The list is wrapped, not copied, so changes made through either one are seen by both.</remarks>
    /// <param name="list">The list to wrap.</param>
    public Collection2([ItemCanBeNull, NotNull] IList<T> list)
        : base(list.PassThroughNonNull(nameof(list)))
    {
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new collection with copies of the elements of this instance.
    /// </returns>
    public virtual object Clone()
    {
        return DeepClone();
    }

    [ItemCanBeNull, NotNull]
    private Collection2<T> DeepClone()
    {
        // The copied elements are put into a new list, so the clone does not share the list of this instance.
        return new Collection2<T>(Items.WeakCloneElements().ToList());
    }
}
