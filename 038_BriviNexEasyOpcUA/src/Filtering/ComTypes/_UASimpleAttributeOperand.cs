using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias.
    /// </summary>
    /// <remarks>
    /// This filter operand differs from elementary operand in that the target is specified by type ID, not
    /// element index. This makes the comparison not depend on the exact order of element definitions in
    /// a particular content filter.
    /// <para>
    /// Do note that some OPC-UA servers may not handle this filter operand despite they should. At least
    /// <c>Quickstarts.UaDiscreteAlarms</c> sample server we tested is having difficulties with this operand.
    /// Also, if the type definition is not properly written, an unwanted variable may get picked, too.
    /// </para>
    /// </remarks>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UASimpleAttributeOperandContract))]
    [Description("An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias.")]
    [Guid("0191D5CB-B5F2-4954-BE0A-1E02EE7B10B2")]
    [InterfaceKind(ComInterfaceKind.ImplicitDefaultInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAFilterOperand))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UASimpleAttributeOperand
    {
        /// <summary>
        /// Declared on the interface so that COM clients bound to this dual interface can call
        /// GetType, which they cannot reach through the inherited object member.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID 0 makes this the default member, so late-bound COM callers that use the
        /// object as a value get this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Callers must handle -1, which stands for a count that cannot be determined and is never
        /// a valid element count.
        /// </summary>
        int TotalElements
        {
            [Description("The total number of content filter elements. -1 when it cannot be determined.")]
            get;
        }

        /// <summary>
        /// Never null, unlike DisplayString, so it can be passed on as an argument without a check.
        /// </summary>
        [NotNull]
        string ArgumentString
        {
            [Description("The simple attribute operand in form of an argument string.")]
            get;
        }

        UAAttributeId AttributeId
        {
            [Description("Attribute Id. Identifies an attribute of a node.")]
            get;
            set;
        }

        /// <summary>
        /// Assigning null throws ArgumentNullException; an empty list is the way to specify no
        /// index ranges.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UAIndexRangeList IndexRangeList
        {
            [Description("List of index ranges for individual array dimensions.")]
            get;
            set;
        }

        /// <summary>
        /// True when no type ID is specified, so callers test this rather than comparing TypeId
        /// with null, which the setter rejects.
        /// </summary>
        bool IsNull
        {
            [Description("Determines whether the simple attribute operand is null, i.e. specifies no type ID.")]
            get;
        }

        /// <summary>
        /// Assigning null throws ArgumentNullException; an empty collection stands for no relative
        /// path.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UAQualifiedNameCollection QualifiedNames
        {
            [Description("A simple relative path to a node.")]
            get;
            set;
        }

        /// <summary>
        /// Assigning null throws ArgumentNullException, so the null operand is expressed through
        /// the descriptor itself and detected with IsNull.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeDescriptor TypeId
        {
            [Description("Node ID (descriptor) of a type definition.")]
            get;
            set;
        }
    }
}
