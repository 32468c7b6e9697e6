/*
 * Defines the COM-visible dispatch interface through which late-bound clients configure and run a
 * dialog for choosing OPC Data Access items, and the Code Contracts class that states its rules.
 * By the member descriptions, ServerDescriptor, NodeDescriptor, NodeDescriptors, MultiSelect and
 * the appearance settings configure the dialog before ShowDialog, and the get-only NodeElement and
 * NodeElements carry what the user selected. The abstract contract class implements every member
 * explicitly, and the contract tools attach its conditions to each implementation of the
 * interface. Null assigned to ServerDescriptor or NodeDescriptors, or passed to
 * SetNodeDescriptors, raises ArgumentNullException. The ServerDescriptor, NodeDescriptors and
 * NodeElements getters must never return null.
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
    #region DAItemDialog COM-visible interfaces
    #region interface _DAItemDialog
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC Data Access item.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(DAItemDialogContract))]
    [Description("Displays a dialog box from which the user can select an OPC Data Access item.")]
    [Guid("574447AC-4A29-45F6-9AD0-0093FB9170B4")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _DAItemDialog
    {
        /// <summary>
        /// Declaring GetType on the dispatch interface lets late-bound COM clients call it, because
        /// they see only the members of this interface.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member of the dispatch interface, so a COM
        /// client that uses the object as a plain value gets this string, which may be null.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Tag holds any caller-supplied object; the contract puts no condition on it, so null is
        /// allowed in both directions.
        /// </summary>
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
        /// The owner is optional and may be null, since the contract states no precondition for it;
        /// the result is the WinForms DialogResult of the run.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// RetainAppearance, RevertAppearance, SizeFactor and SizeFactorName carry no contract
        /// conditions, so any value passes, including a zero SizeF or a null name.
        /// </summary>
        bool RetainAppearance
        {
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
            set;
        }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor
        {
            [Description("Determines the (initial) size of the dialog.")]
            get;
            set;
        }

        [CanBeNull]
        string SizeFactorName
        {
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        /// <summary>
        /// By its description, MultiSelect decides whether several nodes may be chosen, which
        /// NodeElements then reports; the contract accepts either value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect
        {
            [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
            get;
            set;
        }

        /// <summary>
        /// InvalidValue pairs a null assignment with ArgumentNullException, which matches the
        /// setter check in the contract class; the getter is required to return non-null.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            [Description("Gets or sets OPC server that is to be browsed for OPC items.")]
            get;
            set;
        }

        /// <summary>
        /// Unlike ServerDescriptor, NodeDescriptor has no null check on either get or set, so it
        /// may be left unset.
        /// </summary>
        [CanBeNull]
        DANodeDescriptor NodeDescriptor
        {
            [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
            get;
            set;
        }

        /// <summary>
        /// The object[] type lets late-bound clients pass a variant array. The contract rejects a
        /// null array and requires a non-null array on read, but it does not check the elements.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] NodeDescriptors
        {
            [Description("Array of node descriptor objects.")]
            get;
            // The setter is marked as not VB6-compatible, and SetNodeDescriptors below is marked
            // as not VBScript-compatible, so each kind of client has one way to supply the
            // descriptors.
            [VB6Compatible(false)]
            set;
        }

        [CanBeNull]
        DANodeElement NodeElement
        {
            [Description("Gets the information about the OPC item selected in the dialog box.")]
            get;
        }

        /// <summary>
        /// Under the contract, NodeElements must return a non-null array, whereas NodeElement may
        /// be null.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] NodeElements
        {
            [Description("Contains information gathered about OPC nodes selected by the user.")]
            get;
        }

        /// <summary>
        /// The typed array is taken by ref, the form in which a VB6 client passes arrays. A null
        /// reference throws ArgumentNullException, while an empty array passes the check.
        /// </summary>
        [Description("Set the array of node descriptor objects.")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [VBScriptCompatible(false)]
        void SetNodeDescriptors([NotNull] ref DANodeDescriptor[] nodeDescriptors);
    }

    /// <summary>
    /// Contract for _DAItemDialog.
    /// </summary>
    [ContractClassFor(typeof(_DAItemDialog))]
    // This class needs to be "public" in order for the Code Contracts to work.
    public abstract class DAItemDialogContract : _DAItemDialog
    {
        #region _DAItemDialog Members

        string _DAItemDialog.DisplayString
        {
            get
            {
                return default(string);
            }
        }

        object _DAItemDialog.Tag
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

        void _DAItemDialog.Reset()
        {
        }

        DialogResult _DAItemDialog.ShowDialog(IWin32Window owner)
        {
            // Pre-conditions
            // No checks for the parameters.

            return default(DialogResult);
        }

        bool _DAItemDialog.RetainAppearance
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

        void _DAItemDialog.RevertAppearance()
        {
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        SizeF _DAItemDialog.SizeFactor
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

        string _DAItemDialog.SizeFactorName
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

        bool _DAItemDialog.MultiSelect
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

        /// <summary>
        /// The getter's Ensures obliges every implementation to return a non-null ServerDescriptor,
        /// matching [NotNull] on the interface.
        /// </summary>
        ServerDescriptor _DAItemDialog.ServerDescriptor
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
                // EndContractBlock marks the if-throw above as a legacy precondition, so the
                // contract tools treat it as a requirement inherited by implementers rather than
                // as ordinary code.
                Contract.EndContractBlock();
            }
        }

        DANodeDescriptor _DAItemDialog.NodeDescriptor
        {
            get
            {
                return default(DANodeDescriptor);
            }
            set
            {
                // No checks for the parameters.
            }
        }

        /// <summary>
        /// Both halves of the NodeDescriptors contract are stated here: the getter must yield an
        /// array, and the setter refuses null.
        /// </summary>
        object[] _DAItemDialog.NodeDescriptors
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<object[]>() != null);

                return default(object[]);
            }
            set
            {
                // Pre-conditions
                if (value == null)
                    throw new ArgumentNullException("value");
                Contract.EndContractBlock();
            }
        }

        DANodeElement _DAItemDialog.NodeElement
        {
            get
            {
                return default(DANodeElement);
            }
        }

        object[] _DAItemDialog.NodeElements
        {
            get
            {
                // Post-conditions
                Contract.Ensures(Contract.Result<object[]>() != null);

                return default(object[]);
            }
        }

        /// <summary>
        /// The null check covers only the array reference passed in, not its elements, so an array
        /// holding null entries still passes.
        /// </summary>
        void _DAItemDialog.SetNodeDescriptors(ref DANodeDescriptor[] nodeDescriptors)
        {
            // Pre-conditions
            if (nodeDescriptors == null)
                throw new ArgumentNullException("nodeDescriptors");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// GetType states no condition, which matches [CanBeNull] on the interface.
        /// </summary>
        Type _DAItemDialog.GetType()
        {
            return default(Type);
        }

        #endregion
    }
    #endregion
    #endregion
}
