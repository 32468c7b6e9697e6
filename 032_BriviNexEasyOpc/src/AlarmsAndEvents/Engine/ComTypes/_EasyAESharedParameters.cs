using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Parameters that are always shared by all instances of the component.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAESharedParametersContract))]
    [Description("Parameters that are always shared by all instances of the component.")]
    [Guid("4BF84E81-52FC-4736-817C-C1A8100E7E43")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAESharedParameters
    {
        /// <summary>
        /// Gets the Type of the current Link.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current Link.")]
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
            // The getter never returns null; empty means no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Contains parameters that influence operations that target a specific OPC server as a whole.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEClientParameters ClientParameters
        {
            // This property is never null, because the contract class rejects null on set.
            [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the engine (global) level.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEEngineParameters EngineParameters
        {
            // Because these parameters are shared, changing them affects every instance.
            [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }

        /// <summary>
        /// A "link" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyOPC")]
        EasyAELinkParameters LinkParameters
        {
            // The escaped quotes keep the word "link" quoted in the runtime description.
            [Description("A \"link\" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }

        /// <summary>
        /// Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyMachineParameters MachineParameters
        {
            // This property is never null, because the contract class rejects null on set.
            [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
            get;
            // Assigning null is declared to throw ArgumentNullException.
            set;
        }
    }
}
