/*
 * A list view sub-item whose Text is filled lazily from BrowseTypeDescriptions.GetContent for one
 * node and column. ValidateContent fetches the text and caches it behind a flag until
 * InvalidateContent clears it. ToString validates before returning the base string, so the text is
 * computed on first use.
 */
using System;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts;

internal class BrowseListViewSubItem : ListViewItem.ListViewSubItem, IBrowseContent
{
[NotNull]
private readonly BrowseTypeDescriptions _browseTypeDescriptions;

[NotNull]
private readonly BrowseNodeWithParent _nodeWithParent;

private bool _isValid;

private readonly Guid _columnGuid;

private readonly bool _showParentNodePath;

public BrowseListViewSubItem(
[NotNull] BrowseTypeDescriptions browseTypeDescriptions,
[NotNull] BrowseNodeWithParent nodeWithParent,
Guid columnGuid,
bool showParentNodePath)
{
    _browseTypeDescriptions = browseTypeDescriptions;
    _nodeWithParent = nodeWithParent;
    _columnGuid = columnGuid;
    _showParentNodePath = showParentNodePath;
}

public bool ValidateContent()
{
    // This early return means GetContent runs at most once between invalidations, and the method
    // always returns true.
    if(_isValid)
        return true;

    Text = _browseTypeDescriptions.GetContent(_nodeWithParent, _columnGuid, _showParentNodePath);
    _isValid = true;
    return true;
}

public void InvalidateContent()
{
    // Only the flag is cleared, so Text keeps its old value until the next ValidateContent or
    // ToString call.
    _isValid = false;
}

[MustUseReturnValue]
public override string ToString()
{
    ValidateContent();
    return base.ToString();
}

#region ObjectInvariant

/// <summary>
/// Checks the invariants for the type.
/// </summary>
[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion ObjectInvariant
}
