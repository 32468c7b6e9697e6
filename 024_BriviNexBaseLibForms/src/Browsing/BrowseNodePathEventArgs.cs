using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// Provides data for an event that concerns a path of browse nodes.
/// </summary>
[ComVisible(false)]
[SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class BrowseNodePathEventArgs : EventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseNodePathEventArgs([NotNull] IEnumerable<object> nodePath)
    {
        Contract.Requires<ArgumentNullException>(nodePath != null);

        // The sequence is stored as given, not copied, so later changes to it show through this
        // property.
        NodePath = nodePath;
    }

    /// <summary>
    /// The node path.
    /// </summary>
    [NotNull]
    public IEnumerable<object> NodePath { get; private set; }
}
}
