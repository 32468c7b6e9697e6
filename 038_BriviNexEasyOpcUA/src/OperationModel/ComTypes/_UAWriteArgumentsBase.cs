using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// Base class for arguments needed to write into an OPC-UA server. Abstract.
    /// </summary>
    // Note: This interface should not be explicitly implemented or overridden, as it is only meant
    // for the framework's internal purposes. The framework may change the definition of this interface
    // in new versions - in such case, your implementation of this interface or your override of this
    // class may break at some point in future.
    [ComVisible(true)]
    [CLSCompliant(false)]
    [ContractClass(typeof(_UAWriteArgumentsBaseContract))]
    [Description("Base class for arguments needed to write into an OPC-UA server. Abstract.")]
    [Guid("B0BBE300-E1B8-4742-9C7B-B0753BF50693")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_UAAttributeArguments))]
    public interface _UAWriteArgumentsBase
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// An arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }

        /// <summary>
        /// Sets an arbitrary object associated with the operation.
        /// </summary>
        [Description("Sets an arbitrary object associated with the operation.")]
        void SetState([CanBeNull] object state);

        /// <summary>
        /// Contains the endpoint descriptor, i.e. the data defining a connection to
        /// the OPC-UA Server (mainly, its URL string).
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

        /// <summary>
        /// A descriptor of a node in a server's address space.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAIndexRangeList IndexRangeList { [Description("List of index ranges for individual array dimensions.")] get; set; }

        /// <summary>
        /// Specifies the type that should be used when writing the selected attribute.
        /// </summary>
        [CanBeNull]
        Type AttributeType { [Description("Specifies the type that should be used when writing the selected attribute.")] get; }

        /// <summary>
        /// Specifies the type that should be used when writing the Value attribute.
        /// </summary>
        [CanBeNull]
        Type ValueType { [Description("Specifies the type that should be used when writing the Value attribute.")] get; set; }

        /// <summary>
        /// The fully qualified name of the value type. Empty for automatic determination.
        /// </summary>
        [NotNull]
        string ValueTypeFullName { [Description("The fully qualified name of the value type. Empty for automatic determination.")] get; [CanBeNull] set; }

        /// <summary>
        /// Specifies the type code that should be used when writing the Value attribute.
        /// </summary>
        TypeCode ValueTypeCode { [Description("Specifies the type code that should be used when writing the Value attribute.")] get; set; }
    }
}
