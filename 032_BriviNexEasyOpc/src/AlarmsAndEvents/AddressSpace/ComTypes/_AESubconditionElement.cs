/*
 * Declares the COM-visible interface for a subcondition of an event condition. It holds the
 * subcondition's name, the expression that defines its sub-state, the severity of the
 * notifications it produces and the text those notifications carry. Each of the three strings is
 * annotated non-null on read but accepts null on write, so an implementation has to map a null
 * assignment to a non-null string. The display string, type and clone members come from _Info
 * through MembersFrom.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AESubconditionElementContract))]
    [Description("Contains information about an OPC event subcondition.")]
    [Guid("67123945-2427-48D6-89B7-87FE32E235EC")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AESubconditionElement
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
        /// The two suppressions exempt the example words HighAlarm and LevelAlarm in the
        /// description from the spelling check. The subcondition collection is keyed by this name.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HighAlarm")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_LevelAlarm")]
        string Name
        {
            [Description("The name assigned to the sub-condition, e.g. \"HighAlarm\" for a sub-condition of \"LevelAlarm\".")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Definition is held as a plain string, and this interface does not parse or check the
        /// expression.
        /// </summary>
        [NotNull]
        string Definition
        {
            [Description("An expression which defines the sub-state represented by the sub-condition.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Severity is a plain int, and the interface puts no range on it.
        /// </summary>
        int Severity
        {
            [Description("The severity of any event notifications generated on behalf of this sub-condition.")]
            get;
            set;
        }

        [NotNull]
        string Description
        {
            [Description("The text string to be included in any event notification generated on behalf of this sub-condition.")]
            get;
            [CanBeNull]
            set;
        }
    }
}
