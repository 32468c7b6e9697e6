#region Using directives

using System;
using System.Security;

using JetBrains.Annotations;
using Opc;

using BriviNex.EasyOpc.DataAccess;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
/// <summary>
/// Contains various helper methods.
/// </summary>

[SecuritySafeCritical()]

internal static class OpcNetApiHelper
{
    #region Public Static Methods

    /// <summary>
    /// Returns <b>true</b> if the specified <see cref="ItemIdentifier"/> refers to the same Item
    /// as does the specified path and name.
    /// </summary>
    /// <param name="itemIdentifier">Item identifier object.</param>
    /// <param name="itemPath">Item path to Item, or <b>null</b>.</param>
    /// <param name="itemName">Item name to Item, or <b>null</b>. The name is relative to the path.</param>

    public static bool AreSameByPathName([CanBeNull] ItemIdentifier itemIdentifier,
        [LocalizationRequired(false), CanBeNull] string itemPath, [LocalizationRequired(false), CanBeNull] string itemName)
    {
        // A null identifier matches only when both path and name are null or empty, so a missing
        // identifier equals an unnamed item.
        if (itemIdentifier == null)
            return String.IsNullOrEmpty(itemPath) && String.IsNullOrEmpty(itemName);

        // Comparison is ordinal and case-sensitive; a null path does not equal an empty path here,
        // unlike in the null-identifier case.
        return String.Equals(itemIdentifier.ItemPath, itemPath) && String.Equals(itemIdentifier.ItemName, itemName);
    }

    /// <summary>
    /// Returns <b>true</b> if the two specified <see cref="ItemIdentifier"/>'s refer to the same Item.
    /// </summary>
    /// <param name="itemIdentifierA">First Item identifier object.</param>
    /// <param name="itemIdentifierB">Second Item identifier object.</param>

    public static bool AreSameByPathName([CanBeNull] ItemIdentifier itemIdentifierA,
        [CanBeNull] ItemIdentifier itemIdentifierB)
    {
        // Two nulls are equal; a null B never matches a non-null A, even one with empty path and
        // name.
        if (itemIdentifierB == null)
            return itemIdentifierA == null;

        // Delegates so that a null A with an empty-named B is treated as the same item.
        return AreSameByPathName(itemIdentifierA, itemIdentifierB.ItemPath, itemIdentifierB.ItemName);
    }

    #endregion
}

}
