/*
 * Defines the COM-visible dispatch interface for the input settings of an OPC browsing dialog,
 * which the dialog exposes through its Inputs property, together with its Code Contracts class.
 * Besides the GetType and DisplayString members that these interfaces share, it carries only
 * EnabledServerFamilies, which by its description limits the server families that can appear in
 * the dialog. The contract states no condition on any member.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region IOpcBrowseInputs COM-visible interfaces
    #region interface _OpcBrowseInputs
    /// <summary>
    /// Contains inputs to OPC "Classic" user browsing.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseInputsContract))]
    [Description("Contains inputs to OPC \"Classic\" user browsing.")]
    [Guid("F3B1F692-DFCD-4C63-8C93-930E5D220789")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseInputs
    {
        /// <summary>
        /// GetType is exposed here so that late-bound COM clients can call it.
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
        /// Any ServerFamilies value passes the contract, including an integer cast to
        /// ServerFamilies that matches no declared member, because the setter has no check.
        /// </summary>
        ServerFamilies EnabledServerFamilies
        {
            [Description("The server family or families that can appear in the dialog.")]
            get;
            set;
        }
    }

    /// <summary>
    /// Contract for _OpcBrowseInputs.
    /// </summary>
    [ContractClassFor(typeof(_OpcBrowseInputs))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class OpcBrowseInputsContract : _OpcBrowseInputs
    {
        #region _OpcBrowseInputs Members

        /// <summary>
        /// Neither accessor states a condition, so implementations themselves decide how to treat
        /// unusual values.
        /// </summary>
        ServerFamilies _OpcBrowseInputs.EnabledServerFamilies
        {
            get
            {
                return default(ServerFamilies);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        string _OpcBrowseInputs.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        Type _OpcBrowseInputs.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
