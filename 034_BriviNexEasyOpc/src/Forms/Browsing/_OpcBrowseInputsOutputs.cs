/*
 * Defines the COM-visible dispatch interface for the state that an OPC browsing dialog both takes
 * and returns, exposed through the dialog's InputsOutputs property, with its Code Contracts class.
 * CurrentNodeDescriptor identifies the current node and must stay non-null: the contract rejects a
 * null assignment with ArgumentNullException and obliges the getter to return non-null.
 * SelectionDescriptors is a get-only collection object used in multi-select mode. It too is never
 * null, so callers change its contents instead of replacing it.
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

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region IOpcBrowseInputsOutputs COM-visible interfaces
    #region interface _OpcBrowseInputsOutputs
    /// <summary>
    /// Contains inputs/outputs to/from OPC "Classic" user browsing.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseInputsOutputsContract))]
    [Description("Contains inputs/outputs to/from OPC \"Classic\" user browsing.")]
    [Guid("2A9A8B80-F43F-4236-B090-0D336DD2A971")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseInputsOutputs
    {
        /// <summary>
        /// GetType is on the interface so that late-bound COM clients can reach it.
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
        /// InvalidValue declares that assigning null raises ArgumentNullException, the same rule
        /// the contract setter enforces.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        OpcBrowseNodeDescriptor CurrentNodeDescriptor
        {
            [Description("Contain information necessary to identify the current node.")]
            get;
            set;
        }

        /// <summary>
        /// Without a setter, a caller cannot swap in a different collection; selections are read
        /// and changed through the object that the getter returns.
        /// </summary>
        [NotNull]
        OpcBrowseNodeDescriptorCollection SelectionDescriptors
        {
            [Description("Contain information that identifies the selected nodes (for multi-select mode).")]
            get;
        }
    }

    /// <summary>
    /// Contract for _OpcBrowseInputsOutputs.
    /// </summary>
    [ContractClassFor(typeof(_OpcBrowseInputsOutputs))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class OpcBrowseInputsOutputsContract : _OpcBrowseInputsOutputs
    {
        #region _OpcBrowseInputsOutputs Members

        OpcBrowseNodeDescriptor _OpcBrowseInputsOutputs.CurrentNodeDescriptor
        {
            // Because of this Ensures, an implementation must hold a non-null current node before
            // its first read, not only after an assignment.
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<OpcBrowseNodeDescriptor>() != null);

                return default(OpcBrowseNodeDescriptor);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                // EndContractBlock makes the if-throw above the precondition that every
                // implementation inherits.
                Contract.EndContractBlock();
            }
        }

        OpcBrowseNodeDescriptorCollection _OpcBrowseInputsOutputs.SelectionDescriptors
        {
            // The Ensures guarantees a non-null collection, so callers may enumerate or modify it
            // without a null test.
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<OpcBrowseNodeDescriptorCollection>() != null);

                return default(OpcBrowseNodeDescriptorCollection);
            }
        }

        string _OpcBrowseInputsOutputs.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        Type _OpcBrowseInputsOutputs.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
