/*
 * Holds the dialog's state: a shared empty service used whenever the service is reset, plus the
 * chosen service, current point and browsing mode. It also holds the browse support and the form
 * shown for browsing. Completing the set are the collection that receives multi-selection results
 * and the designer container.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <content>
    /// Contains fields and constants.
    /// </content>
    public sealed partial class PointBrowseDialog
    {
        /// <summary>
        /// Default browse service.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly IBrowsePointService DefaultBrowsePointService = new EmptyBrowsePointService();

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private IBrowsePointService _browsePointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private object _currentPoint;

        /// <summary>
        /// Kept non-null; ResetMode puts BrowseMode.Default back, and ShouldSerializeMode compares
        /// against that default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private BrowseMode _mode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private PointBrowseSupport _browseSupport;

        /// <summary>
        /// Created together with the dialog and marked NonSerialized, so the form is not part of
        /// serialized dialog state.
        /// </summary>
        [NonSerialized, NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Readonly, so the collection instance never changes; resetting clears it in place and
        /// RetrieveResults passes this same instance to the browse support.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly Collection<object> _selectionPoints = new Collection<object>();

        [CanBeNull]
        private IContainer components;
    }
}
