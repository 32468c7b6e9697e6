#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#endregion


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Default implementation of the browse presentation.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DefaultBrowsePresentation : IBrowsePresentation
    {
        #region IBrowsePresentation interface implementation

        /// <summary>
        ///   Gets the static columns.
        /// </summary>
        public IEnumerable<Guid> GetStaticColumns()
        {
            // The default presentation has no static columns, icon layout, default icons or
            // per-identifier text and icons. Callers get empty sequences or null and must supply
            // their own fallbacks.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        ///   Gets the text with the given identifier.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            // Returns null for every identifier, so the caller has to handle a missing text.
            return null;
        }

        /// <summary>
        ///   Gets the icon layout for the given view and image size.
        /// </summary>
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return Enumerable.Empty<Rectangle>();
        }

        /// <summary>
        ///   Gets the default icons.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return Enumerable.Empty<BrowseStateIcon>();
        }

        /// <summary>
        ///   Gets the parameters of the display name column for the given view.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Only the List and Selected views get a display name column. Any other view gets
            // null, which means no parameters are defined.
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    return new BrowseColumnParameters
                    {
                        HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Name
                    };
                // The Selected view shows the parent node path under a Path header, so that
                // selected nodes from different branches can be told apart.
                case BrowseNodesFormViews.Selected:
                    return new BrowseColumnParameters
                    {
                        HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Path,
                        ShowParentNodePath = true
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        ///   Gets the text to display for the given exception.
        /// </summary>
        public string GetExceptionText(Exception exception)
        {
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            // Reports the innermost exception's message, so wrapper exceptions do not hide the
            // root cause.
            Exception baseException = exception.GetBaseException();
            string text = baseException.Message;
            return text;
        }

        /// <summary>
        ///   Gets the icon with the given identifier.
        /// </summary>
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            return null;
        }

        /// <summary>
        ///   Gets the presentation options.
        /// </summary>
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // Returns a new options object on each call, so a caller's changes are never shared
            // with other callers.
            return new BrowseNodesPresentationOptions();
        }

        #endregion

        #region Public static object

        /// <summary>
        ///   Gets the shared instance.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly IBrowsePresentation Instance = new DefaultBrowsePresentation();

        #endregion
    }
}
