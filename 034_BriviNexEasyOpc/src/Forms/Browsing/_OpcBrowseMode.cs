/*
 * Defines the COM-visible dispatch interface for the behaviour settings of an OPC browsing dialog,
 * exposed through its Mode property, with a Code Contracts class that checks none of them. The
 * settings are three independent booleans (ManualNodes, MultiSelect, ShowListBranches) and two
 * OpcElementType values. AnchorElementType is the part of the selection fixed on input, and
 * SelectElementType is the element the user must pick to finish. Because no setter validates,
 * every combination passes the contract, including pairs where both types are equal or either one
 * is None.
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

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region IOpcBrowseMode COM-visible interfaces
    #region interface _OpcBrowseMode
    /// <summary>
    /// Determines the OPC "Classic" user browsing mode.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseModeContract))]
    [Description("Determines the OPC \"Classic\" user browsing mode.")]
    [Guid("F6F1B857-7596-41EA-8260-7F522B314940")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseMode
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
        /// By its description, ManualNodes decides whether the user may add computers and OPC
        /// servers by hand; the contract accepts either value.
        /// </summary>
        bool ManualNodes
        {
            [Description("Determines whether the user will be allowed to add nodes (such as computers and OPC servers) manually.")]
            get;
            set;
        }

        /// <summary>
        /// Multi-select results go to InputsOutputs.SelectionDescriptors, whose description ties
        /// that collection to this mode.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        bool MultiSelect
        {
            [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
            get;
            set;
        }

        /// <summary>
        /// By its description, ShowListBranches controls whether branches of the browse tree also
        /// appear in the list view, not only in the tree.
        /// </summary>
        bool ShowListBranches
        {
            [Description("Determines whether the list view will also show the browseable tree branches.")]
            get;
            set;
        }

        /// <summary>
        /// For example, with AnchorElementType set to Server and SelectElementType set to DANode,
        /// the descriptions mean the server comes fixed from the input and the user finishes by
        /// picking a Data Access node.
        /// </summary>
        OpcElementType AnchorElementType
        {
            [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")]
            get;
            set;
        }

        /// <summary>
        /// The contract does not check that the value is a declared OpcElementType member, so a
        /// cast integer passes.
        /// </summary>
        OpcElementType SelectElementType
        {
            [Description("The type of the element that the user needs to select in order to finalize the dialog.")]
            get;
            set;
        }
    }

    /// <summary>
    /// Contract for _OpcBrowseMode.
    /// </summary>
    [ContractClassFor(typeof(_OpcBrowseMode))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class OpcBrowseModeContract : _OpcBrowseMode
    {
        #region _OpcBrowseMode Members

        bool _OpcBrowseMode.ManualNodes
        {
            get
            {
                return default(bool);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        bool _OpcBrowseMode.MultiSelect
        {
            get
            {
                return default(bool);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        bool _OpcBrowseMode.ShowListBranches
        {
            get
            {
                return default(bool);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        OpcElementType _OpcBrowseMode.AnchorElementType
        {
            get
            {
                return default(OpcElementType);
            }
            // With no precondition, assigning an anchor type that conflicts with SelectElementType
            // is not rejected by the contract.
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        OpcElementType _OpcBrowseMode.SelectElementType
        {
            get
            {
                return default(OpcElementType);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        string _OpcBrowseMode.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        Type _OpcBrowseMode.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
