/*
 * Builds a tree of positions over a read-only security key service, expanded one level at a time:
 * the service element is the root, security group folders are the inner nodes, and security groups
 * are the leaves. Each node method returns its own position together with an enumerator of child
 * traversers. Each child traverser holds a lambda that calls SecurityGroupFolder or SecurityGroup
 * for one child, so building a parent does not query any of its children. The treeNodeTypes flags
 * decide, at every level, whether folder names are listed and whether groups are browsed. A query
 * failure is stored on the node's position, and that node then has no children.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Collections.Specialized; 
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Graphs.Internal;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;
using System;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs
{
    /// <summary>
    /// Helper methods for traversing a <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/> tree.
    /// </summary>
  
    internal static class UAPubSubSecurityKeyServiceNodeTreeTraversal
    {
        /// <summary>
        /// Security group folder of SecurityKeyServiceElement.
        /// </summary>
        /// <param name="parentPosition">Parent <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/> object.</param>
        /// <param name="securityGroupFolderPath">SecurityGroupFolderPath.</param>
        /// <param name="securityGroupFolderName">SecurityGroupFolderName.</param>
        /// <param name="treeNodeTypes">The <see cref="UAPubSubSecurityKeyServiceTreeNodeTypes"/> enumeration value that indicates what kind of tree nodes to include.</param>
        /// <param name="readOnlyPubSubSecurityKeyService">Reference of IUAReadOnlyPubSubSecurityKeyService</param>
        public static (UAPubSubSecurityKeyServiceNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>) SecurityGroupFolder([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition parentPosition, [NotNull][ItemNotNull] IReadOnlyList<string> securityGroupFolderPath, [NotNull] string securityGroupFolderName, UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes, [NotNull] IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
        {
            //
            // Process security group folder.
            //

            var newSecurityGroupFolderPath = new List<string>(securityGroupFolderPath)
            {
                securityGroupFolderName
            };

            // Folder names are listed only when the SecurityGroupFolder flag is set. Otherwise the
            // result is null, which means "not requested", not "failed". The outcome is read
            // further down through Succeeded, Exception and Value.
            var listSecurityGroupFolderNamesFunctionResult = treeNodeTypes.HasFlag(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroupFolder) ?
                ValueResult.PerformOperation(() => readOnlyPubSubSecurityKeyService.ListSecurityGroupFolderNames(newSecurityGroupFolderPath))
                : null;

            // This stays null in two cases: when groups are not requested, and when the folder
            // listing did not succeed.
            ValueResult<KeyedCollection<string, BriviNex.BaseLib.Security.KeyManagement.Configuration.SecurityGroupElement>> browseSecurityGroupsFunctionResult = null;
            // A null listing result counts as success here. For example, with only the
            // SecurityGroup flag set, the listing is skipped, this condition is true, and groups
            // are still browsed. A failed listing skips the browse, so a second query is not made
            // for a folder that already failed.
            if( (listSecurityGroupFolderNamesFunctionResult?.Succeeded ?? true))
            {
                // Browses the groups held directly in the extended path, that is, the parent path
                // plus this folder's name.
                browseSecurityGroupsFunctionResult = treeNodeTypes.HasFlag(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroup) ?
                    ValueResult.PerformOperation(() => readOnlyPubSubSecurityKeyService.BrowseSecurityGroups(newSecurityGroupFolderPath, false))
                    : null;
            }

            // Takes the first exception in order: the folder listing first, then the group browse.
            // The null-conditional skips results that were never produced. The value is null when
            // neither result carries an exception.
            var exception = new OperationResult[] { listSecurityGroupFolderNamesFunctionResult, browseSecurityGroupsFunctionResult}.FirstOrDefault(result => result?.Exception != null)?.Exception;

            // The node must exist before the child enumerator is built, because the child lambdas
            // capture it and pass it on as the parent position of every child.
            var node = new UAPubSubSecurityKeyServiceNodeTreePosition(parentPosition, exception)
            {
                SecurityGroupFolderName = securityGroupFolderName
            };

            // A node with an exception gets the empty enumerator, so it shows the error and no
            // partial children. Otherwise an enumerator is appended only when its result is
            // non-null, so the Value dereferences in the lambdas apply only to results that were
            // produced. Folders come before groups. For example, with both flags set, 2 folder
            // names and 3 groups, this gives 5 child traversers, and the 2 folders come first.
            IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>
                childTreeNodeTraverserEnumerator =
                exception != null ? EmptyEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>.Instance :
                new ConcatenatingEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>(
                IEnumerableExtension.AppendOneIf<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>(
                     IEnumerableExtension.AppendOneIf<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>
                    (Enumerable.Empty<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>(), (listSecurityGroupFolderNamesFunctionResult != null), () => GetSecurityGroupFolderNameEnumerator(node, listSecurityGroupFolderNamesFunctionResult.Value, newSecurityGroupFolderPath, treeNodeTypes, readOnlyPubSubSecurityKeyService)),
                     (browseSecurityGroupsFunctionResult != null), () => GetSecurityGroupEnumerator(node, browseSecurityGroupsFunctionResult.Value, newSecurityGroupFolderPath, treeNodeTypes, readOnlyPubSubSecurityKeyService)).ToList());

            // Returns the position together with its child enumerator. The caller advances the
            // enumerator to reach the children.
            return (node, childTreeNodeTraverserEnumerator);

        }

        /// <summary>
        /// Security group of SecurityKeyServiceElement.
        /// </summary>
        /// <param name="parentPosition">Parent <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/> object.</param>
        /// <param name="securityGroupFolderPath">Security Group Folder Path.</param>
        /// <param name="securityGroupElement">SecurityGroupElement.</param>
        /// <param name="treeNodeTypes">The <see cref="UAPubSubSecurityKeyServiceTreeNodeTypes"/> enumeration value that indicates what kind of tree nodes to include.</param>
        /// <param name="readOnlyPubSubSecurityKeyService">Reference of readOnlyPubSubSecurityKeyService.</param>
        public static (UAPubSubSecurityKeyServiceNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>)
            SecurityGroup([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition parentPosition, [NotNull][ItemNotNull] IReadOnlyList<string> securityGroupFolderPath, [NotNull] BriviNex.BaseLib.Security.KeyManagement.Configuration.SecurityGroupElement securityGroupElement, UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes, [NotNull] IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
        {
            //
            // Process node
            //
            var node = new UAPubSubSecurityKeyServiceNodeTreePosition(parentPosition, null)
            {
                SecurityGroupElement = securityGroupElement
            };
            // Security groups are leaves. No service query is made for them, so the position is
            // created with a null exception and an empty child enumerator.
            IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>> childTreeNodeTraverserEnumerator = EmptyEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>.Instance;

            // Returns the leaf position and its empty child enumerator, in the same tuple shape as
            // the other node methods.
            return (node, childTreeNodeTraverserEnumerator);
        }

        /// <summary>
        /// Process SecurityKeyServiceElement node.
        /// </summary>
        /// <param name="parentPosition">Parent <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/> object.</param>
        /// <param name="securityKeyServiceElement">SecurityKeyServiceElement.</param>
        /// <param name="treeNodeTypes">The <see cref="UAPubSubSecurityKeyServiceTreeNodeTypes"/> enumeration value that indicates what kind of tree nodes to include.</param>
        /// <param name="readOnlyPubSubSecurityKeyService">Reference of readOnlyPubSubSecurityKeyService.</param>
        public static (UAPubSubSecurityKeyServiceNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>)
            SecurityKeyService([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition parentPosition, [NotNull] BriviNex.BaseLib.Info securityKeyServiceElement, UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes, [NotNull] IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
        {
            //
            // Process node (List security group folder and security group)
            //
            string[] securityGroupFolderPath = Array.Empty<string>();

            // As in SecurityGroupFolder, this stays null when groups are not requested or when the
            // top-level folder listing did not succeed.
            ValueResult<KeyedCollection<string, BriviNex.BaseLib.Security.KeyManagement.Configuration.SecurityGroupElement>> browseSecurityGroupsFunctionResult = null;
            // The root uses an empty folder path, so this lists the top-level folder names. It
            // runs only when the SecurityGroupFolder flag is set.
            var listSecurityGroupFolderNamesFunctionResult = treeNodeTypes.HasFlag(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroupFolder) ?
                ValueResult.PerformOperation(() => readOnlyPubSubSecurityKeyService.ListSecurityGroupFolderNames(securityGroupFolderPath))
                : null;

            // A skipped listing counts as success, the same rule as at folder level. Groups at the
            // root are browsed unless the listing failed.
            if ((listSecurityGroupFolderNamesFunctionResult?.Succeeded ?? true))
            {
                // Browses the groups that sit directly at the root, outside any folder.
                browseSecurityGroupsFunctionResult = treeNodeTypes.HasFlag(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroup) ?
                    ValueResult.PerformOperation(() => readOnlyPubSubSecurityKeyService.BrowseSecurityGroups(securityGroupFolderPath, false))
                : null;
            }

            // Takes the first exception found, the listing before the browse. The value is null
            // when both queries were skipped or neither failed.
            var exception = new OperationResult[] { listSecurityGroupFolderNamesFunctionResult, browseSecurityGroupsFunctionResult}.FirstOrDefault(result => result?.Exception != null)?.Exception;

            // The root position stores the service element and whatever parent it was given, which
            // may be null. A failure at the root is recorded here instead of being thrown.
            var node = new UAPubSubSecurityKeyServiceNodeTreePosition(parentPosition, exception)
            {
                SecurityKeyServiceElement = securityKeyServiceElement
            };

            // This is assembled the same way as for a folder. The children receive the empty root
            // path, and each SecurityGroupFolder call appends its own name to it. For example,
            // folder "A" gets the path ["A"], and its subfolder "B" gets ["A", "B"].
            IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>
                childTreeNodeTraverserEnumerator =
                exception != null ? EmptyEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>.Instance :
                new ConcatenatingEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>(
                IEnumerableExtension.AppendOneIf<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>(
                     IEnumerableExtension.AppendOneIf<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>
                    (Enumerable.Empty<IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>>(), (listSecurityGroupFolderNamesFunctionResult != null), () => GetSecurityGroupFolderNameEnumerator(node, listSecurityGroupFolderNamesFunctionResult.Value, securityGroupFolderPath, treeNodeTypes, readOnlyPubSubSecurityKeyService)),
                     (browseSecurityGroupsFunctionResult != null), () => GetSecurityGroupEnumerator(node, browseSecurityGroupsFunctionResult.Value, securityGroupFolderPath, treeNodeTypes, readOnlyPubSubSecurityKeyService)).ToList());

            // Returns the root position and the enumerator of its top-level folders and groups.
            return (node, childTreeNodeTraverserEnumerator);
        }

        /// <summary>
        /// Gets the enumerator for <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/>, Security group folder. 
        /// </summary>
        /// <param name="nodeTreePosition">node of tree.</param>
        /// <param name="securityGroupFolderNames">securityGroupFolderNames.</param>
        /// <param name="securityGroupFolderPath">securityGroupFolderPath.</param>
        /// <param name="treeNodeTypes">treeNodeTypes</param>
        /// <param name="readOnlyPubSubSecurityKeyService">Reference of readOnlyPubSubSecurityKeyService</param>
        [NotNull]
        private static IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>
           GetSecurityGroupFolderNameEnumerator([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition nodeTreePosition, [NotNull][ItemNotNull] StringCollection securityGroupFolderNames, [NotNull][ItemNotNull] IReadOnlyList<string> securityGroupFolderPath, UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes, [NotNull] IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
        {
            // Select is lazy, so traversers are created one at a time as the enumerator advances.
            // Each traverser captures its own name. Sibling folders share the same path object,
            // but SecurityGroupFolder copies it into a new list before appending, so one sibling's
            // name never leaks into another's path.
            return securityGroupFolderNames.Select(
                name => new FunctionDefinedTreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>(
                    () => SecurityGroupFolder(nodeTreePosition, securityGroupFolderPath, name, treeNodeTypes, readOnlyPubSubSecurityKeyService))).GetEnumerator();
        }

        /// <summary>
        /// Gets the enumerator for <see cref="UAPubSubSecurityKeyServiceNodeTreePosition"/>, Security group. 
        /// </summary>
        /// <param name="nodeTreePosition">node of tree.</param>
        /// <param name="securityGroupElements">securityGroupElements.</param>
        /// <param name="securityGroupFolderPath">securityGroupFolderPath.</param>
        /// <param name="treeNodeTypes">treeNodeTypes</param>
        /// <param name="readOnlyPubSubSecurityKeyService">Reference of readOnlyPubSubSecurityKeyService</param>
        [NotNull]
        private static IEnumerator<ITreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>>
           GetSecurityGroupEnumerator([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition nodeTreePosition, [NotNull][ItemNotNull] KeyedCollection<string, BriviNex.BaseLib.Security.KeyManagement.Configuration.SecurityGroupElement> securityGroupElements, [NotNull][ItemNotNull] IReadOnlyList<string> securityGroupFolderPath, UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes, [NotNull] IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
        {
            // Creates one leaf traverser for each browsed group element. Each carries the current
            // folder path and uses nodeTreePosition as its parent. Enumeration follows the
            // collection's order.
            return securityGroupElements.Select(
                element => new FunctionDefinedTreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>(
                    () => SecurityGroup(nodeTreePosition, securityGroupFolderPath, element, treeNodeTypes, readOnlyPubSubSecurityKeyService))).GetEnumerator();
        }
    }
}
