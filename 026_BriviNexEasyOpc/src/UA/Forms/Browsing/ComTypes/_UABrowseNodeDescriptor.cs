/*
 * Declares the COM-visible, late-bindable contract for a descriptor that pins down one target of
 * OPC-UA browsing. It combines the server endpoint, the node within that server, and the attribute
 * of that node, so the three together point to one place. NodeDescriptor and EndpointDescriptor
 * reject null, while AttributeId is a value type. Clone gives a copy that can be changed apart
 * from the original.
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
using BriviNex.EasyOpc.UA.Browsing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseNodeDescriptor</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains descriptor (an object specifying a node) for OPC-UA user browsing.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [MembersFrom(typeof(_Info))]
    [ContractClass(typeof(_UABrowseNodeDescriptorContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("C603A6B8-B08A-480B-921C-7607C1358DB0")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseNodeDescriptor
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
        /// Returned as object, so cast it back to use the copy.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Marked as rejecting null with ArgumentNullException; the getter is annotated non-null,
        /// so readers can use it without checking.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeDescriptor NodeDescriptor { [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")] get; [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")] set; }

        /// <summary>
        /// A value type with no null state; it picks one attribute of the node given by
        /// NodeDescriptor.
        /// </summary>
        UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; [Description("Attribute Id. Identifies an attribute of a node.")] set; }

        /// <summary>
        /// Follows the same null rule as NodeDescriptor; it tells which server connection the node
        /// belongs to.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")] set; }
    }
}
