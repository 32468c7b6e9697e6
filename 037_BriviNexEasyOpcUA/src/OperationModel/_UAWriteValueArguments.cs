/*
 * Declares the COM-visible interface for writing one plain value to an OPC-UA node. It repeats
 * every member of _UAWriteArgumentsBase in the same order and adds only Value. Unlike the non-null
 * AttributeData of _UAWriteArguments, that Value may be null. As with the other argument
 * interfaces, members are restated rather than inherited, so each shows up in this interface's own
 * COM type information.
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
    #region "_UAWriteValueArguments" interface

    /// <summary>
    /// _UAWriteValueArguments Interface
    /// </summary>
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.DefaultReadOnly)]
    [Description("Holds all arguments needed to write a value into an OPC-UA server.")]
    [Guid("33DD7EC9-A915-496F-B707-4B64E51A27C8")]
    [CLSCompliant(false)]
    [MembersFrom(typeof(_UAWriteArgumentsBase))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
        MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _UAWriteValueArguments
    {
        #region Object identity

        /// <summary>
        /// An implementing class satisfies these with its inherited public Object methods, so they
        /// need no code of their own.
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

        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }

        /// <summary>
        /// NotNull marks the getter as never returning null, and InvalidValue pairs a null
        /// assignment with ArgumentNullException. NodeDescriptor and IndexRangeList carry the same
        /// pair.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }

        UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAIndexRangeList IndexRangeList { [Description("List of index ranges for individual array dimensions.")] get; set; }

        /// <summary>
        /// Only a getter, while the three type members after it are all settable.
        /// </summary>
        [CanBeNull]
        Type AttributeType { [Description("Specifies the type that should be used when writing the selected attribute.")] get; }

        [CanBeNull]
        Type ValueType { [Description("Specifies the type that should be used when writing the Value attribute.")] get; set; }

        /// <summary>
        /// The setter accepts null but the getter is annotated never to return it. Readers should
        /// therefore test for an empty string, which its description ties to automatic
        /// determination, rather than for null.
        /// </summary>
        [NotNull]
        string ValueTypeFullName { [Description("The fully qualified name of the value type. Empty for automatic determination.")] get; [CanBeNull] set; }

        /// <summary>
        /// System.TypeCode, so a primitive type such as TypeCode.Double can be named without a Type
        /// object.
        /// </summary>
        TypeCode ValueTypeCode { [Description("Specifies the type code that should be used when writing the Value attribute.")] get; set; }

        /// <summary>
        /// Value has CanBeNull and no InvalidValue rule, so null is not marked invalid here, unlike
        /// the descriptor and list members above.
        /// </summary>
        [CanBeNull]
        object Value { [Description("The value to be written.")] get; set; }

        #endregion
    }

    #endregion
}
