using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the default implementation for <see cref="IBrowsePresentation"/>.
    /// </summary>
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class HostAndEndpointBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        /// <summary>
        /// Creates an instance of <see cref="HostAndEndpointBrowsePresentation"/>.
        /// </summary>
        // ReSharper disable once VirtualMemberCallInContructor
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostAndEndpointBrowsePresentation()
        {
            // The property setter runs here, so its null check applies and the Code Contracts
            // invariant holds from construction on; an override in a derived class would run
            // before that class's own constructor body.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the general presentation scheme.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get
            {
                // Code Contracts postcondition: callers may rely on a non-null scheme without
                // checking.
                ContractUtils.EnsuresNotNullResult<PresentationScheme>();
                return _presentationScheme;
            }
            set
            {
                // Rejects null with an ArgumentNullException, which the InvalidValue attribute
                // declares for the tester; this keeps the field invariant intact.
                ContractUtils.RequiresNotNull(value, "value");
                _presentationScheme = value;
            }
        }

        #endregion

        #region IBrowsePresentation Members - Provided

        /// <summary>
        /// Returns identifiers of static columns to hide when the dialog is shown.
        /// </summary>
        /// <returns> Sequence of identifiers of columns to hide when the dialog is shown. </returns>
        public virtual System.Collections.Generic.IEnumerable<System.Guid> GetStaticColumns()
        {
            // Empty sequence means no static columns are hidden; overrides may return identifiers
            // to hide.
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Gets a text given its identifier.
        /// </summary>
        /// <param name="id"> A <see cref="BrowseNodesTextId"/> enumeration value identifying the text in question.
        /// </param>
        /// <returns>
        /// String containing the requested text.
        /// </returns>
        public virtual string GetText(BrowseNodesTextId id)
        {
            // Only the title and the two label formats are specific to this dialog; every other
            // text id falls back to the shared default presentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.HostAndEndpointDialog_Title;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return Resource1.HostAndEndpointDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.HostAndEndpointDialog_ServerListLabel;
                default:
                    // Unknown or future ids also reach the default here, so new enum values need
                    // no change in this class.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Gets the layout of one or more masks in one icon.
        /// </summary>
        /// <param name="view">The desired view.</param>
        /// <param name="imageSize">The desired image size.</param>
        /// <returns>The layout.</returns>
        public virtual System.Collections.Generic.IEnumerable<System.Drawing.Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            // Layout is fully delegated, so icon masks line up with the default presentation's
            // image lists.
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        /// <summary>
        /// Provides the default icons put in the image lists themselves, before any tree-based icons.
        /// </summary>
        /// <returns> Sequence of <see cref="BrowseStateIcon"/> objects. </returns>
        public virtual System.Collections.Generic.IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Provides column parameters for the display name column.
        /// </summary>
        /// <param name="view"> The desired view. </param>
        /// <returns> A <see cref="BrowseColumnParameters"/> object. </returns>
        public virtual BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // The display name column gets a fixed width of 418 in every view; the view argument
            // is not consulted.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
        }

        /// <summary>
        /// Returns a textual description of an exception (such as a failed browse).
        /// </summary>
        /// <param name="exception"> An exception instance. </param>
        /// <returns>
        /// Short description of the exception.
        /// </returns>
        public virtual string GetExceptionText(System.Exception exception)
        {
            // Delegated so exception text in this dialog reads the same as in other browse
            // dialogs.
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Gets an icon given its identifier.
        /// </summary>
        /// <param name="iconId"> A <see cref="BrowseNodesFormIcon"/> enumeration value identifying the icon in question. </param>
        /// <returns>
        /// A <see cref="BrowseIcon"/> providing the desired icon.
        /// </returns>
        public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the form icon is replaced, with a white colour passed alongside it; all other
            // icons come from the default presentation.
            switch (iconId)
            {
                case BrowseNodesFormIcon.Form:
                    return new BrowseIcon(Resource1.Wheel_turquoise, System.Drawing.Color.White);

                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        /// <summary>
        /// Specifies options for presentation of the tree of browse nodes.
        /// </summary>
        /// <returns> A <see cref="BrowseNodesPresentationOptions"/> value. </returns>
        public virtual BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

        #region Object Invariant

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Guaranteed by the constructor and the non-null setter; nothing else assigns the
            // field.
            System.Diagnostics.Contracts.Contract.Invariant(this._presentationScheme != null);
        }

        #endregion

        #region Private Fields

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        #endregion
    }
}
