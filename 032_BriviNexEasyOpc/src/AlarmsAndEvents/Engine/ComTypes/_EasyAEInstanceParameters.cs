using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEInstanceParametersContract))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [Guid("6EC497D4-DAFD-44FE-808B-E75B7B44D2FF")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAEInstanceParameters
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
            // Dispatch ID zero makes this the default member for late-bound COM callers.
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
            // An empty string, never null, means no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Specifies optimization parameters that reduce the load on the OPC server.
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClientHoldPeriods"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEClientHoldPeriods HoldPeriods
        {
            // This property is annotated as never null.
            [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
            get;
            // Assigning null is declared to throw ArgumentNullException, which the contract class
            // enforces with Contract.Requires.
            set;
        }

        /// <summary>
        /// Specifies common parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEClientMode Mode
        {
            // This property is annotated as never null.
            [Description("Specifies common parameters.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }
    }
}
