using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Interface of an object that manages browse protocol support, including display and node identification.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IBrowseSupportContract))]
    public interface IBrowseSupport : IDisposable
    {
        /// <summary>
        /// Returns the CurrentPath of the IBrowseSupport.
        /// </summary>
        [NotNull]
        IEnumerable<object> CurrentPath { get; }

        /// <summary>
        /// Returns the MinimumLevel of the IBrowseSupport.
        /// </summary>
        int MinimumLevel { get; }

        /// <summary>
        /// Returns whether it is possible to select more than one node.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        bool MultiSelect { get; }

        /// <summary>
        /// Returns the SelectedNodePaths of the IBrowseSupport.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        IEnumerable<IEnumerable<object>> SelectedNodePaths { get; }

        /// <summary>
        /// Returns TerminalNodePlace of the IBrowseSupport.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        BrowseTerminalNodePlace TerminalNodePlace { get; }

        /// <summary>
        /// Creates a new IBrowseable.
        /// </summary>
        /// <returns>
        /// The newly created IBrowseable.
        /// </returns>
        [NotNull]
        IBrowseable CreateBrowseable();

        /// <summary>
        /// Creates a new IBrowsePresentation.
        /// </summary>
        /// <returns>
        /// The newly created IBrowsePresentation.
        /// </returns>
        [NotNull]
        IBrowsePresentation CreateBrowsePresentation();

        /// <summary>
        /// Creates a new BrowseNodesControlOptions.
        /// </summary>
        /// <returns>
        /// The newly created BrowseNodesControlOptions.
        /// </returns>
        [NotNull]
        BrowseNodesControlOptions CreateControlOptions();

        /// <summary>
        /// Creates a new INodePresentation.
        /// </summary>
        /// <returns>
        /// The newly created INodePresentation.
        /// </returns>
        [NotNull]
        INodePresentation CreateNodePresentation();

        /// <summary>
        /// Evaluates whether the given node "passes" the filter criteria and thus can be put into the selected list.
        /// </summary>
        /// <param name="node">
        /// The node to be evaluated.
        /// </param>
        /// <returns>
        /// "True" if the node
        ///  "passes" the filter criteria and thus can be put into the selected list.
        /// </returns>
        bool SelectableFilter([NotNull] object node);
    }
}
