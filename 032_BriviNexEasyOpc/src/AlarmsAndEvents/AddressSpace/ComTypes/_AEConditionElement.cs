/*
 * Declares the COM-visible interface for an event condition: its display name and the names of its
 * subconditions. The subcondition names can be written in two ways. One is the SubconditionNames
 * property, which takes an object array. The other is SetSubconditionNames, which takes a string
 * array by reference. The suppressions on each tie them to VB6 and VBScript compatibility. The
 * display string, type and clone members come from _Info through MembersFrom.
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
    [ContractClass(typeof(AEConditionElementContract))]
    [Description("Contains information gathered about an OPC event condition.")]
    [Guid("9C6200EA-AA60-4135-B5AE-28ECD4A9C630")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AEConditionElement
    {
        /// <summary>
        /// GetType is redeclared so it appears on the COM interface. The suppression covers GetType
        /// being a Visual Basic keyword.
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
        /// The name is annotated NotNull on read but accepts null on write, so an implementation
        /// has to map null to a non-null string. The condition collection is keyed by this name.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("Condition name. This is the string to be used for display purposes.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The property is typed object[] rather than string[], and the CX1424 suppression ties
        /// that choice to VB6 compatibility. Assigning null is declared invalid and paired with
        /// ArgumentNullException.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        object[] SubconditionNames
        {
            [Description("An array of subcondition names.")]
            get;
            set;
        }

        /// <summary>
        /// This is a second way to set the names, taking a typed string array by reference. CA1045
        /// flags the ref parameter, and the VBScript compatibility suppression accepts it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [Description("An array of subcondition names.")]
        void SetSubconditionNames([NotNull] ref string[] value);
    }
}
