/*
 * Holds the node model behind the tree view: a root built from the caller's members, category
 * groups, and one node per member name whose children come from an IMemberInfoProvider. Members
 * sharing a name are grouped into one MemberInfoOverloads, and each member node is listed both
 * directly and under a category keyed by its category text. A node's child list stays null until
 * Nodes or Categories is read, except for nodes the provider calls not intermediate, which get an
 * empty list at once. HasAnySuitableNode reports null for unbuilt nodes instead of forcing a fill,
 * and the comparer orders tree view nodes by their text.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms.Browsing;

#endregion

namespace BriviNex.BaseLib.Forms
{
    partial class MemberPathInput
    {
        #region Private nested types

        /// <summary>
        /// Base of the node model; it holds member children plus the expansion and selectability
        /// state, which outlive the TreeNodes that the view rebuilds.
        /// </summary>
        private class MemberInputTreeNode
        {
            #region Private fields

            /// <summary>
            /// Null means the children were not built yet; an empty list means built and empty.
            /// </summary>
            [CanBeNull]
            private Collection<MemberInfoTreeNode> _nodes;

            #endregion

            #region Protected constructors

            protected MemberInputTreeNode()
            {
            }

            #endregion

            #region Public properties

            [NotNull]
            public Collection<MemberInfoTreeNode> Nodes
            {
                get
                {
                    // Reading Nodes triggers the fill, so even enumerating children may call the
                    // member provider.
                    this.FillNodes();
                    return this._nodes ?? (this._nodes = new Collection<MemberInfoTreeNode>());
                }
            }

            /// <summary>
            /// Stored by RememberExpandedNodes before the view is cleared, and read when the view
            /// is refilled.
            /// </summary>
            public bool WasExpanded { get; set; }

            public virtual bool CanBeSelected { get; set; }

            #endregion

            #region Public methods

            public virtual void AddMember([NotNull] MemberInfoTreeNode member)
            {
                this.Nodes.Add(member);
            }

            /// <summary>
            /// Searches built descendants depth-first without triggering fills: zero types gives
            /// false, an unbuilt node gives null, a match anywhere gives true, and an unbuilt
            /// descendant with no match elsewhere makes the answer null rather than false.
            /// </summary>
            public bool? HasAnySuitableNode(MemberTypes memberTypes)
            {
                if (memberTypes == 0)
                    return false;
                if (this._nodes == null)
                    return null;
                bool anyUndeterminted = false;

                // Reads _nodes directly rather than Nodes, so no provider calls happen here.
                foreach (MemberInfoTreeNode memberInfoTreeNode in this._nodes)
                {
                    if (memberInfoTreeNode.IsSuitableType(memberTypes))
                        return true;
                    bool? anySuitableNode = memberInfoTreeNode.HasAnySuitableNode(memberTypes);
                    if (anySuitableNode != null && anySuitableNode.Value)
                        return true;
                    if (anySuitableNode == null)
                        anyUndeterminted = true;
                }
                if (anyUndeterminted)
                    return null;
                return false;
            }

            [CanBeNull]
            public MemberInfoTreeNode FindMemberInfoTreeNode([CanBeNull] [LocalizationRequired(false)] string memberPath)
            {
                // Walks the model by name one level at a time, building children as needed; unlike
                // the tree view search it ignores categories and filters, and it returns null if
                // the path is empty or any name is missing.
                string[] memberNames = MemberInfoPath.SplitToMemberName(memberPath);
                if (!memberNames.Any())
                    return null;
                MemberInputTreeNode tree = this;
                foreach (string memberName in memberNames)
                {
                    bool treeFirstSelect = false;
                    foreach (MemberInfoTreeNode item in tree.Nodes)
                        if (item.MemberInfoOverloads.Equals(memberName))
                        {
                            tree = item;
                            treeFirstSelect = true;
                            break;
                        }
                    if (!treeFirstSelect)
                        return null;
                }
                return tree as MemberInfoTreeNode;
            }

            #endregion

            #region Protected methods

            /// <summary>
            /// Only creates an empty list; subclasses call this first and then add their members.
            /// </summary>
            protected virtual void FillingNodes()
            {
                if (this._nodes == null)
                    this._nodes = new Collection<MemberInfoTreeNode>();
            }

            #endregion

            #region Protected methods

            /// <summary>
            /// Fills once; later calls find _nodes set and do nothing.
            /// </summary>
            protected void FillNodes()
            {
                if (this._nodes == null)
                    this.FillingNodes();
            }

            #endregion
        }

        /// <summary>
        /// Grouping row for one category name; its children are the same node objects that are also
        /// listed directly under the parent.
        /// </summary>
        private class MemberCategoryTreeNode : MemberInputTreeNode
        {
            #region Public constructors

            public MemberCategoryTreeNode(
                [LocalizationRequired(true)] [NotNull] string category)
            {
                this.Category = category;
            }

            #endregion

            #region Public properties

            [LocalizationRequired(true)]
            [NotNull]
            public string Category { get; private set; }

            #endregion
        }

        /// <summary>
        /// Adds a category index: each added member goes both into Nodes and into the group for its
        /// category.
        /// </summary>
        private class MemberInputCategorizedTreeNode : MemberInputTreeNode
        {
            #region Private fields

            [NotNull]
            private readonly Dictionary<string, MemberCategoryTreeNode> _categories =
                new Dictionary<string, MemberCategoryTreeNode>();

            #endregion

            #region Protected constructors

            protected MemberInputCategorizedTreeNode()
            {
            }

            #endregion

            #region Public properties

            [NotNull]
            public Dictionary<string, MemberCategoryTreeNode> Categories
            {
                get
                {
                    // Fills first so that every group exists when the dictionary is read.
                    this.FillNodes();
                    return this._categories;
                }
            }

            #endregion

            #region Public methods

            public override void AddMember(MemberInfoTreeNode member)
            {
                base.AddMember(member);
                // Members without a category share the group named by the resource text.
                string category = member.MemberInfoOverloads.AnyCategory ?? Resource1.MemberInput_AddItemToGroup_MiscGroupName;
                MemberCategoryTreeNode treeNode;
                // A group is created the first time its category name appears.
                if (this._categories.ContainsKey(category))
                    treeNode = this._categories[category];
                else
                {
                    treeNode = new MemberCategoryTreeNode(category);
                    this._categories.Add(category, treeNode);
                }
                treeNode.AddMember(member);
            }

            #endregion

            #region Protected methods

            protected void AddMembers(
                [NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                // Null entries are skipped, and members with the same name join one overloads
                // entry.
                var memberInfoOverloadsCollection = new MemberInfoOverloadsCollection();
                foreach (MemberInfo memberInfo in members.Where(memberInfo => memberInfo != null))
                    memberInfoOverloadsCollection.AddMemberInfo(memberInfo);
                // When the flag is false, one-parameter overloads are taken out of every entry and
                // re-added through AddMemberInfoWithOneParameter; they are collected first so the
                // collection is not changed while it is being enumerated.
                if (!notGroupedMethodWithOneParameter)
                {
                    var memberInfoWithOneParameterList = new List<MemberInfo>();
                    foreach (MemberInfoOverloads memberInfoOverloads in memberInfoOverloadsCollection)
                        memberInfoWithOneParameterList.AddRange(memberInfoOverloads.GetAndRemoveOverloadsWithOneParameter());
                    foreach (MemberInfo memberInfo in memberInfoWithOneParameterList)
                        memberInfoOverloadsCollection.AddMemberInfoWithOneParameter(memberInfo);
                }
                // As a parent, this is a MemberInfoTreeNode for children of a member node and null
                // for the root, so top-level paths start with the member itself.
                foreach (MemberInfoOverloads memberInfoOverloads in memberInfoOverloadsCollection)
                    this.AddMember(new MemberInfoTreeNode(memberInfoOverloads, this as MemberInfoTreeNode, memberInfoProvider, notGroupedMethodWithOneParameter));
            }

            #endregion
        }

        /// <summary>
        /// Adds all top-level members at construction; their own children still fill lazily.
        /// </summary>
        private class MemberRootTreeNode: MemberInputCategorizedTreeNode
        {
            #region Public constructors

            public MemberRootTreeNode([NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                this.AddMembers(members, memberInfoProvider, notGroupedMethodWithOneParameter);
            }

            #endregion
        }

        /// <summary>
        /// One name in a member path; its children come from the provider for the path ending at
        /// this node.
        /// </summary>
        private class MemberInfoTreeNode : MemberInputCategorizedTreeNode
        {
            #region Private fields

            [NotNull]
            private readonly IMemberInfoProvider _memberInfoProvider;
            private readonly bool _notGroupedMethodWithOneParameter;
            [CanBeNull]
            private readonly MemberInfoTreeNode _parent;

            #endregion

            #region Public constructors

            public MemberInfoTreeNode([NotNull] MemberInfoOverloads memberInfoOverloads, [CanBeNull] MemberInfoTreeNode parent, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                this.MemberInfoOverloads = memberInfoOverloads;
                // The parent must be set before MemberInfoPath is read below, because the path is
                // built by walking the parents.
                this._parent = parent;
                this._memberInfoProvider = memberInfoProvider;
                this._notGroupedMethodWithOneParameter = notGroupedMethodWithOneParameter;
                var memberInfoPath = this.MemberInfoPath;
                // Nodes the provider reports as not intermediate get an empty child list now, so
                // they never fill and HasAnySuitableNode answers false for them instead of null.
                if (!this._memberInfoProvider.IsIntermediate(memberInfoPath))
                    base.FillingNodes();
                // Whether this member may end a selectable path, as the provider decides.
                this.IsFinalMember = this._memberInfoProvider.IsFinal(memberInfoPath);
            }

            #endregion

            #region Public properties

            [NotNull]
            public MemberInfoOverloads MemberInfoOverloads { get; private set; }

            [NotNull]
            public MemberInfoPath MemberInfoPath
            {
                get
                {
                    // Walks from this node up to the root, inserting each default member at the
                    // front, so the path runs root first; a new path is built on each read.
                    var list = new List<MemberInfo>();
                    for (MemberInfoTreeNode memberInfoTreeNodeCurrent = this;
                        memberInfoTreeNodeCurrent != null; memberInfoTreeNodeCurrent = memberInfoTreeNodeCurrent._parent)
                        list.Insert(0, memberInfoTreeNodeCurrent.MemberInfoOverloads.DefaultMemberInfo);
                    return new MemberInfoPath(list);
                }
            }

            [LocalizationRequired(false)]
            [NotNull]
            public string MemberPath
            {
                get
                {
                    // Same walk using the names, joined by ElementPath.PathFromElements.
                    var list = new List<string>();
                    for (MemberInfoTreeNode memberInfoTreeNodeCurrent = this;
                        memberInfoTreeNodeCurrent != null; memberInfoTreeNodeCurrent = memberInfoTreeNodeCurrent._parent)
                        list.Insert(0, memberInfoTreeNodeCurrent.MemberInfoOverloads.Name);
                    return ElementPath.PathFromElements(list);
                }
            }

            public bool IsFinalMember { get; private set; }

            public bool IsSuitableType(MemberTypes memberTypes)
            {
                // True if any bit matches; for example a Method node passes Method|Property but
                // fails Property alone.
                return ((this.MemberInfoOverloads.MemberType & memberTypes) != 0);
            }
            #endregion

            #region Protected methods

            protected override void FillingNodes()
            {
                // The list must exist before AddMembers, because AddMember reads Nodes, which
                // would otherwise start this fill again.
                base.FillingNodes();
                // Asks the provider for the members under this node's full path.
                this.AddMembers(this._memberInfoProvider.GetMembers(this.MemberInfoPath), this._memberInfoProvider, this._notGroupedMethodWithOneParameter);
            }

            #endregion
        }

        /// <summary>
        /// Orders tree nodes by their text with StrCmpLogicalW, which compares runs of digits by
        /// numeric value.
        /// </summary>
        private class MemberInputTreeNodeComparer : System.Collections.IComparer
        {
            #region Private fields

            private readonly bool _ascending;

            #endregion

            #region Public constructors

            public MemberInputTreeNodeComparer() : this(true)
            {
            }

            public MemberInputTreeNodeComparer(bool ascending)
            {
                this._ascending = ascending;
            }

            #endregion

            #region Public methods

            [SecuritySafeCritical]
            public int Compare([CanBeNull] object x, [CanBeNull] object y)
            {
                var xNode = x as TreeNode;
                var yNode = y as TreeNode;
                // Null or non-TreeNode arguments sort before real nodes, and two of them compare
                // equal.
                if (xNode == null)
                {
                    if (yNode == null)
                        return 0;
                    return -1;
                }
                if (yNode == null)
                    return 1;
                // A descending comparer flips the sign of the result.
                return Browsing.SafeNativeMethods.StrCmpLogicalW(xNode.Text, yNode.Text) * (this._ascending ? 1 : -1);
            }

            #endregion
        }

        #endregion
    }
}
