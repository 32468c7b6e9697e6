/*
 * Carries the node paths chosen in a browse dialog to validation handlers. Because it derives from
 * CancelEventArgs, a handler can set Cancel to reject the selection. Each path is a sequence of
 * objects. The collection is fixed at construction and can never be null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class BrowseValidationEventArgs : CancelEventArgs
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This cannot be tested, because the property is not settable from outside.
            Contract.Invariant(SelectedNodePaths != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public BrowseValidationEventArgs([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
        {
            ContractUtils.RequiresNotNull(selectedNodePaths, "selectedNodePaths");

            // The reference is stored as given, so later changes to the caller's collection show
            // through this property.
            this.SelectedNodePaths = selectedNodePaths;
        }

        /// <summary>
        /// Returns the selected node paths.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths { get; private set; }
    }
}
