/*
 * Declares the COM-visible interface for an event category: its integer ID, its description and
 * two nested keyed collections. One collection holds the attributes the category can carry, keyed
 * by integer ID. The other holds the conditions it supports, keyed by name. Together with the
 * attribute and condition element interfaces this forms a tree that a client walks from a category
 * down to its attributes and its conditions. The common display string, type and clone members
 * come from _Info through MembersFrom.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AECategoryElementContract))]
    [Description("Contains information gathered about an OPC event category.")]
    [Guid("3306C0FE-3AEE-47F7-A6C3-2185787D9665")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AECategoryElement
    {
        /// <summary>
        /// GetType is redeclared so it is visible through the COM interface. The suppression covers
        /// GetType being a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member for late-bound clients.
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
        /// The collection property can be replaced as a whole, which CA2227 would otherwise flag.
        /// Assigning null is declared invalid and paired with ArgumentNullException, so the
        /// category keeps a non-null collection.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        AEAttributeElementCollection AttributeElements
        {
            [Description("Event attributes that the server can provide as part of an event notification within this event category.")]
            get;
            set;
        }

        int CategoryId
        {
            [Description("Category ID.")]
            get;
            set;
        }

        /// <summary>
        /// Follows the same null rule as AttributeElements, but its elements are keyed by condition
        /// name rather than by integer ID.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        AEConditionElementCollection ConditionElements
        {
            [Description("Event conditions supported by this event category.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated NotNull but the setter accepts null, so an implementation has to
        /// map a null assignment to a non-null string.
        /// </summary>
        [NotNull]
        string Description
        {
            [Description("Text name or description for the event category.")]
            get;
            [CanBeNull]
            set;
        }
    }
}
