using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Doc

    /// <summary>
    /// Provides data for the validation of selected nodes.
    /// </summary>

    #endregion // Doc
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class BrowseValidationEventArgs : CancelEventArgs
    {
        #region Construction

        #region Doc

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseValidationEventArgs"/> class.
        /// </summary>
        /// <param name="selectedNodePaths">A list of selected node paths.</param>

        #endregion // Doc
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public BrowseValidationEventArgs([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
        {
            // The path sequence is kept as given, not copied, so handlers see whatever it yields
            // when enumerated.
            ContractUtils.RequiresNotNull(selectedNodePaths, "selectedNodePaths");

            // Setting Cancel inherited from CancelEventArgs lets a handler reject the selection.
            SelectedNodePaths = selectedNodePaths;
        }

        #endregion // Construction

        #region 'Value' Properties

        #region Doc

        /// <summary>
        /// Gets a list of selected node paths.
        /// </summary>
        /// <value>A list of selected node paths.</value>

        #endregion // Doc
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths { get; private set; }

        #endregion // 'Value' Properties

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Handlers may rely on this list never being null, though it may be empty.
            Contract.Invariant(SelectedNodePaths != null);
        }

        #endregion // Object Invariant
    }
}
