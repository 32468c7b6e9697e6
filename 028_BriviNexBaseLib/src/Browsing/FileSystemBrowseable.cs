using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents file system objects that can be organized in a tree structure.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class FileSystemBrowseable : IBrowseable
    {
        /// <summary>
        /// Provides available sub-branches given their parent node, or an empty enumerable reference,
        /// for nodes without sub-branches. Appropriately provides opportunity to report problems with previous browse operations.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="nodeFilter">
        /// Node filter. Not supported.
        /// </param>
        /// <param name="branches">
        /// The output list of all available sub-branches.
        /// </param>
        /// <param name="exceptions">
        /// The output list of all exceptions encountered since previous browse operation.
        /// If no exception occurred, an empty enumerable is returned.
        /// </param>
        /// <seealso cref="IBrowseable.BrowseBranches"/>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Only a DirectoryInfo is accepted here. Any other type throws InvalidCastException. A
            // null parent throws on the next call. Neither error is turned into a reported
            // exception.
            var directoryInfo = (DirectoryInfo) parentNode;
            IEnumerable<DirectoryInfo> directories;
            try
            {
                // The three catch blocks below turn a missing or inaccessible directory into an
                // empty node with one reported exception, so one bad folder does not abort
                // browsing the tree. Other exception types still propagate to the caller.
                directories = directoryInfo.EnumerateDirectories();
            }
            catch (DirectoryNotFoundException exception)
            {
                branches = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            catch (SecurityException exception)
            {
                branches = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            catch (UnauthorizedAccessException exception)
            {
                branches = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            // Hidden entries are never offered as branches. The flag is tested bitwise, so
            // Directory|Hidden (16|2 = 18) gives 18 & 2 = 2, which is nonzero, and the entry is
            // dropped. This Where is deferred and runs only when the caller walks branches.
            branches = directories.Where(info => (info.Attributes & FileAttributes.Hidden) == 0);
            // On success the exceptions output is an empty sequence, never null, so callers can
            // enumerate it without a check.
            exceptions = Enumerable.Empty<Exception>();
        }


        /// <summary>
        /// Provides available leaves given their parent node,
        /// or an empty enumerable reference, for nodes without leaves.
        /// Appropriately provides opportunity to report problems with previous browse operations.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="nodeFilter">
        /// Node filter. Not supported.
        /// </param>
        /// <param name="leaves">
        /// The output list of all available leaves.
        /// </param>
        /// <param name="exceptions">
        /// The output list of all exceptions encountered since previous browse operation.
        /// If no exception occurred, an empty enumerable is returned.
        /// </param>
        /// <seealso cref="IBrowseable.BrowseLeaves"/>
        public void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // The same rules as BrowseBranches apply. A non-DirectoryInfo parent throws instead of
            // being reported.
            var directoryInfo = (DirectoryInfo)parentNode;
            IEnumerable<FileInfo> files;
            try
            {
                files = directoryInfo.EnumerateFiles();
            }
            catch (DirectoryNotFoundException exception)
            {
                // A missing or inaccessible directory gives no leaves and exactly one reported
                // exception. Any other exception type propagates.
                leaves = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            catch (SecurityException exception)
            {
                leaves = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            catch (UnauthorizedAccessException exception)
            {
                leaves = Enumerable.Empty<object>();
                exceptions = EnumerableUtilities.One(exception);
                return;
            }
            // Hidden files are skipped by the same bitwise Hidden test. Filtering is deferred
            // until the caller enumerates leaves.
            leaves = files.Where(info => (info.Attributes & FileAttributes.Hidden) == 0);
            exceptions = Enumerable.Empty<Exception>();
        }


        /// <summary>
        /// Indicates whether given pair of nodes (a parent and a node) represents
        /// another way to arrive to a same object, by equality comparison.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // parentNode is not used. Static Equals treats two nulls as equal. FileSystemInfo does
            // not override Equals, so two instances for the same path match only if they are the
            // same object.
            return Equals(nodeA, nodeB);
        }


        /// <summary>
        /// Creates a new node by its type. Is not applicable, as FileSystem currently doesn't have a provider for creating nodes.
        /// Throws exception.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="type">
        /// Class of an object being created:
        /// one of the types returned from the <code>GetAddableBranchTypes()</code> method.
        /// </param>
        /// <param name="name">
        /// Name to assign to the newly created node.
        /// </param>
        /// <param name="node">
        /// The created node.
        /// </param>
        /// <param name="exception">
        /// Not used.
        /// </param>
        /// <seealso cref="IBrowseable.CreateNode"/>
        /// <seealso cref="GetAddableBranchTypes"/>
        public void CreateNode(object parentNode, Type type, string name, out object node,
            out Exception exception)
        {
            // This always throws, whatever the arguments, so neither out parameter is ever
            // assigned. GetAddableBranchTypes and GetAddableLeafTypes return empty sequences to
            // match this.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Checks whether the file system object may have sub-directories or files.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="parentHasBranches">
        /// The output flag that returns <b>true</b> in case that the <paramref name="parentNode"/> is a directory,
        /// and <b>false</b> in the other case.
        /// </param>
        /// <param name="parentHasLeaves">
        /// The output flag that returns <b>true</b> in case that the <paramref name="parentNode"/> is a directory,
        /// and <b>false</b> in the other case.
        /// </param>
        /// <param name="exceptions">
        /// The output list of all exceptions encountered since previous browse operation.
        /// If no exception occurred, an empty enumerable is returned.
        /// </param>
        /// <seealso cref="IBrowseable.HasChildren"/>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions)
        {
            // The cast is to FileSystemInfo, so a FileInfo is also accepted and reports false for
            // both flags. The flags tell only whether children are possible: an empty directory
            // still reports true for both.
            var fileSystemInfo = (FileSystemInfo) parentNode;
            bool directory = (fileSystemInfo.Attributes & FileAttributes.Directory) != 0;
            parentHasBranches = directory;
            parentHasLeaves = directory;
            exceptions = Enumerable.Empty<Exception>();
        }


        /// <summary>
        /// Clears all cached information about the parent, to reflect a change.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <seealso cref="IBrowseable.InvalidateCache"/>
        public void InvalidateCache(object parentNode)
        {
            var fileSystemInfo = (FileSystemInfo) parentNode;
            // Refresh discards the cached attributes, so later IsBranch, IsLeaf and HasChildren
            // calls on this same instance see the current state. Browse results are re-read on
            // every call anyway.
            fileSystemInfo.Refresh();
        }


        /// <summary>
        /// Checks whether the node is a branch.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="node">
        /// The instance of <see cref="FileSystemInfo"/> to check.
        /// </param>
        /// <returns>
        /// Returns <b>true</b> in case that the <paramref name="node"/> is a directory,
        /// and <b>false</b> in the other case.
        /// </returns>
        /// <seealso cref="IBrowseable.IsBranch"/>
        public bool IsBranch(object parentNode, object node)
        {
            var fileSystemInfo = (FileSystemInfo) node;
            // parentNode is ignored. IsBranch and IsLeaf test the same bit with opposite results,
            // so every node is exactly one of the two.
            return (fileSystemInfo.Attributes & FileAttributes.Directory) != 0;
        }


        /// <summary>
        /// Checks whether the node is a leaf.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="node">
        /// The instance of <see cref="FileSystemInfo"/> to check.
        /// </param>
        /// <returns>
        /// Returns <b>true</b> in case that the <paramref name="node"/> is not a directory,
        /// and <b>false</b> in the other case.
        /// </returns>
        /// <seealso cref="IBrowseable.IsLeaf"/>
        public bool IsLeaf(object parentNode, object node)
        {
            var fileSystemInfo = (FileSystemInfo) node;
            return (fileSystemInfo.Attributes & FileAttributes.Directory) == 0;
        }


        /// <summary>
        /// Indicates whether a node can be selected.
        /// Navigation parameters like search path and matching method are already taken into account.
        /// This affects visualization only, e.g. in a browse tree selection control.
        /// It doesn't affect programmatic results of [MatchNodes] and [Browse*] operations.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <param name="node">
        /// The instance of <see cref="FileSystemInfo"/> to check.
        /// </param>
        /// <returns>
        /// Always returns <b>true</b>, as always all objects in the file system can be selected.
        /// </returns>
        /// <seealso cref="IBrowseable.IsSelectable"/>
        public bool IsSelectable(object parentNode, object node)
        {
            return true;
        }


        /// <summary>
        /// Indicates which branch types may be created.
        /// Is not applicable, as FileSystem doesn't have provider for creating nodes.
        /// Returns an empty <see cref="Type"/> enumerable.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <returns>
        /// Returns an empty <see cref="Type"/> enumerable.
        /// </returns>
        /// <seealso cref="IBrowseable.GetAddableBranchTypes"/>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            // This stays empty because CreateNode always throws NotSupportedException.
            return Enumerable.Empty<Type>();
        }


        /// <summary>
        /// Indicates which leaf types may be created.
        /// Is not applicable, as FileSystem doesn't have provider for creating nodes.
        /// Returns an empty <see cref="Type"/> enumerable.
        /// </summary>
        /// <param name="parentNode">
        /// The instance of <see cref="DirectoryInfo"/>.
        /// </param>
        /// <returns>
        /// Returns an empty <see cref="Type"/> enumerable.
        /// </returns>
        /// <seealso cref="IBrowseable.GetAddableLeafTypes"/>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            return Enumerable.Empty<Type>();
        }
    }
}
