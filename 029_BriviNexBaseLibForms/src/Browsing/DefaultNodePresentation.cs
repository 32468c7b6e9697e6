/*
 * Gives a no-op node presentation. Each query answers with null, false or an empty sequence,
 * creation and editing decline with a null out value, and the notification methods do nothing.
 * Only the display and type names produce real text, taken from ToString and Type.Name. Icon
 * lookup differs: every guid is treated as unknown and rejected with an exception. The class holds
 * no fields, so one shared instance can serve every caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides default implementation of the <see cref="INodePresentation" /> interface.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DefaultNodePresentation : INodePresentation
    {
        /// <summary>
        /// Returns a singleton instance of this class.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly INodePresentation Instance = new DefaultNodePresentation();

        #region Public methods

        /// <summary>
        /// Sets the out value to null before returning false, for any parent and type.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = null;
            return false;
        }

        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = null;
            return false;
        }

        /// <summary>
        /// No guid is recognized: every call, including one with Guid.Empty, throws
        /// ArgumentException naming iconGuid.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Returns null for every column guid; GetColumnsForParent and GetTypeColumns yield no
        /// guids at all.
        /// </summary>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return (null);
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return (null);
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return (null);
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return (null);
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return (null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The node is not checked, so a null node throws NullReferenceException; the view is
            // ignored and every view gets the same text.
            return node.ToString();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public string GetTypeName(Type type)
        {
            // Name omits the namespace, and for a generic type it gives the arity form, such as
            // List`1 for List<int>.
            return type.Name;
        }

        public string GetInfoText(object node)
        {
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            return Enumerable.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Leaves the style untouched and returns false for any node and state combination.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }

        /// <summary>
        /// Empty like NodeEdited, so neither callback has any effect.
        /// </summary>
        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        #endregion

        #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
