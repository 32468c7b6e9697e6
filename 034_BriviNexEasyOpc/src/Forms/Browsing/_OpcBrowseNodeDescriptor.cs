/*
 * Defines the COM-visible dispatch interface for one node identification used in OPC browsing,
 * with a Code Contracts class that states its null rules. A single descriptor holds slots for the
 * server, a Data Access node, property and access path, and an Alarms&Events node, category,
 * attribute, condition and subcondition. Object-typed slots (ServerDescriptor, DANodeDescriptor,
 * DAPropertyDescriptor, AENodeDescriptor) refuse null with ArgumentNullException and are never
 * null on read. String slots accept null on write yet must read back non-null. The two integer IDs
 * are unchecked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region IOpcBrowseNodeDescriptor COM-visible interfaces
    #region interface _OpcBrowseNodeDescriptor
    /// <summary>
    /// Contains descriptor (an object specifying a node) for OPC "Classic" user browsing.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseNodeDescriptorContract))]
    [Description("Contains descriptor (an object specifying a node) for OPC \"Classic\" user browsing.")]
    [Guid("019441F9-BB58-4BD3-B2B9-2E57D4F7A43B")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseNodeDescriptor
    {
        /// <summary>
        /// GetType is on the interface so that late-bound COM clients can call it.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default value for COM clients; it may be null.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// DANodeDescriptor must stay non-null: assigning null throws, and the getter must return a
        /// descriptor even when no node has been chosen.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        DANodeDescriptor DANodeDescriptor
        {
            [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
            get;
            set;
        }

        /// <summary>
        /// DAPropertyDescriptor follows the same rule, so a descriptor always holds a property
        /// descriptor object, whatever element type it names.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        DAPropertyDescriptor DAPropertyDescriptor
        {
            [Description("Contains information necessary to identify an OPC property.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is [NotNull] but the setter is [CanBeNull]. A caller may assign null, and an
        /// implementation must still return a non-null string afterwards, so it has to map null to
        /// some non-null value.
        /// </summary>
        [NotNull]
        string DAAccessPath
        {
            [Description("Specifies the access path for the OPC item.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// AECategoryId has no check, so zero and negative IDs pass the contract.
        /// </summary>
        int AECategoryId
        {
            [Description("Event category ID.")]
            get;
            set;
        }

        /// <summary>
        /// AEAttributeId is unchecked as well, so any int is accepted.
        /// </summary>
        int AEAttributeId
        {
            [Description("Event attribute ID.")]
            get;
            set;
        }

        /// <summary>
        /// AEConditionName follows the same null rule as DAAccessPath: null may be written, but a
        /// non-null string must be read back.
        /// </summary>
        [NotNull]
        string AEConditionName
        {
            [Description("Event condition name.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// AESubconditionName follows the same rule: a null assignment is allowed, yet the getter
        /// must return non-null.
        /// </summary>
        [NotNull]
        string AESubconditionName
        {
            [Description("The name assigned to the event sub-condition.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// AENodeDescriptor rejects null on assignment and is never null on read, like the other
        /// object-typed slots.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        AENodeDescriptor AENodeDescriptor
        {
            [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source).")]
            get;
            set;
        }

        /// <summary>
        /// ServerDescriptor obeys the same rule: assigning null throws ArgumentNullException, and
        /// reading it never yields null.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            [Description("Contains information necessary to identify the OPC server.")]
            get;
            set;
        }
    }

    /// <summary>
    /// Contract for _OpcBrowseNodeDescriptor.
    /// </summary>
    [ContractClassFor(typeof(_OpcBrowseNodeDescriptor))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class OpcBrowseNodeDescriptorContract : _OpcBrowseNodeDescriptor
    {
        #region _OpcBrowseNodeDescriptor Members

        DANodeDescriptor _OpcBrowseNodeDescriptor.DANodeDescriptor
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<DANodeDescriptor>() != null);

                return default(DANodeDescriptor);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                // EndContractBlock makes the if-throw above the precondition that implementations
                // inherit.
                Contract.EndContractBlock();
            }
        }

        DAPropertyDescriptor _OpcBrowseNodeDescriptor.DAPropertyDescriptor
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<DAPropertyDescriptor>() != null);

                return default(DAPropertyDescriptor);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                Contract.EndContractBlock();
            }
        }

        string _OpcBrowseNodeDescriptor.DAAccessPath
        {
            // The Ensures here is the contract form of [NotNull] on the interface getter.
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<string>() != null);

                return default(string);
            }
            // The setter has no precondition, so null assignments are allowed, while the getter's
            // Ensures still forbids a null result.
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        int _OpcBrowseNodeDescriptor.AECategoryId
        {
            get
            {
                return default(int);
            }
            // The category ID setter has no precondition, so any int is accepted.
            set
            {
                // No checks for the parameters.
            }
        }

        int _OpcBrowseNodeDescriptor.AEAttributeId
        {
            get
            {
                return default(int);
            }
            set
            {
                // No checks for the parameters.
            }
        }

        string _OpcBrowseNodeDescriptor.AEConditionName
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<string>() != null);

                return default(string);
            }
            // The setter has no precondition, which is how the [CanBeNull] on the interface setter
            // holds, while the getter above still requires non-null.
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        string _OpcBrowseNodeDescriptor.AESubconditionName
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<string>() != null);

                return default(string);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        AENodeDescriptor _OpcBrowseNodeDescriptor.AENodeDescriptor
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<AENodeDescriptor>() != null);

                return default(AENodeDescriptor);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                Contract.EndContractBlock();
            }
        }

        ServerDescriptor _OpcBrowseNodeDescriptor.ServerDescriptor
        {
            // The Ensures obliges implementations to hold a server descriptor from the start,
            // because the getter may be read before any assignment.
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                return default(ServerDescriptor);
            }
            // The null check and EndContractBlock below form the inherited precondition for
            // assigning ServerDescriptor.
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                Contract.EndContractBlock();
            }
        }

        string _OpcBrowseNodeDescriptor.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        Type _OpcBrowseNodeDescriptor.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
