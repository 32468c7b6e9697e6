/*
 * Carries the selected node paths to validation handlers. Because it derives from CancelEventArgs,
 * a handler can set Cancel to reject the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the event arguments for validation of the selected nodes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    public class BrowseValidationEventArgs : CancelEventArgs
    {
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public BrowseValidationEventArgs([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
        {
            // Null is rejected, so handlers can enumerate SelectedNodePaths without a check. The
            // sequence is stored by reference exactly as passed in.
            Contract.Requires<ArgumentNullException>(selectedNodePaths != null, "selectedNodePaths");
            this.SelectedNodePaths = selectedNodePaths;
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths { get; private set; }
    }
}
