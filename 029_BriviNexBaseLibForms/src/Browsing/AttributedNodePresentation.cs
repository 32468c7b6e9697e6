/*
 * Answers browse-presentation queries for nodes whose runtime type is assignable to one of a
 * configured set of types. It reads display names and tooltip text from the standard
 * DisplayNameAttribute and DescriptionAttribute on those types. Each such query first checks that
 * its flag is set in PresentationAttributes, then filters the type through PresentType against
 * Types. Icon GUIDs are memoized per type in a static dictionary that all instances share, guarded
 * by a static lock object. Most other interface members return null, false or an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>Node presentation for browsing types based on attributes.</summary>
    [ComVisible(false)]
    public class AttributedNodePresentation : INodePresentation
    {
        /// <summary>Default presentation attributes.</summary>
        public const PresentationAttributes DefaultPresentationAttributes = PresentationAttributes.All;

        /// <summary>Mapping from icon GUID to the corresponding image object.</summary>
        [NotNull, SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly Dictionary<Guid, Image> IconImageDictionary = new Dictionary<Guid, Image>();

        /// <summary>
        /// A type is presented when any member here is assignable from it, so listing a base class
        /// or interface covers every type derived from it; being a set, duplicate entries collapse.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly HashSet<Type> _types = new HashSet<Type>();

        /// <summary>Serialization object for "static synchronized" operations.</summary>
        [NotNull, SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly object Serialize = new object();

        // A dictionary that caches type icon GUIDs, so they don't need to be calculated repeatedly.
        [NotNull, SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly Dictionary<Type, Guid?> TypeIconGuidDictionary = new Dictionary<Type, Guid?>();

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="types">Types to include in this presentation. Types not in this list will be ignored.</param>
        public AttributedNodePresentation([NotNull] IEnumerable<Type> types)
            : this(types, DefaultPresentationAttributes)
        {
            // The chained constructor runs first and performs the same check, so a null argument
            // already fails there.
            ContractUtils.RequiresNotNull(types, "types");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="types">Types to include in this presentation. Types not in this list will be ignored.</param>
        /// <param name="presentationAttributes">Presentation attributes to use.</param>
        public AttributedNodePresentation([NotNull] IEnumerable<Type> types,
            PresentationAttributes presentationAttributes)
        {
            ContractUtils.RequiresNotNull(types, "types");

            // Set only here, so the flags stay fixed for the lifetime of the object.
            PresentationAttributes = presentationAttributes;
            // UnionWith copies the elements into the private set, so later changes to the caller's
            // collection do not affect which types are presented.
            _types.UnionWith(types);
        }

        #endregion

        #region Contract Invariant Methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Creates the GUID for a type icon.
        /// </summary>
        /// <param name="type">Type to create the icon GUID for.</param>
        /// <returns>The resulting icon GUID, or <b>null</b> if the type doesn't have an icon.</returns>
        private static Guid? CreateTypeIconGuid([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");

            return null;
        }

        [CanBeNull]
        private static Image GetTypeImage([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");

            return null;
        }

        /// <summary>
        /// Never creates nodes: the out value is null and the result false.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Never edits nodes: the out value is null and the result false.
        /// </summary>
        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = null;
            return false;
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public string GetContent(object node, Guid columnGuid)
        {
            // Masks the flags, so a Description bit that is not set yields null. For example, with
            // only DisplayName set, the AND drops Description and no tooltip is returned.
            if ((PresentationAttributes & PresentationAttributes.Description)
                != PresentationAttributes.Description)
                return null;

            // Only the tooltip column gets text; every other column GUID yields null.
            if (columnGuid != ColumnGuids.Tooltip)
                return null;

            // The node is dereferenced without a null check (CA1062 is suppressed), so a null node
            // throws NullReferenceException.
            var type = node.GetType();
            // Uses the node's runtime type, so a subclass of a listed type also qualifies.
            if (!PresentType(type))
                return null;

            var descriptionAttribute = type.SelectSingleCustomAttribute<DescriptionAttribute>();
            // A presented type without the attribute simply has no tooltip.
            if (descriptionAttribute == null)
                return null;

            return descriptionAttribute.Description;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Delegates to GetTypeName with the runtime type, so the view argument is ignored and
            // every view shows the same name.
            return GetTypeName(node.GetType());
        }

        public string GetTypeName(Type type)
        {
            // Same flag-masking rule as GetContent, here for the DisplayName flag.
            if ((PresentationAttributes & PresentationAttributes.DisplayName)
                != PresentationAttributes.DisplayName)
                return null;

            if (!PresentType(type))
                return null;

            var displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
            if (displayNameAttribute == null)
                return null;

            return displayNameAttribute.DisplayName;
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
            // When the flag is off, an empty sequence is returned rather than null, so callers can
            // always enumerate the result.
            if ((PresentationAttributes & PresentationAttributes.ToolboxBitmap)
                != PresentationAttributes.ToolboxBitmap)
                return Enumerable.Empty<Guid>();

            if (!PresentType(type))
                return Enumerable.Empty<Guid>();

            // Avoid concurrent access to the Dictionary.

            Guid? iconGuid;
            // The cache is static and shared across all instances, and Dictionary does not support
            // concurrent writes, so lookup and insert happen under one static lock.
            lock (Serialize)
            {
                // The dictionary stores Guid?, so a type with no icon is cached as null and is not
                // recomputed on the next call.
                if (!TypeIconGuidDictionary.TryGetValue(type, out iconGuid))
                {
                    iconGuid = CreateTypeIconGuid(type);
                    TypeIconGuidDictionary.AddNew(type, iconGuid);
                }
            }

            // A cached null becomes an empty sequence; a value becomes a one-element sequence.
            if (!iconGuid.HasValue)
                return Enumerable.Empty<Guid>();

            return BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities.One(iconGuid.Value);
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Leaves nodeStyle untouched and reports false.
            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Backs the NotNull annotation on _types, which is assigned once at declaration and is
            // readonly.
            Contract.Invariant(_types != null);
        }

        /// <summary>
        /// Example: with Types = {Control}, testing Button succeeds because
        /// Control.IsAssignableFrom(Button) is true; testing string fails because no member is
        /// assignable from it.
        /// </summary>
        private bool PresentType([NotNull] Type typeToTest)
        {
            ContractUtils.RequiresNotNull(typeToTest, "typeToTest");

            // For now, we test just "assignable from".

            return Types.ContainsMatching(type => type.IsAssignableFrom(typeToTest));
        }

        /// <summary>List of types that this object can present.</summary>
        [NotNull]
        public HashSet<Type> Types
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<HashSet<Type>>();

                // Returns the live set, not a copy, so additions or removals through this property
                // change which types later queries present.
                return _types;
            }
        }

        /// <summary>
        /// Presentation attributes that this implementation supports.
        /// </summary>
        public PresentationAttributes PresentationAttributes
        {
            get;
            private set;
        }
    }
}
