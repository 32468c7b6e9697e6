using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.EasyOpc.UA.Navigation;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type, with optional relative path and alias.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("An operand consisting of an attribute of a node in a type, with optional relative path and alias.")]
    [MembersFrom(typeof(_UAFilterOperand))]
    [Guid("4E62FCC7-D7FB-4459-8BDD-AAC147F07630")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_UAAttributeOperandContract))]
    [InterfaceKind(ComInterfaceKind.NoAutomation)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAAttributeOperand
    {
        #region Non-interface members

        #region Object and Value types basic functionality

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        ///   </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        /// <returns>
        /// The human readable string representation of the current object.
        ///   </returns>
        [DispId(0)] // DISPID_VALUE
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        ///   </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [return: NotNull]
        Object Clone();

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        int TotalElements { [Description("The total number of content filter elements. -1 when it cannot be determined.")] get; }

        /// <summary>
        /// Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.
        /// </summary>
        [NotNull]
        string AliasName { [Description("Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The attribute operand in form of an argument string.
        /// </summary>
        [NotNull]
        string ArgumentString { [Description("The attribute operand in form of an argument string.")] get; }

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
        /// Determines whether the attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        bool IsNull { [Description("Determines whether the attribute operand is null, i.e. specifies no type ID.")] get; }

        /// <summary>
        /// A relative path to a node.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UABrowsePathElementCollection RelativePath { [Description("A relative path to a node.")] get; set; }

        /// <summary>
        /// Node ID (descriptor) of a type definition.
        /// </summary>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        [InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor TypeId { [Description("Node ID (descriptor) of a type definition.")] get; set; }

        #endregion
    }
}
