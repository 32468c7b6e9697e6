/*
 * Defines the COM-visible dispatch interface for a dialog in which the user picks an OPC Data
 * Access property of one node, plus the Code Contracts class whose conditions bind every
 * implementer. ServerDescriptor, NodeDescriptor and PropertyDescriptor are required on both get
 * and set: assigning null raises ArgumentNullException, and the getters must return non-null. The
 * selection comes back through the get-only PropertyElement, which may be null. Reset, ShowDialog
 * and the appearance members (RetainAppearance, RevertAppearance, SizeFactor, SizeFactorName)
 * carry no conditions.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    #region DAPropertyDialog COM-visible interfaces
    #region interface _DAPropertyDialog
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC Data Access property.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(DAPropertyDialogContract))]
    [Description("Displays a dialog box from which the user can select an OPC Data Access property.")]
    [Guid("9E32D282-E50A-4392-A25C-4A0ECC3B8C5B")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _DAPropertyDialog
    {
        /// <summary>
        /// GetType is placed on the dispatch interface so that late-bound clients, which see only
        /// these members, can call it.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default value of the object for COM clients; it may be
        /// null.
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
        /// A null owner is allowed, because the contract states no precondition for ShowDialog.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        bool RetainAppearance
        {
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
            set;
        }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        /// <summary>
        /// The contract checks neither the Width nor the Height of the SizeF, so zero or negative
        /// factors pass it.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor
        {
            [Description("Determines the (initial) size of the dialog.")]
            get;
            set;
        }

        /// <summary>
        /// SizeFactorName may be null on both get and set; by its description it is empty when
        /// SizeFactor matches none of the standard factors.
        /// </summary>
        [CanBeNull]
        string SizeFactorName
        {
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        /// <summary>
        /// InvalidValue declares null as an invalid assignment that raises ArgumentNullException,
        /// which the contract setter enforces.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            [Description("Gets or sets OPC server where the OPC item is located.")]
            get;
            set;
        }

        /// <summary>
        /// Here NodeDescriptor is required on both get and set, unlike the nullable NodeDescriptor
        /// of the item dialog; by its description, it names the node whose properties are browsed.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        DANodeDescriptor NodeDescriptor
        {
            [Description("Gets or sets the OPC node (usually given by its Item ID) that is to be browsed for OPC properties.")]
            get;
            set;
        }

        /// <summary>
        /// PropertyDescriptor cannot be cleared by assigning null, because the contract setter
        /// throws ArgumentNullException for that value.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        DAPropertyDescriptor PropertyDescriptor
        {
            [Description("The identification assigned by the OPC server to the property.")]
            get;
            set;
        }

        /// <summary>
        /// PropertyElement is read-only and may be null, so callers must be ready for a null result
        /// after ShowDialog.
        /// </summary>
        [CanBeNull]
        DAPropertyElement PropertyElement
        {
            [Description("Gets the information about the OPC property selected in the dialog box.")]
            get;
        }
    }

    /// <summary>
    /// Contract for _DAPropertyDialog.
    /// </summary>
    [ContractClassFor(typeof(_DAPropertyDialog))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class DAPropertyDialogContract : _DAPropertyDialog
    {
        #region _DAPropertyDialog Members

        string _DAPropertyDialog.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        object _DAPropertyDialog.Tag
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

        void _DAPropertyDialog.Reset()
        {
        }

        DialogResult _DAPropertyDialog.ShowDialog(IWin32Window owner)
        {
            // Pre-conditions
            // No checks for the parameters.

            return default(DialogResult);
        }

        bool _DAPropertyDialog.RetainAppearance
        {
            get
            {
                return default(bool);
            }
            set
            {
                // No checks for the parameters.
            }
        }

        void _DAPropertyDialog.RevertAppearance()
        {
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        SizeF _DAPropertyDialog.SizeFactor
        {
            get
            {
                return default(SizeF);
            }
            set
            {
                // No checks for the parameters.
            }
        }

        string _DAPropertyDialog.SizeFactorName
        {
            get
            {
                return default(string);
            }
            set
            {
                // Pre-conditions
                // No checks for the parameters.
            }
        }

        ServerDescriptor _DAPropertyDialog.ServerDescriptor
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                return default(ServerDescriptor);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                // EndContractBlock turns the preceding if-throw into the contract precondition.
                // Without it, the check would not be recognised as a precondition and so would not
                // pass to implementers.
                Contract.EndContractBlock();
            }
        }

        DANodeDescriptor _DAPropertyDialog.NodeDescriptor
        {
            // The Ensures obliges implementations never to return null for NodeDescriptor, in line
            // with the setter refusing null.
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
                Contract.EndContractBlock();
            }
        }

        DAPropertyDescriptor _DAPropertyDialog.PropertyDescriptor
        {
            // The Ensures for PropertyDescriptor means every implementation must hold a non-null
            // descriptor from construction onward, because the getter may be called before any
            // assignment.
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
                // This setter follows the same if-throw plus EndContractBlock pattern as the other
                // required descriptors.
                Contract.EndContractBlock();
            }
        }

        /// <summary>
        /// No Ensures is stated here, which matches [CanBeNull] on the interface.
        /// </summary>
        DAPropertyElement _DAPropertyDialog.PropertyElement
        {
            get
            {
                return default(DAPropertyElement);
            }
        }

        Type _DAPropertyDialog.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
