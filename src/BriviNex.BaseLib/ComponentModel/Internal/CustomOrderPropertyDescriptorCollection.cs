using System;
using System.Collections;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// <see cref="PropertyDescriptorCollection"/> with custom ordering of the properties.
/// </summary>
internal class CustomOrderPropertyDescriptorCollection : PropertyDescriptorCollection
{

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable once HeuristicUnreachableCode
        System.Diagnostics.Debug.Assert(_comparer is not null);
    }

    public CustomOrderPropertyDescriptorCollection([NotNull][ItemNotNull] PropertyDescriptor[] properties,
        [NotNull] IComparer comparer) : base(Check.PassThroughAllNonNull(properties, nameof(properties)))
    {
        _comparer = comparer;
    }

    /// <see cref="PropertyDescriptorCollection.Sort(System.Collections.IComparer)"/>
    [ItemNotNull]
    public override PropertyDescriptorCollection Sort([NotNull] IComparer comparer)
    {
        // In System.Windows.Forms.Design.ComponentEditorPage, there is a call like this:
        // Array.Sort(props, a.Item2, new DisplayNameSortComparer());
        // -- that is, sorting using the "new DisplayNameSortComparer()".
        // This leads to a different ordering of the properties.
        // This PropertyDescriptorCollection derived class is a way to get around this problem.
        if (comparer.GetType().Name == "DisplayNameSortComparer")
        {
            // Sorting with the stored comparer keeps the custom order even when the caller asks
            // for display-name ordering.
            return Sort(_comparer);
        }

        return base.Sort(comparer);
    }

    [NotNull]
    private readonly IComparer _comparer;
}

}
