using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC address space.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("8687F067-3D6F-41DB-B149-33225CE13A48")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_UANodeDescriptorContract))]
    public interface _UANodeDescriptor
    {
        #region UANodeDescriptor

        /// <summary>
        /// The node descriptor in form of an argument string.
        /// </summary>
        [NotNull]
        string ArgumentString { get; }

        /// <summary>
        /// Specifies the browse path for the OPC-UA node.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowsePath BrowsePath { get; set; }

        /// <summary>
        /// Determines whether there is a non-null browse path in the descriptor.
        /// </summary>
        bool HasBrowsePath { get; }

        /// <summary>
        /// Determines whether there is a non-null node ID in the descriptor.
        /// </summary>
        bool HasNodeId { get; }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// A node Id. Stores an identifier for a node in a server's address space, together with a complete namespace URI.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId NodeId { get; set; }

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor.
        /// </summary>
        bool Match([NotNull] object other);

        #endregion

        #region BaseNodeDescriptor

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        #endregion
    }
}
