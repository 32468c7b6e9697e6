using System.Collections;
using System.ComponentModel;

namespace BriviNex.BaseLib.Collections.Internal;

/// <summary>
/// Consider two elements that are <see cref="PropertyDescriptor"/> objects, compare their Name
/// by logical order.
/// </summary>
/// <remarks>
/// This class is best used with <see cref="Array.Sort(Array, IComparer)"/> method.
/// </remarks>
internal class PropertyDescriptorNameLogicalComparer : IComparer
{
    /// <inheritdoc/>
    public int Compare(object x, object y)
    {
        // A value that is not a PropertyDescriptor compares as a null name, so it sorts before any
        // descriptor.
        return StringLogicalComparer.Compare((x as PropertyDescriptor)?.DisplayName, (y as PropertyDescriptor)?.DisplayName);
    }
}
