/*
 * Supplies a fallback IBrowsePresentation whose answers are empty or neutral. It gives no static
 * columns, icon layouts or default icons, returns null for texts and icons, and returns a fresh
 * default options object. The class keeps no state, so the shared Instance can serve every caller.
 * It does real work in only two places: it chooses display-name column headers per view from
 * resources, and it takes exception text from the innermost exception.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Drawing;
	using System.Linq;
    using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Testing;

    /// <summary>
    /// This is an implementation of <see cref="IBrowsePresentation" /> that just returns default values.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DefaultBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// The DefaultBrowsePresentation.Instance. This field is read-only.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly IBrowsePresentation Instance = new DefaultBrowsePresentation();

        /// <summary>
        /// Returns an empty sequence rather than null, so callers can enumerate it and simply get
        /// no items.
        /// </summary>
        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Null for every id, so callers must cope with a missing string.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            return null;
        }

        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return Enumerable.Empty<Rectangle>();
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return Enumerable.Empty<BrowseStateIcon>();
        }

        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // For example, List gets the Name header, and Selected gets the Path header with
            // ShowParentNodePath set.
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    {
                        return new BrowseColumnParameters
                        {
                            HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Name
                        };
                    }

                case BrowseNodesFormViews.Selected:
                    {
                        return new BrowseColumnParameters
                        {
                            HeaderText = BrowsingResource.DefaultBrowsePresentation_GetDisplayNameColumnParameters_Path,
                            ShowParentNodePath = true
                        };
                    }

                // Any other view falls through to the null return below, so callers must handle
                // that case.
                default:
                    break;
            }

            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public string GetExceptionText(Exception exception)
        {
            // GetBaseException follows InnerException to the innermost one. For example, a
            // TargetInvocationException wrapping an IOException yields the IOException's message.
            // A null argument throws NullReferenceException here.
            Exception baseException = exception.GetBaseException();
            return baseException.Message;
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            return null;
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // A new object is created on every call instead of being shared.
            return new BrowseNodesPresentationOptions();
        }

        /// <summary>
        /// The method is empty because the class has no fields to constrain.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
