/*
 * Declares the COM-visible interface for the arguments of an OPC-UA read: the endpoint and node to
 * address, the attribute and index ranges to read, a free State object, and ReadParameters. It
 * shares its addressing members with the write argument interfaces but has none of their
 * type-selection members. It restates the Object identity methods so that COM clients bound to it
 * can call them. DisplayString carries DispId 0, the default member that late-bound clients read
 * when they use the object as a value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    #region "_UAReadArguments" interface

    /// <summary>
    /// _UAReadArguments Interface
    /// </summary>
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.DefaultReadOnly)]
    [Description("Holds all arguments needed to read from an OPC-UA server.")]
    [Guid("9E47FE1B-4806-425E-A57C-C58BA8310951")]
    [CLSCompliant(false)]
    [MembersFrom(typeof(_UAAttributeArguments))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
        MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _UAReadArguments
    {
        #region Object identity

        /// <summary>
        /// An implementing class satisfies these through its inherited public Object methods, so
        /// they need no code of their own.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion

        #region Properties (Basic)

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// State has no InvalidValue rule, so null is an ordinary value here, unlike the members
        /// below.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }

        /// <summary>
        /// NotNull marks the getter as never returning null, and InvalidValue pairs a null
        /// assignment with ArgumentNullException. NodeDescriptor, IndexRangeList and ReadParameters
        /// carry the same pair.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }

        UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }

        /// <summary>
        /// Settable so the whole list can be replaced, which the CA2227 suppression allows; null is
        /// still paired with ArgumentNullException.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAIndexRangeList IndexRangeList { [Description("List of index ranges for individual array dimensions.")] get; set; }

        /// <summary>
        /// ReadParameters is the only member this interface has beyond the addressing set it shares
        /// with the write argument interfaces.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAReadParameters ReadParameters { [Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")] get; set; }

        #endregion
    }

    #endregion
}
