/*
 * Defines the COM-visible dispatch interface of a general OPC browsing dialog and its Code
 * Contracts class. Configuration and results are not flat properties. They are grouped into four
 * get-only objects: Mode for how browsing behaves, Inputs for what is given, InputsOutputs for
 * what flows both ways, and Outputs for results. Callers therefore set values on the returned
 * objects, call ShowDialog, then read InputsOutputs and Outputs. By its description, Simulated
 * makes the browsed data simulated. The contract class adds no preconditions or postconditions to
 * any member.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region IOpcBrowseDialog COM-visible interfaces
    #region interface _OpcBrowseDialog
    /// <summary>
    /// Displays a dialog with various OPC nodes from which the user can select.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseDialogContract))]
    [Description("Displays a dialog with various OPC nodes from which the user can select.")]
    [Guid("0AA07238-D0EB-44A6-B1A4-C18F6BF4DE44")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseDialog
    {
        /// <summary>
        /// GetType appears on the interface so that late-bound COM clients, which see only these
        /// members, can call it.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member seen by COM clients; it may be null.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        object Tag
        {
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            set;
        }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// The owner may be null; the contract puts no precondition on it.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Mode, Inputs, InputsOutputs and Outputs have no setters, so a caller changes the dialog
        /// through properties of the returned objects. The non-null return is stated only by
        /// [NotNull], because the contract getters carry no Ensures.
        /// </summary>
        [NotNull]
        OpcBrowseMode Mode
        {
            [Description("Determines the browsing mode.")]
            get;
        }

        [NotNull]
        OpcBrowseInputs Inputs
        {
            [Description("Contains inputs to the browsing.")]
            get;
        }

        /// <summary>
        /// By its description, InputsOutputs carries values both ways: what it holds before
        /// ShowDialog feeds the browse, and after the run it holds the current node and the
        /// selection.
        /// </summary>
        [NotNull]
        OpcBrowseInputsOutputs InputsOutputs
        {
            [Description("Contains inputs/outputs to/from the browsing.")]
            get;
        }

        [NotNull]
        OpcBrowseOutputs Outputs
        {
            [Description("Contains outputs from the browsing.")]
            get;
        }

        /// <summary>
        /// Simulated has no contract condition, so either value is accepted at any time.
        /// </summary>
        bool Simulated
        {
            [Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
            get;
            set;
        }
    }

    /// <summary>
    /// Contract for _OpcBrowseDialog.
    /// </summary>
    [ContractClassFor(typeof(_OpcBrowseDialog))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class OpcBrowseDialogContract : _OpcBrowseDialog
    {
        #region _OpcBrowseDialog Members

        /// <summary>
        /// Like the other three getters below, this one states no postcondition in the contract.
        /// </summary>
        OpcBrowseMode _OpcBrowseDialog.Mode
        {
            get
            {
                return default(OpcBrowseMode);
            }
        }

        OpcBrowseInputs _OpcBrowseDialog.Inputs
        {
            get
            {
                return default(OpcBrowseInputs);
            }
        }

        OpcBrowseInputsOutputs _OpcBrowseDialog.InputsOutputs
        {
            get
            {
                return default(OpcBrowseInputsOutputs);
            }
        }

        OpcBrowseOutputs _OpcBrowseDialog.Outputs
        {
            get
            {
                return default(OpcBrowseOutputs);
            }
        }

        /// <summary>
        /// Either value of Simulated passes the contract.
        /// </summary>
        bool _OpcBrowseDialog.Simulated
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

        string _OpcBrowseDialog.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        object _OpcBrowseDialog.Tag
        {
            get
            {
                return default(object);
            }
            set
            {
                // No checks for the parameters.
            }
        }

        void _OpcBrowseDialog.Reset()
        {
        }

        DialogResult _OpcBrowseDialog.ShowDialog(IWin32Window owner)
        {
            // Pre-conditions
            // No checks for the parameters.

            return default(DialogResult);
        }

        Type _OpcBrowseDialog.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
