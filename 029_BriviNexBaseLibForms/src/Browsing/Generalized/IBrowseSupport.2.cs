using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    /// Defines an interface of the browsing support underlying the control.
    /// </summary>
    [ContractClass(typeof(IBrowseSupportContract))]
    [ComVisible(false)]
    public interface IBrowseSupport : IDisposable
    {
        /// <summary>
        /// Gets the current path.
        /// </summary>
        [NotNull]
        IEnumerable<object> CurrentPath { get; }

        /// <summary>
        /// Gets the minimum level of the node hierarchy to be displayed by the control.
        /// </summary>
        int MinimumLevel { get; }

        /// <summary>
        /// Gets a value indicating whether it is possible to select multiple nodes in a control.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        bool MultiSelect { get; }

        /// <summary>
        /// Gets the selected node paths.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        IEnumerable<IEnumerable<object>> SelectedNodePaths { get; }

        /// <summary>
        /// Gets the places where terminal nodes (leaves) should be places.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        BrowseTerminalNodePlace TerminalNodePlace { get; }

        /// <summary>
        /// Creates the specific <see cref="IBrowseable"/> instance.
        /// </summary>
        /// <returns>
        /// <see cref="IBrowseable"/> instance.
        /// </returns>
        [NotNull]
        IBrowseable CreateBrowseable();

        /// <summary>
        /// Creates the specific <see cref="IBrowsePresentation"/> instance.
        /// </summary>
        /// <returns>
        /// <see cref="IBrowsePresentation"/> instance.
        /// </returns>
        [NotNull]
        IBrowsePresentation CreateBrowsePresentation();

        /// <summary>
        /// Creates browse control options from the parameters gathered by this instance.
        /// </summary>
        /// <returns>A new instance of browse control options.</returns>
        [NotNull]
        BrowseNodesControlOptions CreateControlOptions();

        /// <summary>
        /// Creates the specific <see cref="INodePresentation"/> instance.
        /// </summary>
        /// <returns>
        /// <see cref="INodePresentation"/> instance.
        /// </returns>
        [NotNull]
        INodePresentation CreateNodePresentation();


        /// <summary>
        /// Filter function that defines whether the specified node could eventually be selected. The final selection
        /// may be further limited by other filters or availability of the design time license.
        /// </summary>
        /// <param name="node">Node to query.</param>
        bool SelectableFilter([NotNull] object node);
    }
}
