/*
 * Declares the COM-visible, late-bindable contract for one element found while browsing OPC-UA. It
 * bundles what is known about the element at three levels: the host computer, the server
 * application, and the node in its address space. Each level is a separately settable reference
 * that may be null, so an element can carry only some of them. Readers need to check each level
 * before use. Clone returns a copy of the whole bundle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseNodeElement</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains an OPC-UA user browse element, i.a. all available information obtained about a node.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [MembersFrom(typeof(_Info))]
    [ContractClass(typeof(_UABrowseNodeElementContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("63246805-4016-42AC-91AA-76304C40332D")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseNodeElement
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
        /// Typed as object, so cast it back before use.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Server-level information from the Discovery namespace; it may be null.
        /// </summary>
        [CanBeNull]
        Discovery.UAApplicationElement ApplicationElement { [Description("Information about the OPC-UA server selected in the dialog box.")] get; [Description("Information about the OPC-UA server selected in the dialog box.")] set; }

        /// <summary>
        /// Host-level information from the shared network library rather than the UA namespaces; it
        /// may be null.
        /// </summary>
        [CanBeNull]
        BriviNex.BaseLib.Network.HostElement HostElement { [Description("Contains information gathered about a host (computer).")] get; [Description("Contains information gathered about a host (computer).")] set; }

        /// <summary>
        /// Node-level information from the address space; it may be null, so check it before use.
        /// </summary>
        [CanBeNull]
        AddressSpace.UANodeElement NodeElement { [Description("Gets the information about the OPC-UA node selected in the dialog box.")] get; [Description("Gets the information about the OPC-UA node selected in the dialog box.")] set; }
    }
}
