/*
 * Declares the COM-visible, late-bindable contract for the values that an OPC-UA browse dialog
 * takes in and hands back. CurrentNodeDescriptor carries the single current node, and
 * SelectionDescriptors holds the nodes chosen in multi-select mode. Clone lets a caller take a
 * copy before a run changes these values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseInputsOutputs</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains inputs/outputs to/from OPC-UA user browsing.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [MembersFrom(typeof(_Info))]
    [ContractClass(typeof(_UABrowseInputsOutputsContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("C6A5FE28-30F0-40B2-8292-C7D1455150CF")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseInputsOutputs
    {
        /// <summary>
        /// An implementing class can satisfy this with its inherited System.Object.GetType.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default value member for late-bound clients.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Typed as object rather than as this interface, so callers cast the copy back before use.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Marked as rejecting null with ArgumentNullException, so assign a real descriptor; the
        /// getter is annotated non-null, so readers can use it directly.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowseNodeDescriptor CurrentNodeDescriptor { [Description("Contain information necessary to identify the current node.")] get; [Description("Contain information necessary to identify the current node.")] set; }

        /// <summary>
        /// Read-only and non-null: change the selection by editing this collection (Add, Remove,
        /// Clear) rather than replacing it.
        /// </summary>
        [NotNull]
        UABrowseNodeDescriptorCollection SelectionDescriptors { [Description("Contain information that identifies the selected nodes (for multi-select mode).")] get; }
    }
}
