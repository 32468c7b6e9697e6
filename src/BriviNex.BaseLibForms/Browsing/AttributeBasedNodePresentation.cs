/*
 * Supplies tree-browsing presentation data for nodes whose runtime type matches a configured set
 * of types, taking display names, tooltip descriptions and icons from DisplayName, Description and
 * ToolboxBitmap attributes on those types. Each of these lookups first checks that the matching
 * PresentationAttributes flag is on and then that PresentType accepts the type. Icons flow in two
 * steps: GetTypeIconGuids assigns a Guid to a type's toolbox image and caches it in static
 * dictionaries shared by every instance, and GetBrowseStateIcons later turns that Guid back into a
 * fresh Bitmap. Most other interface members only validate arguments and report that they produce
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Node presentation based on attributes found in types.
    /// </summary>
    /// <seealso cref="System.ComponentModel.DisplayNameAttribute"/>
    /// <seealso cref="System.ComponentModel.DescriptionAttribute"/>
    /// <seealso cref="System.Drawing.ToolboxBitmapAttribute"/>
    [ComVisible(false)]
    public class AttributeBasedNodePresentation : INodePresentation
    {
        /// <summary>
        /// Default value of the <see cref="PresentationAttributes"/>.
        /// </summary>
        public const PresentationAttributes DefaultPresentationAttributes = PresentationAttributes.All;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="types"></param>
        /// <exception cref="ArgumentNullException"><paramref name="types"/> is null.</exception>
        public AttributeBasedNodePresentation([NotNull] IEnumerable<Type> types)
            // delegation
            : this(Always.PassThroughNonNull(types, nameof(types)), PresentationAttributes.All) { /* empty */ }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="types"></param>
        /// <param name="presentationAttributes">Specifies which presentation attributes should be observed.</param>
        /// <exception cref="ArgumentNullException"><paramref name="types"/> is null.</exception>
        public AttributeBasedNodePresentation([NotNull] IEnumerable<Type> types,
            PresentationAttributes presentationAttributes)
        {
            Always.RequiresNotNull(types, nameof(types));

            this.PresentationAttributes = presentationAttributes;
            // Adding into a HashSet drops duplicates, so a type passed twice is stored once; the
            // set is also exposed through Types, so later additions change what PresentType
            // accepts.
            this.Types.AddRange(types);
        }

        // This conversion must be synchronized across the threads.
        [NotNull, ElementsNotNull]
        private static readonly Dictionary<Guid, Image> IconImageDictionary = new Dictionary<Guid, Image>();

        // This conversion must be synchronized across the threads.
        [NotNull]
        private static readonly object Serialize = new object();

        // This conversion must be synchronized across the threads.
        [NotNull]
        private static readonly Dictionary<Type, Guid?> TypeIconGuidDictionary = new Dictionary<Type, Guid?>();

        /// <summary>
        /// Specifies which presentation attributes should be observed.
        /// </summary>
        public PresentationAttributes PresentationAttributes
        {
            // Set only by the constructor, so an instance's flags stay fixed after construction.
            get;
            private set;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        private readonly HashSet<Type> _types = new HashSet<Type>();

        /// <summary>
        /// Gets which types should match.
        /// </summary>
        [NotNull, ItemNotNull]
        public HashSet<Type> Types
        {
            get { return this._types; }
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [CanBeNull]
        private static Image GetTypeImage([NotNull] Type type)
        {
            ToolboxBitmapAttribute toolboxBitmapAttribute = type.SelectSingleCustomAttribute<ToolboxBitmapAttribute>();
            // A type without a ToolboxBitmap attribute yields null, which CreateTypeIconGuid turns
            // into a cached "no icon" result.
            if (toolboxBitmapAttribute == null)
                return null;

            return toolboxBitmapAttribute.GetImage(type);
        }

        [CanBeNull]
        private static Guid? CreateTypeIconGuid([NotNull] Type type)
        {
            Image image = GetTypeImage(type);
            if (image == null)
                return null;

            // A new Guid is minted for each image rather than derived from the type, so the only
            // link from a type to its Guid is TypeIconGuidDictionary.
            Guid iconGuid = Guid.NewGuid();
            // GetTypeIconGuids calls in while already holding this lock; Monitor locks are
            // reentrant, so the nested lock on the same object does not deadlock.
            lock (Serialize)
            {
                IconImageDictionary.AddNew(iconGuid, image);
            }
            return iconGuid;
        }

        #region Interface INodePresentation

        public bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // No node is ever created: both outputs are cleared and false is returned after the
            // arguments are checked.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // The path is turned into a list only when it is not one already, so a lazy sequence
            // is enumerated once for the null-element check.
            Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            newNode = null;
            return false;
        }

        [ItemNotNull]
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            Image image;
            // Only the dictionary read is locked; the Bitmap copy is built outside the lock. A
            // Guid never issued by GetTypeIconGuids yields an empty sequence rather than an error.
            lock (Serialize)
            {
                if (!IconImageDictionary.TryGetValue(iconGuid, out image))
                    return Array.Empty<BrowseStateIcon>();
            }

            Bitmap bitmap = null;
            try
            {
                // A new Bitmap copy is made on every call, so the cached Image itself is never
                // handed out; on success the copy goes into the returned icon without being
                // disposed here.
                bitmap = new Bitmap(image);

                // A bitmap with zero height has no pixels to sample, so white is used as the
                // transparent color instead.
                Color transparentColor = (bitmap.Height >= 1) ? bitmap.GetTransparentColor() : Color.White;
                return EnumerableUtilities.One(new BrowseStateIcon(bitmap, transparentColor));
            }
            catch (Exception)
            {
                // If building the icon fails, the copy is disposed before the exception is
                // rethrown so it does not leak.
                bitmap?.Dispose();
                throw;
            }
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        [ItemNotNull]
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Array.Empty<Guid>();
        }

        [CanBeNull]
        public string GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            // A tooltip needs three conditions in order: the Description flag is on, the request
            // is for the Tooltip column, and the node's type is presented. With flags set to
            // DisplayName only, every call returns null.
            if ((this.PresentationAttributes & PresentationAttributes.Description) == 0)
                return null;

            if (columnGuid != ColumnGuids.Tooltip)
                return null;

            // The node's runtime type is used, so a derived node class is tested against Types and
            // searched for its attribute in its own right.
            Type type = node.GetType();
            if (!this.PresentType(type))
                return null;

            DescriptionAttribute descriptionAttribute = type.SelectSingleCustomAttribute<DescriptionAttribute>();
            if (descriptionAttribute == null)
                return null;

            return descriptionAttribute.Description;
        }

        [ItemNotNull]
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresAllNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // No context menu items are offered for any node.
            return Array.Empty<ToolStripItem>();
        }

        [CanBeNull]
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            dataObject = null;
            return false;
        }

        [CanBeNull]
        public object GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        [CanBeNull]
        public object GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        [CanBeNull]
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // Materialized once so the null-element check and LastOrDefault do not enumerate a
            // lazy path twice.
            IList<object> nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathAsList, o => o != null), nameof(nodePath));

            // The last element is the node being named, and an empty path gives null. For a path
            // of [root, item], the result is GetTypeName(item.GetType()).
            object node = nodePathAsList.LastOrDefault();
            if (node != null)
                return GetTypeName(node.GetType());
            else
                return null;
        }

        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName,
            out string description)
        {
            // No legend is reported for any Guid, including those handed out by GetTypeIconGuids;
            // unlike most members this one checks no arguments.
            category = null;
            displayName = null;
            description = null;

            return false;
        }

        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            Always.Requires(Check.ForAll(parentNodePath as IList<object> ?? parentNodePath.ToList(), o => o != null), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));

            // Editing is never offered, so the ref arguments are left as the caller passed them.
            return false;
        }

        [CanBeNull]
        public string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // The mask keeps only the DisplayName bit; zero means that flag is excluded, so no
            // name is given even for a matching type.
            if ((this.PresentationAttributes & PresentationAttributes.DisplayName) == 0)
                return null;

            if (!this.PresentType(type))
                return null;

            DisplayNameAttribute displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
            if (displayNameAttribute == null)
                return null;

            return displayNameAttribute.DisplayName;
        }

        [CanBeNull]
        public string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return null;
        }

        [ItemNotNull]
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            return Array.Empty<Guid?>();
        }

        [ItemNotNull]
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return Array.Empty<Guid>();
        }

        [ItemNotNull]
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            if ((this.PresentationAttributes & PresentationAttributes.ToolboxBitmap) == 0)
                return Array.Empty<Guid>();

            if (!this.PresentType(type))
                return Array.Empty<Guid>();

            Guid? iconGuid;
            // Lookup and insert happen under one lock, so two threads asking for the same type
            // cannot both mint a Guid. A null result is cached too, so a type without a toolbox
            // bitmap is inspected only once, and because the cache is static and keyed by type
            // alone, every instance shares the same Guid for a type.
            lock (Serialize)
            {
                if (!TypeIconGuidDictionary.TryGetValue(type, out iconGuid))
                {
                    iconGuid = CreateTypeIconGuid(type);
                    TypeIconGuidDictionary.AddNew(type, iconGuid);
                }
            }

            // The first call for a type with a toolbox bitmap creates Guid G and returns [G];
            // later calls that pass the flag and type checks return [G] from the cache, and a type
            // without a bitmap returns an empty sequence each time.
            if (!iconGuid.HasValue)
                return Array.Empty<Guid>();

            return EnumerableUtilities.One(iconGuid.Value);
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            // Returns false without touching nodeStyle.
            return false;
        }

        public void NodeCreated(object node)
        {
            // Only validates the node; nothing about created nodes is recorded.
            Always.RequiresNotNull(node, nameof(node));
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            // Only validates its arguments; an edit changes no state here.
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
        }

        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.Requires(Check.ForAll(nodePath as IList<object> ?? nodePath.ToList(), o => o != null), nameof(nodePath));

            // Nodes are never expanded automatically by this presentation.
            return false;
        }
        #endregion

        bool PresentType([NotNull] Type typeToTest)
        {
            // The tests widen in turn: exact membership, then a base class, then any assignable
            // type, which also admits interfaces. With IDisposable in Types, a MemoryStream fails
            // the first two tests and passes the third.
            if (this.Types.Contains(typeToTest))
                return true;

            // IsSubclassOf is passed as a method group, so each configured type is tried as a base
            // class of typeToTest.
            if (this.Types.Any(typeToTest.IsSubclassOf))
                return true;

            return this.Types.Any(type => type.IsAssignableFrom(typeToTest));
        }
    }
}
