using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// The IBrowseSupport interface implements members that supports generic form for browsing nodes by using
    /// new generic browse library.
    /// </summary>
    /// <remarks>
    /// The class has to implement this interface as well as all interfaces and properties for a data access.
    /// </remarks>
    [ComVisible(false)]
    public interface IBrowseSupport : IDisposable
    {
        /// <summary>
        /// Gets value of current path.
        /// </summary>
        [NotNull]
        IEnumerable<Object> CurrentPath
        {
            // Declared NotNull; an empty sequence stands for no current path.
            get;
        }

        /// <summary>
        /// Value of the minimum level where a selected node must be displayed.
        /// </summary>
        int MinimumLevel
        {
            // Selected paths shorter than this level are rejected by the control, so it must fit
            // the paths returned below.
            get;
        }

        /// <summary>
        /// Indicates whether multiple nodes can be selected.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        bool MultiSelect
        {
            // When false, SelectedNodePaths should hold no more than one path.
            get;
        }

        /// <summary>
        /// Gets paths to selected nodes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<Object>> SelectedNodePaths
        {
            // Every path must run from the root and be equally long, at least MinimumLevel; return
            // an empty sequence rather than null.
            get;
        }

        /// <summary>
        /// Decides whether terminal nodes reached through SelectedNodePaths are shown in the tree
        /// or in the leaves list.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        BrowseTerminalNodePlace TerminalNodePlace
        {
            get;
        }

        /// <summary>
        /// Creates an instance of a class that implements the IBrowseable interface.
        /// </summary>
        /// <returns> Created object. </returns>
        [NotNull]
        IBrowseable CreateBrowseable();

        /// <summary>
        /// Creates an object that implements the IBrowsePresentation interface.
        /// </summary>
        /// <returns> Created object. </returns>
        [NotNull]
        IBrowsePresentation CreateBrowsePresentation();

        /// <summary>
        /// Creates an instance of BrowseNodesControlOptions.
        /// </summary>
        /// <returns> Options for initialize generic control. </returns>
        [NotNull]
        BrowseNodesControlOptions CreateControlOptions();

        /// <summary>
        /// Creates an object that implements the INodePresentation interface.
        /// </summary>
        /// <returns> Created object. </returns>
        [NotNull]
        INodePresentation CreateNodePresentation();

        /// <summary>
        /// The browse will use only this nodes that returns True for this method call.
        /// </summary>
        /// <param name="node"> Node for testing. </param>
        /// <returns> True when the node is browsable. </returns>
        bool SelectableFilter([NotNull] Object node);
    }
}
