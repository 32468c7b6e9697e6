/*
 * Declares the COM-visible interface for information about one event attribute: its integer
 * attribute ID, its description text and its data type. It also carries the display string, type
 * and clone members named by the MembersFrom attribute on _Info. COM clients bind to the interface
 * through its fixed Guid, so that value has to stay the same for existing clients to keep working.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AEAttributeElementContract))]
    [Description("Contains information gathered about an OPC event attribute.")]
    [Guid("E7A357CA-667F-4D1F-8A25-D0D148567E29")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AEAttributeElement
    {
        /// <summary>
        /// GetType is redeclared so it can be reached through the COM interface. The CA1716
        /// suppression is needed because GetType is a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member, so a late-bound client that uses the
        /// object as a plain value gets this string.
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

        int AttributeId
        {
            [Description("Attribute ID.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated NotNull but the setter accepts null, so an implementation has to
        /// turn a null assignment into some non-null string.
        /// </summary>
        [NotNull]
        string Description
        {
            [Description("Text name or description for the event attribute.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Null is declared an invalid value for this property and is paired with
        /// ArgumentNullException. The VarType value carries the attribute's VARTYPE code.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        VarType DataType
        {
            [Description("Data type of the event attribute (a VARTYPE).")]
            get;
            set;
        }
    }
}
