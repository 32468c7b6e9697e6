using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Specifies how the OPC client object performs various operations on OPC Alarms&amp;Events servers.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEClientModeContract))]
    [Description("Specifies how the OPC client object performs various operations on OPC Alarms&Events servers.")]
    [Guid("1907C649-CD2F-4D12-9FB1-9C31D755EF34")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_AEClientMode))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAEClientMode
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
        string DisplayString
        {
            // Dispatch ID zero marks this as the default member for late-bound COM callers.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter promises a non-null string; an empty string means no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// A string identifying who is acknowledging the conditions.
        /// </summary>
        /// <value>
        /// A string value with no special semantics. A null reference is never returned.
        /// </value>
        [NotNull]
        string AcknowledgerId
        {
            // The contract class enforces a non-null result from this getter through
            // Contract.Ensures.
            [Description("A string identifying who is acknowledging the conditions.")]
            get;
            // Null may be passed in, so an implementation must turn it into a non-null value to
            // satisfy the getter's contract.
            [param: CanBeNull]
            set;
        }
    }
}
