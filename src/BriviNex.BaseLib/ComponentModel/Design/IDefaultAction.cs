using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Design
{

/// <summary>
/// Enables control behaviors that can execute a default action when a default e.g. double-click operation is performed
/// on them.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IDefaultAction
{
    /// <summary>
    /// Gets the description of the default action when the control is displaying the specified value.
    /// </summary>
    [CanBeNull]
    string DefaultActionDescription
    {
        // Null is allowed, so callers must handle a missing description.
        get;
    }

    /// <summary>
    /// Gets the display name of the default action when the container is displaying the specified value.
    /// </summary>
    [CanBeNull]
    string DefaultActionDisplayName
    {
        // Null is allowed, so callers must handle a missing display name.
        get;
    }

    /// <summary>
    /// Performs a default action.
    /// </summary>
    void DoDefaultAction();
}

}
