/*
 * Holds the state of the point browse control. A shared empty service is what resets fall back to.
 * Alongside it sit the active service and current point, the browse support built during
 * construction, and a guard flag for current-point notifications. The size captured after designer
 * setup serves for resets, with the designer container and command target beside it.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <content>
    /// Contains fields and constants.
    /// </content>
    public sealed partial class PointBrowseControl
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private PointBrowseSupport _browseSupport;

        /// <summary>
        /// While true, RetrieveCurrentNode does not write back to CurrentPoint. Path updates raised
        /// during the refresh in OnCurrentPointChanged therefore cannot re-enter the setter.
        /// </summary>
        private bool _inCurrentPointChanged = false;

        /// <summary>
        /// Captured in Construct right after InitializeComponent. ResetSize and ShouldSerializeSize
        /// compare against it.
        /// </summary>
        private Size _initialSize;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private UICommandTarget uiCommandTarget1;
    }
}
